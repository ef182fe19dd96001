/*
 * A short notice over every view: ShowTips shows the text and the notice hides itself after a few
 * seconds; a new text replaces the shown one and starts the time again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TipsNoticeView : UIView
{
    const float ShowTime = 2f;

    Text m_tips;
    Sequence m_sequence;

    public TipsNoticeView()
        : base(UIType.PopMsg, UIMode.DoNothing, UICollider.None)
    {
        uiPath = PathUtil.GetHallUIPath("UIPopNotice");
    }

    public static TipsNoticeView getInstance
    {
        get { return GetView<TipsNoticeView>(); }
    }

    public void ShowTips(string tips)
    {
        ShowUI<TipsNoticeView>(tips);
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        m_tips = GoHelper.Get<Text>(transform, "txt_tips");
    }

    public override void Active()
    {
        base.Active();
        m_tips.text = data as string;
        if (m_sequence != null)
        {
            m_sequence.Kill();
        }
        m_sequence = DOTween.Sequence();
        m_sequence.AppendInterval(ShowTime);
        m_sequence.OnComplete(() =>
        {
            m_sequence = null;
            Hide();
        });
    }
}
