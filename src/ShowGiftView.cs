/*
 * Popup that shows a target player's profile and statistics and lists every configured gift as a
 * ShowGiftItemView. The constructor registers the open and close commands, Awake sends the open
 * command with this view and caches the labels, and Active sends the init notification with the
 * view's data so the mediator can call SetData. Each SetData rebuilds the gift list from scratch
 * and passes the same cooldown values to every item.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class ShowGiftView : UIView
{

    Image m_avatar;
    Text m_name;
    Image m_title;
    Text m_level;
    Image m_country;
    Text m_coin;
    Text m_winCount;
    Text m_loseCount;
    Text m_drawCount;
    Text m_disconnectCount;
    Text m_last100WinRate;
    Text m_giftPoint;
    Transform m_list;
    public ShowGiftView()
        : base(UIType.PopMsg, UIMode.HideOther, UICollider.None)
    {
        uiPath = PathUtil.GetGameUIPath("UIGiveGift");
        AppFacade.Instance.RegisterCommand("command_b2table_gift", typeof(ShowGiftViewCommand));
        AppFacade.Instance.RegisterCommand("command_close_b2table_gift", typeof(ShowGiftViewCloseCommand));
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        AppFacade.Instance.SendNotification("command_b2table_gift", this);
        // Widgets are cached once per Awake; SetData skips any that were not found.
        m_avatar = GoHelper.Get<Image>(transform, "img_avatar");
        m_name = GoHelper.Get<Text>(transform, "txt_name");
        m_title = GoHelper.Get<Image>(transform, "img_title");
        m_level = GoHelper.Get<Text>(transform, "txt_lv");
        m_country = GoHelper.Get<Image>(transform, "img_flag");
        m_coin = GoHelper.Get<Text>(transform, "txt_coin");
        m_winCount = GoHelper.Get<Text>(transform, "txt_win_count");
        m_loseCount = GoHelper.Get<Text>(transform, "txt_lose_count");
        m_drawCount = GoHelper.Get<Text>(transform, "txt_draw_count");
        m_disconnectCount = GoHelper.Get<Text>(transform, "txt_disconnect_count");
        m_last100WinRate = GoHelper.Get<Text>(transform, "txt_last_100_win_rate");
        m_giftPoint = GoHelper.Get<Text>(transform, "txt_character");
        m_list = GoHelper.Get<Transform>(transform, "sv_gift");

    }
    public override void Active()
    {
        base.Active();
        // data is the payload this view was shown with; the mediator casts it to TablePlayerInfo.
        AppFacade.Instance.SendNotification("view_b2_table_gift_init", data);
    }

	public override void Refresh()
	{
		base.Refresh();
	}

	public override void Hide()
	{
		base.Hide();
    }

    /// <summary>
    /// Called by ShowGiftMediator with the start-data entry of the target player and the gift
    /// config; leftCDTime and maxCDTime go unchanged to every gift item.
    /// </summary>
    public void SetData(TablePlayerInfo info, GiftBaseCfgVo giftCfg, int leftCDTime, int maxCDTime)
    {
        Debug.LogFormat("use git maxCD:{0}, leftCD:{1}", maxCDTime, leftCDTime);
        // The view's payload is checked as well as info; without either, the panel is left
        // unchanged.
        if (data == null || info == null)
        {
            Debug.Log("ShowGiftView  SetData data is null");
            return;
        }

        if (m_avatar != null)
        {
            m_avatar.sprite = PathUtil.GetAvatar(info.profile.avatar);
        }

        if (m_name != null)
        {
            m_name.text = info.profile.name;
        }

        if (m_title != null)
        {
            // Titles are positive ids mapped through NativeCache; zero or below hides the title
            // image.
            if (info.profile.title > 0)
            {
                string name = Singleton<NativeCache>.Instance.GetImgName(info.profile.title);
                m_title.sprite = PathUtil.GetTitle(name);
                m_title.gameObject.SetActive(true);
            }
            else
            {
                m_title.gameObject.SetActive(false);
            }
        }

        if (m_level != null)
        {
            m_level.text = string.Format("LV{0}", info.profile.level);
        }

        if (m_country != null)
        {
            m_country.sprite = PathUtil.GetFlag(Singleton<NativeCache>.Instance.GetCountryImage(info.profile.country));
        }

        if (m_coin != null)
        {
            m_coin.text = StringUtil.CoinFormatString(info.profile.coin);
        }

        if (m_winCount != null)
        {
            // Statistics come from gameStat on the profile; the win rate is printed as-is,
            // followed by a percent sign.
            string str = string.Format("胜：{0}", info.profile.gameStat.winCount);
            m_winCount.text = str;
        }

        if (m_loseCount != null)
        {
            string str = string.Format("败：{0}", info.profile.gameStat.loseCount);
            m_loseCount.text = str;
        }

        if (m_drawCount != null)
        {
            string str = string.Format("和：{0}", info.profile.gameStat.drawCount);
            m_drawCount.text = str;
        }

        if (m_disconnectCount != null)
        {
            string str = string.Format("离：{0}", info.profile.gameStat.disconnectCount);
            m_disconnectCount.text = str;
        }

        if (m_last100WinRate != null)
        {
            string str = string.Format("胜率：{0}%", info.profile.gameStat.last100WinRate);
            m_last100WinRate.text = str;
        }

        if (m_giftPoint != null)
        {
            string str = string.Format("人品：{0}", info.profile.giftPoint);
            m_giftPoint.text = str;
        }

        // Existing children are cleared first so a second SetData doesn't append a duplicate set
        // of gifts.
        GoHelper.ClearChild(m_list);
        // Each entry's Value is a GiftCfgVo; CreateItem skips null values.
        foreach (var item in giftCfg.list)
        {
            CreateItem(info, item.Value, leftCDTime,maxCDTime);
        }
    }

    void CreateItem(TablePlayerInfo playerInfo, GiftCfgVo vo, int leftCDTime, int maxCDTime)
    {
        if (m_list != null && vo != null)
        {
            GameObject itemGo = PathUtil.GetGameUI("item_give_gift");
            // SetParent keeps world-space scale by default, so the local scale is reset to one
            // afterwards to match the list.
            itemGo.transform.SetParent(m_list);
            ShowGiftItemView itemView = itemGo.AddComponent<ShowGiftItemView>();
            itemView.SetData(playerInfo, vo, leftCDTime, maxCDTime);
            itemGo.transform.localScale = Vector3.one;
            itemGo.SetActive(true);
        }
    }

}
