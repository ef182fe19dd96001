/*
 * Holds the sticker data types and the hall-server requests for them, plus the popup that previews
 * a sticker's four animations. StickerProxy keeps the player's sticker list, refreshes it with the
 * "stickerInfo" request, and broadcasts each server reply as a notification for the mediators.
 * StickerPreviewView registers its commands when it is built and sends itself once Awake has found
 * its four slots. On Active it sends its data to StickerPreviewMediator, which calls back into
 * InitView. InitView fills the four item views and starts a looping animation that moves from slot
 * 1 through slot 4 and back to slot 1.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;

//表情信息
public class StickerInfoVo
{
	public int uid { get; set; }
	public int level { get; set; }
	public int stickerId { get; set; }
	public int upgradeEndDateline { get; set; }
	 
	/// <summary>
	/// Returns true while upgradeEndDateline is positive, so 0 or a negative value means no upgrade
	/// is running.
	/// </summary>
	public bool isUpgrade () 
	{
		if (upgradeEndDateline > 0) 
		{
			return true;
		}
		return false;
    }

	//表情是否已满级
	public bool IsMaxLevel()
	{
		// Level 4 or higher counts as full, so a level of 5 also returns true.
		if (level >= 4)
		{
			return true;
		}
		return false;
	}
}

//请求表情信息
public class StickerInfoReq 
{
}

//请求表情抽奖
public class StickerDrawReq
{
    public string type { get; set; }
}

//请求表情强化
public class StickerUpgradeReq
{
    public int id { get; set; }
}

//表情强化
public class StickerUpgradeRes
{
    public StickerUpgradeResult result { get; set; }
}

//结果
public class StickerUpgradeResult
{
    public int fragment { get; set; }
    public StickerInfoVo sticker { get; set; }
}

//表情设置
public class StickerSetReq
{
    public int id { get; set; }
}

//表情设置
public class StickerSetRes
{
    public bool result { get; set; }
}

public class StickerPreviewMediator : Mediator, IMediator
{
	public const string NAME = "StickerPreviewMediator";

	public StickerPreviewMediator(StickerPreviewView mainView) : base(NAME, mainView) {}

	StickerPreviewView View
	{
		get { return (StickerPreviewView)ViewComponent; }
	}

	public override void OnRegister()
	{
		base.OnRegister();
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> list = new List<string>();
		list.Add("view_sticker_PREVIEW_init_view");
		return list;
	}

	public override void HandleNotification(PureMVC.Interfaces.INotification noti)
	{
		switch (noti.Name)
		{
			case "view_sticker_PREVIEW_init_view":
				OnInitView(noti.Body as StickerPreviewData);
				break;
		}
	}

	/// <summary>
	/// The view is filled only when a ConfigProxy is registered; without one the notification is
	/// ignored and the popup stays empty.
	/// </summary>
	void OnInitView(StickerPreviewData data)
	{
		ConfigProxy proxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
		if (proxy != null)
		{
			View.InitView(data);
		}
	}
}

//====================================
public class StickerPreviewData
{
    public StickerItemData data { get; set; }
    public bool next { get; set; }
}

public class StickerPreviewView : UIView
{
    
	Transform m_showAnim1;
    Transform m_showAnim2;
    Transform m_showAnim3;
    Transform m_showAnim4;

    StickerSmilieItemView itemView1;
    StickerSmilieItemView itemView2;
    StickerSmilieItemView itemView3;
    StickerSmilieItemView itemView4;

	/// <summary>
	/// The constructor registers the open and close commands, so the notification that Awake sends
	/// needs an instance to have been built first.
	/// </summary>
	public StickerPreviewView() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
	{
        uiPath = PathUtil.GetHallUIPath("UIStickerPreview");

        AppFacade.Instance.RegisterCommand("view_stciker_preview", typeof(StickerPreviewViewCommand));
		AppFacade.Instance.RegisterCommand("view_close_sticker_preview", typeof(StickerPreviewViewCloseCommand));
	}

	//================================================================
	public void InitView(StickerPreviewData data)
	{
        Text txt_title = GoHelper.Get<Text>(transform, "txt_title");
        txt_title.text = "表情動畫預覽";

        // Slots 1 to 4 show the same sticker, and the slot index selects the icon and label inside
        // each item view.
        itemView1.SetData(1, data.data.InfoVo, data.next);
        itemView2.SetData(2, data.data.InfoVo, data.next);
        itemView3.SetData(3, data.data.InfoVo, data.next);
        itemView4.SetData(4, data.data.InfoVo, data.next);

        //是否为升级

        if (data.next)
        {
            // When a level-up is being previewed, the animation plays at one level above the
            // current level, e.g. level 2 plays level-3 animations.
            ShowSticker(data.data.InfoVo.stickerId, 1, 1, data.data.InfoVo.level + 1);
        }
        else
        {
            ShowSticker(data.data.InfoVo.stickerId, 1, 1, data.data.InfoVo.level);
        }
       
        
	}

	//AWAKE==========================================================
	public override void Awake(GameObject go)
	{
		base.Awake(go);
        // The view is announced before its child lookups run below, so any handler of this
        // notification runs before the slot fields are set.
        AppFacade.Instance.SendNotification("view_stciker_preview",this);
        
        Transform trans1 = GoHelper.Get<Transform>(transform, "sticker_1");
        m_showAnim1 = GoHelper.Get<Transform>(trans1, "img_icon");
        itemView1 = GoHelper.Add<StickerSmilieItemView>(trans1); 

        Transform trans2 = GoHelper.Get<Transform>(transform, "sticker_2");
		m_showAnim2 = GoHelper.Get<Transform>(trans2, "img_icon");
        itemView2 = GoHelper.Add<StickerSmilieItemView>(trans2);

        Transform trans3 = GoHelper.Get<Transform>(transform, "sticker_3");
        m_showAnim3 = GoHelper.Get<Transform>(trans3, "img_icon");
        itemView3 = GoHelper.Add<StickerSmilieItemView>(trans3);

        Transform trans4 = GoHelper.Get<Transform>(transform, "sticker_4");
        m_showAnim4 = GoHelper.Get<Transform>(trans4, "img_icon");
        itemView4 = GoHelper.Add<StickerSmilieItemView>(trans4);
    }

	public override void Refresh()
	{
		base.Refresh();
	}

	public override void Active()
	{
		base.Active();
		// The stored data goes to StickerPreviewMediator, which calls InitView and therefore
		// starts the animation on every activation.
		AppFacade.Instance.SendNotification("view_sticker_PREVIEW_init_view", data);

		// m_playing blocks a second popup tween while one is still running, and the tween's
		// completion callback clears the flag.
		if (m_playing) return;
		m_playing = true;
		PopupHelper.Popup(transform.Find("node_content"), delegate()
		{
			m_playing = false;
		});
	}

	public override void Hide()
	{
        // The animation objects are removed before the fade guard runs, so they are cleared even
        // when a tween is already playing.
        GoHelper.ClearChild(m_showAnim1);
        GoHelper.ClearChild(m_showAnim2);
        GoHelper.ClearChild(m_showAnim3);
        GoHelper.ClearChild(m_showAnim4);

        if (m_playing) return;
		m_playing = true;
		PopupHelper.Fade(transform.Find("node_content"), delegate()
		{
			m_playing = false;
			base.Hide();
		});
	}

    /// <summary>
    /// Loads one animation, parents it to the slot chosen by startLevel, and sets its end callback
    /// to load the next one. If the asset is missing, the name is logged and the loop stops,
    /// because no callback is attached.
    /// </summary>
    void ShowSticker(int id, int type, int startLevel,int stickerLevel)
    {
        // A level of 0 or below is raised to 1, e.g. a level-0 sticker that is not being upgraded
        // still gets its level-1 animation.
        stickerLevel = stickerLevel <= 0 ? 1 : stickerLevel;
        string ani = StickerUtil.GetGameAnimation(id, type, stickerLevel);
        GameObject ani_obj = PathUtil.GetStickerItem(ani);
        if (ani_obj == null)
        {
            Debug.Log("aniAsset:"+ ani);
            return;
        }

        Transform parent = null;
        // Only the values 1 to 4 select a slot; any other value leaves parent null.
        switch (startLevel)
        {
            case 1:
                parent = m_showAnim1;
                break;
            case 2:
                parent = m_showAnim2;
                break;
            case 3:
                parent = m_showAnim3;
                break;
            case 4:
                parent = m_showAnim4;
                break;
        }
        
        ani_obj.transform.SetParent(parent);
        ani_obj.transform.localPosition = Vector3.zero;
        ani_obj.transform.localScale = Vector3.one;

        AnimationUtil animUtil = ani_obj.GetComponent<AnimationUtil>();
        // When playback ends, type and slot both advance and stickerLevel stays fixed.
        animUtil.CallBack = () =>
        {
            
            //如果播放完后继续从头开始播放
            type = type >= 4 ? 1 : type + 1;
            // Trace from InitView: (type 1, slot 1) → (2, 2) → (3, 3) → (4, 4) → (1, 1), and the
            // loop then repeats.
            startLevel = startLevel >= 4 ? 1 : startLevel + 1;
            ShowSticker(id, type, startLevel, stickerLevel);
        };
    }
}

//================================================================
public class StickerProxy : Proxy , IProxy
{
	public static string NAME = "StickerProxy";

	/// <summary>
	/// The dictionary is keyed by strings; lookups by sticker id go through GetSticker.
	/// </summary>
	public Dictionary<string , StickerInfoVo > Stickers = new Dictionary<string , StickerInfoVo >();

	public int Sticker;

	public StickerProxy () : base (NAME)
	{
	}

    //设置表情信息
	public void SetStickers(StickerInfoRes res) 
	{    
		 // The dictionary from the response replaces the current one; it is not merged with it.
		 Stickers = res.result.list;
	     Sticker = res.result.sticker;   
    }

	public void SendInfo()
	{
		StickerInfoReq req = new StickerInfoReq();
		// Every reply replaces the local list before "view_sticker_update_list" is sent, so
		// listeners read fresh data from the proxy.
		NetHelper.Instance.Send<StickerInfoRes>(enServerType.Hall,"stickerInfo", req, delegate (StickerInfoRes res)
		{
     		SetStickers (res);
			AppFacade.Instance.SendNotification("view_sticker_update_list", res.result);
		});
	}

    public void SendDraw(StickerDrawType type)
    {
        StickerDrawReq req = new StickerDrawReq();
        // Every type other than Gem is sent as "coin".
        req.type = type == StickerDrawType.Gem ? "gem" : "coin";
        NetHelper.Instance.Send<CommonRewarRes>(enServerType.Hall, "stickerDraw", req, delegate (CommonRewarRes res)
        {
            UserProxy proxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
            // The draw result is sent only after the user info request calls back, so views that
            // show it can also read the refreshed currency.
            proxy.SendMeImportantInfoWithCb( ()=> {
                AppFacade.Instance.SendNotification("view_sticker_send_draw_res", res.result);
            });
        });
    }

    public void SendSet(StickerInfoVo info)
    {
        StickerSetReq req = new StickerSetReq();
        req.id = info.stickerId;
        NetHelper.Instance.Send<StickerSetRes>(enServerType.Hall, "stickerSet", req, delegate (StickerSetRes res)
        {
            // The list is requested again whether or not the set succeeded.
            this.SendInfo();  //重新发送一次
            Debug.Log("proxy SendStickerSetRes id ="+ info.stickerId);
            if (res.result)
            {
                // On success the negated sticker id is stored and sent, e.g. id 7 is stored as -7.
                Sticker = -(info.stickerId);
                AppFacade.Instance.SendNotification("view_sticker_send_set_res", Sticker);
            }
        });
    }

    public void SendUpgrade(KeyValuePair<StickerOperationType, StickerItemData> kvp)
    {
        Debug.Log("SendUpgrade type"+ kvp.Key);
        StickerInfoVo info = kvp.Value.InfoVo;
        Debug.Log("SendStickerUpgrade id " + info.stickerId);
        StickerUpgradeReq req = new StickerUpgradeReq();
        req.id = info.stickerId;
        string strCmd = string.Empty;
        // Only SpeedUprade uses the speed-up command; Uprade and Unlock both use "stickerUpgrade".
        if(kvp.Key == StickerOperationType.SpeedUprade)
        {
            strCmd = "stickerSpeedUpUpgrade";
        }
        else
        {
            strCmd = "stickerUpgrade";
        }
        NetHelper.Instance.Send<StickerUpgradeRes>(enServerType.Hall, strCmd, req, delegate (StickerUpgradeRes res)
        {
            Debug.Log("SendStickerUpgradeRes id " + info.stickerId);
            //重新发送
            this.SendInfo();
            UserProxy userproxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
            userproxy.SendMeImportantInfo();
            // The reply is routed by key: Unlock replies go to StickerUnlockMediator, and all
            // other keys go to the upgrade mediator.
            if (kvp.Key == StickerOperationType.Unlock)
            {
                AppFacade.Instance.SendNotification("view_sticker_send_make_res", new KeyValuePair<StickerOperationType, StickerUpgradeResult>(kvp.Key, res.result));
            }
            else
            {
                AppFacade.Instance.SendNotification("view_sticker_send_upgrade_res", new KeyValuePair<StickerOperationType, StickerUpgradeResult>(kvp.Key, res.result));
            }
        });
    }

	public StickerInfoVo  GetSticker(int stickerId)
	{
		 // A linear scan of the values that returns the first match by stickerId, or null when
		 // none matches.
		 foreach (KeyValuePair<string , StickerInfoVo> kv in Stickers) 
		 {
			 StickerInfoVo info =kv.Value;;
			if (info.stickerId == stickerId) 
			{
                return info;
			}
		 }
        return null;
	}
}
