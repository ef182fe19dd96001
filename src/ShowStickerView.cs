/*
 * Popup container for sticker buttons. The constructor registers the open and close commands,
 * Awake caches the list root and sends the open command with this view, and Active sends the init
 * notification. ShowStickerMediator answers it by calling ClearAllItem and then CreateItem for
 * each sticker.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
public class ShowStickerView : UIView {

    Transform m_list;

    public ShowStickerView ()
		: base(UIType.PopMsg, UIMode.HideOther, UICollider.None)
	{
		uiPath = PathUtil.GetGameUIPath ("UIShowSticker");
        AppFacade.Instance.RegisterCommand("command_b2table_sticker", typeof(ShowStickerViewCommand));
        AppFacade.Instance.RegisterCommand("command_close_b2table_sticker", typeof(ShowStickerViewCloseCommand));
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        m_list = GoHelper.Get<Transform>(transform, "sticker_content");
        AppFacade.Instance.SendNotification("command_b2table_sticker", this);


    }

    public override void Active()
    {
        base.Active();

        AppFacade.Instance.SendNotification("view_b2_table_sticker_init");     
    }

	public override void Refresh()
	{
		base.Refresh();		
	}

	public override void Hide()
	{
		base.Hide();        
    }


    public void ClearAllItem()
    {
        GoHelper.ClearChild(m_list);
    }

    public void CreateItem(int type,Sprite icon,int leftCDTime,int maxCDTime)
    {        
        // Without the list root no item is created, so the panel stays empty.
        if (m_list != null)
        {
            GameObject itemGo = PathUtil.GetGameUI("item_btn_sticker");
            itemGo.transform.SetParent(m_list);
            ShowStickerItemView itemView = itemGo.AddComponent<ShowStickerItemView>();
            itemView.Type = type;
            itemView.Icon = icon;
            itemView.LeftCDTime = leftCDTime;
            itemView.MaxCDTime = maxCDTime;
            itemGo.transform.localScale = Vector3.one;
            itemGo.SetActive(true);
            // InitView runs last because it reads Type, Icon and the cooldown fields set just
            // above.
            itemView.InitView();
        }
    }
    
	
}
