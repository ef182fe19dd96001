/*
 * Shows one avatar option's portrait and, on click, posts its config entry as the notification the
 * avatar mediator handles.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeAvatarItemView : MonoBehaviour
{
    public ChangeAvatarItemView()
    {
    }

    public void SetData(AvatarCfgVo vo)
    {
        Image imgPorait = transform.Find("img_head").GetComponent<Image>();
        if (imgPorait != null && vo != null)
        {
            imgPorait.sprite = PathUtil.GetAvatar(vo.id);
        }

        Button btn = transform.GetComponent<Button>();
        if (btn != null)
        {
            // vo is captured, so each click sends this cell's own entry.
            btn.onClick.AddListener(() => { AppFacade.Instance.SendNotification("view_change_avatar_hit", vo); });
        }
    }
}
