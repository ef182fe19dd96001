/*
 * Popup that shows one draw reward. The RewardVo passed as the view's data supplies the item name,
 * icon and amount, and the confirm button fades the popup out.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StickerDrawReslutView : UIView
{
    Text m_drawName;
    Text m_drawQuantity;
    Image m_icon;

    public StickerDrawReslutView() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UIStickerDrawReslut");
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);

        m_drawName = GoHelper.Get<Text>(transform, "txt_sticker_name");
        m_drawQuantity = GoHelper.Get<Text>(transform, "txt_amount");
        m_icon = GoHelper.Get<Image>(transform, "img_sticker");

        GoHelper.Get<Button>(transform, "btn_confirm").onClick.AddListener(Draw_OnClick_Confirm);
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Active()
    {
        base.Active();
        PopupHelper.Popup(transform.Find("node_content"));

        // The data is cast with as, so a missing reward, or one of another type, leaves the labels
        // unchanged.
        RewardVo reward = data as RewardVo ;
        SetData(reward);

    }

    /// <summary>
    /// While a fade is playing, further Hide calls return at once, so repeated confirm clicks start
    /// only one fade; base.Hide runs when that fade ends.
    /// </summary>
    public override void Hide()
    {
        if (m_playing)
            return;
        m_playing = true;
        PopupHelper.Fade(transform.Find("node_content"), () =>
        {
            m_playing = false;
            base.Hide();
        });
    }


    public void Draw_OnClick_Confirm()
    {

        Hide();
    }

    void SetData(RewardVo reward)
    {
        if (reward == null)
            return;

        if (m_drawQuantity != null)
        {
            // For a quantity of 5 this shows x5.
            m_drawQuantity.text = "x" + reward.quantity;
        }

        if (m_drawName != null)
        {
            m_drawName.text = ItemUtil.GetName(reward.typeId.ToString());
        }

        if (m_icon != null)
        {
            m_icon.sprite = ItemUtil.GetItemSprite(reward.typeId.ToString());
        }
    }

}
