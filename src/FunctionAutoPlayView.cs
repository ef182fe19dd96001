/*
 * Popup shown while auto-play is on. Activating it sets SettingProxy.IsOpenAutoPlay to true, and
 * clicking its root button sets it back to false, shows a tip and hides the popup. Awake sends the
 * open command with itself so a FunctionAutoPlayMediator is attached before the child nodes are
 * looked up. Active broadcasts the init notification after a 0.1 s delay. AdaptiveRect lays a mask
 * over the hand cards by mapping their position from the table camera to the UI camera.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FunctionAutoPlayView : UIView
{
    private Transform m_cardsMask;

    private Transform m_lowAI;
    private Transform m_highAI;

    public FunctionAutoPlayView()
        : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetGameUIPath("UIAutoPlay");
        AppFacade.Instance.RegisterCommand("command_func_auto_play", typeof(FuncAutoPlayCommand));
        AppFacade.Instance.RegisterCommand("command_func_close_auto_play", typeof(FuncAutoPlayCloseCommand));
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);

        AppFacade.Instance.SendNotification("command_func_auto_play", this);

        // The button sits on the popup's root, so the whole popup acts as the cancel control.
        // Listeners are cleared first so that a repeated Awake doesn't stack handlers.
        var btn = transform.GetComponent<UnityEngine.UI.Button>();
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            var app = AppFacade.Instance.RetrieveProxy(SettingProxy.NAME) as SettingProxy;
            app.IsOpenAutoPlay = false;
            TipsNoticeView.getInstance.ShowTips("取消自動代打");
            Hide();
        });

        m_cardsMask = GoHelper.Get<Transform>(transform, "img_cards_mask");
        if (m_cardsMask == null)
        {
            Debug.Log("UIAutoPlay lost cards_mask");
        }
        else
        {
            var rt = m_cardsMask.GetComponent<RectTransform>();
            // A zero size makes the mask cover no area until AdaptiveRect copies the hand's size.
            rt.sizeDelta = new Vector2(0, 0);
        }

        m_lowAI = GoHelper.Get<Transform>(transform, "node_low_ai");
        m_highAI = GoHelper.Get<Transform>(transform, "node_high_ai");
    }

    public void SetAIAnimator(bool bHigh)
    {
        // Both nodes must have been found in Awake. Exactly one of the two animations is visible
        // afterwards.
        m_highAI.gameObject.SetActive(bHigh);
        m_lowAI.gameObject.SetActive(!bHigh);
    }

    public override void Active()
    {
        base.Active();

        var app = AppFacade.Instance.RetrieveProxy(SettingProxy.NAME) as SettingProxy;
        app.IsOpenAutoPlay = true;

        var seq = DOTween.Sequence();
        // The init notification fires 0.1 s after Active returns rather than inside it.
        seq.PrependInterval(0.1f);
        seq.OnComplete(() =>
        {
            AppFacade.Instance.SendNotification("view_func_auto_play_init");
        });
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void AdaptiveRect(Transform tran)
    {
        if (m_cardsMask == null)
        {
            return;
        }
        // The hand's position and size are read after a 0.05 s delay rather than at the moment of
        // the call.
        var seq = DOTween.Sequence();
        seq.PrependInterval(0.05f);
        seq.OnComplete(() =>
        {
            //1.计算tran的屏幕坐标;
            //2.计算mask的世界坐标;
            //3.设置mask的世界坐标和大小;

            var tableCamera = GameObject.Find("TableRoot/TableCamera").GetComponent<Camera>();
            // WorldToScreenPoint puts the depth from the table camera in z, and ScreenToWorldPoint
            // reuses that z as the distance from the UI camera.
            Vector3 s_pos = tableCamera.WorldToScreenPoint(tran.position);

            var uiCamera = GameObject.Find("UIRoot/PopupRoot/UICamera").GetComponent<Camera>();
            Vector3 w_pos = uiCamera.ScreenToWorldPoint(s_pos);

            RectTransform rt = m_cardsMask.GetComponent<RectTransform>();
            rt.position = w_pos;

            var tran_rt = tran.GetComponent<RectTransform>();
            // Only sizeDelta is copied, not scale, so the mask takes the hand's size in its own
            // parent's units.
            rt.sizeDelta = tran_rt.sizeDelta;
        });
    }
}
