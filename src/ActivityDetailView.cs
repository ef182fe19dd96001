/*
 * Runs the activity detail popup. The constructor sets the prefab path and registers the open and
 * close commands. Awake sends "command_activity_detail" with the view as its body, then caches the
 * child widgets by name. Active sends "view_activity_detail_init" with the view's data and plays
 * the popup animation. Hide plays a fade and closes only when the fade ends, and the m_playing
 * flag stops one animation from starting while another runs. Outside code fills the view through
 * the setters, and the paging buttons send "view_activity_detail_page" with the page they lead to.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 活动详情界面
/// </summary>
public class ActivityDetailView : UIView
{
    private Text m_txtActivityDesc;
    private Image m_rewardIcon;
    private Text m_rewardValue;
    private Button m_btnRank;
    private Button m_btnPrevPage;
    private Button m_btnNextPage;
    private Text m_txtPage;

    public ActivityDetailView() : base(UIType.PopUp, UIMode.HideOther, UICollider.None)
    {
        //加载路径名
        uiPath = PathUtil.GetHallUIPath("UIActivityInfo");

        //注册当前界面相关的命令
        AppFacade.Instance.RegisterCommand("command_activity_detail", typeof(ActivityDetailViewCommand));
        AppFacade.Instance.RegisterCommand("command_close_activity_detail", typeof(ActivityDetailViewCloseCommand));
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);

        // Passing this view as the notification body is how ActivityDetailViewCommand gets the
        // view instance.
        AppFacade.Instance.SendNotification("command_activity_detail", this);

        m_txtActivityDesc = GoHelper.Get<Text>(transform, "txt_desc");

        m_rewardIcon = GoHelper.Get<Image>(transform, "img_reward_icon");
        m_rewardValue = GoHelper.Get<Text>(transform, "txt_reward_value");
        
        m_btnRank = GoHelper.Get<Button>(transform, "btn_rank");
        
        m_btnPrevPage = GoHelper.Get<Button>(transform, "btn_previous");
        m_btnNextPage = GoHelper.Get<Button>(transform, "btn_next");
        m_txtPage = GoHelper.Get<Text>(transform, "txt_page");
    }

    public override void Active()
    {
        base.Active();

        // The cast throws if data is not a string. Init is sent on every Active, before the
        // animation check, so the content refreshes even when the popup animation is skipped.
        AppFacade.Instance.SendNotification("view_activity_detail_init", (string) data);

        if (m_playing)
        {
            return;
        }

        m_playing = true;

        PopupHelper.Popup(transform.Find("node_content"), () =>
        {
            m_playing = false;
        });
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Hide()
    {
        // A Hide call made while the popup is still animating is dropped, so the view stays shown.
        if (m_playing)
        {
            return;
        }

        m_playing = true;

        PopupHelper.Fade(transform.Find("node_content"), () =>
        {
            m_playing = false;
            // base.Hide runs only from the fade callback, so the view stays visible until the fade
            // finishes.
            base.Hide();
        }); 
    }

    public void SetDesc(string content)
    {
        m_txtActivityDesc.text = content;
    }

    public void SetReward(Sprite icon, string value)
    {
        m_rewardIcon.sprite = icon;
        m_rewardValue.text  = value;
    }

    public void SetButton(bool rank , int curPage, int maxPage)
    {
        m_btnRank.gameObject.SetActive(rank?true:false);
        
        m_txtPage.text = string.Format("{0} / {1}", curPage, maxPage);

        // For curPage 3 of 5, previous sends page 2 and next sends page 4. On page 1 of 1 both
        // buttons are disabled.
        m_btnPrevPage.interactable = curPage == 1 ? false : true;
        if (m_btnPrevPage.interactable)
        {
            // Clearing first keeps listeners from earlier calls, which captured older page
            // numbers, from stacking up.
            m_btnPrevPage.onClick.RemoveAllListeners();
            m_btnPrevPage.onClick.AddListener(delegate ()
            {
                AppFacade.Instance.SendNotification("view_activity_detail_page", curPage - 1);
            });
        }

        m_btnNextPage.interactable = curPage == maxPage ? false : true;
        if (m_btnNextPage.interactable)
        {
            m_btnNextPage.onClick.RemoveAllListeners();
            m_btnNextPage.onClick.AddListener(delegate ()
            {
                AppFacade.Instance.SendNotification("view_activity_detail_page", curPage + 1);
            });
        }
    }
    
    /// <summary>
    /// Shows the rank button even if SetButton hid it, and makes it open ActivityRankView with the
    /// given data.
    /// </summary>
    public void SetRankData(object data)
    {
        m_btnRank.gameObject.SetActive(true);
        m_btnRank.onClick.RemoveAllListeners();
        m_btnRank.onClick.AddListener(delegate ()
        {
            UIView.ShowUI<ActivityRankView>(data);
        });
    }
}
