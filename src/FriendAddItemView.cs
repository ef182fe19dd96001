/*
 * Fills one friend-suggestion row from a BriefUserInfoVo and wires its add button. InitView looks
 * up each child by name under this transform and fills only those it finds, and the add button
 * posts the friend record through AppFacade for whatever handles the add request.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FriendAddItemView : MonoBehaviour
{
    public FriendAddItemView()
    {
     
    }
  
    public void InitView(BriefUserInfoVo friend)
    {
        var flag = GoHelper.Get<Image>(transform, "img_flag");
        if (flag != null)
        {
            Debug.Log("222222222");
            flag.sprite = PathUtil.GetFlag(StringUtil.GetFlagName(friend.country));
        }

        var avatar = GoHelper.Get<Image>(transform, "img_head");
        if (avatar != null)
        {
            Debug.Log("111111111111");
            avatar.sprite = PathUtil.GetAvatar(friend.avatar);
        }

        var lvTxt = GoHelper.Get<Text>(transform, "txt_lv");
        if (lvTxt != null)
        {
            // The level gets an "LV." prefix, so level 12 is shown as "LV.12".
            lvTxt.text = "LV." + friend.level;
        }

        var nameTxt = GoHelper.Get<Text>(transform, "txt_name");
        if (nameTxt != null)
        {
            nameTxt.text = friend.name;
        }

        var onlineTxt = GoHelper.Get<Text>(transform, "txt_online");
        if (onlineTxt != null)
        {
            onlineTxt.text = TimeUtil.Timestamp2MialTime( friend.lastDateline);
        }

        var btnAdd = GoHelper.Get<Button>(transform, "btn_add");
        // The lambda captures friend, so a click sends the record passed to this InitView call.
        btnAdd.onClick.AddListener(() =>
        {
            AppFacade.Instance.SendNotification("VIEW_FRIEND_ADD_SEND_ADD", friend);
        });
    }
}
