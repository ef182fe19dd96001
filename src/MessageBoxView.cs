/*
 * Modal message box over every other view. Its data is a MessageBoxCallback: with a middle
 * callback only the middle button shows, otherwise the left and right ones. A button closes the
 * box and then runs its callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBoxView : UIView
{
    Text m_title;
    Text m_content;
    Button m_left;
    Button m_right;
    Button m_middle;

    MessageBoxLeftBtnCallback m_leftCb;
    MessageBoxRightBtnCallback m_rightCb;
    MessageBoxMiddleBtnCallback m_middleCb;

    public MessageBoxView()
        : base(UIType.PopMsg, UIMode.DoNothing, UICollider.None)
    {
        uiPath = PathUtil.GetHallUIPath("UIMessageBox");
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        m_title = GoHelper.Get<Text>(transform, "txt_title");
        m_content = GoHelper.Get<Text>(transform, "txt_content");
        m_left = GoHelper.Get<Button>(transform, "btn_left");
        m_right = GoHelper.Get<Button>(transform, "btn_right");
        m_middle = GoHelper.Get<Button>(transform, "btn_middle");
        m_left.onClick.AddListener(OnClick_Left);
        m_right.onClick.AddListener(OnClick_Right);
        m_middle.onClick.AddListener(OnClick_Middle);
    }

    public override void Active()
    {
        base.Active();
        SetData();
    }

    /// <summary>
    /// Reads the box's data; MessageBoxViewWithTitle reads its own kind.
    /// </summary>
    protected virtual void SetData()
    {
        MessageBoxCallback cb = data as MessageBoxCallback;
        SetValue(null, cb.content, cb.leftBtnCb, cb.rightBtnCb, cb.middleBtnCb);
    }

    protected void SetValue(string title, string content, MessageBoxLeftBtnCallback left,
        MessageBoxRightBtnCallback right, MessageBoxMiddleBtnCallback middle)
    {
        m_leftCb = left;
        m_rightCb = right;
        m_middleCb = middle;
        if (m_title != null && title != null)
        {
            m_title.text = title;
        }
        if (m_content != null)
        {
            m_content.text = content;
        }
        bool single = middle != null;
        m_middle.gameObject.SetActive(single);
        m_left.gameObject.SetActive(!single);
        m_right.gameObject.SetActive(!single);
    }

    void OnClick_Left()
    {
        MessageBoxLeftBtnCallback cb = m_leftCb;
        Hide();
        if (cb != null)
        {
            cb();
        }
    }

    void OnClick_Right()
    {
        MessageBoxRightBtnCallback cb = m_rightCb;
        Hide();
        if (cb != null)
        {
            cb();
        }
    }

    void OnClick_Middle()
    {
        MessageBoxMiddleBtnCallback cb = m_middleCb;
        Hide();
        if (cb != null)
        {
            cb();
        }
    }
}
