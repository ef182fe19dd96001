/*
 * Shows one guild history entry: an action description built from its action and three parameters,
 * and a time formatted from its dateline. The caller sets History and then calls SetData, which
 * finds the two text widgets and fills them.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildHistoryItem : MonoBehaviour
{
    private Text m_title;
    private Text m_time;

    private GuildHistoryVo m_history;
    public GuildHistoryVo History
    {
        get
        {
            return m_history;
        }

        set
        {
            m_history = value;
        }
    }

    public void SetData()
    {
        // With no History set, the row is left untouched and no widget lookup runs.
        if (m_history == null)
        {
            return;
        }
        InitView();
        SetValue();
    }

    public void InitView()
    {
        m_title = GoHelper.Get<Text>(transform, "txt_event_content");
        m_time = GoHelper.Get<Text>(transform, "txt_time");
    }

    public void SetValue()
    {
        if (m_title != null)
        {
            // The action code and its three parameters are passed together, and SocialUtil turns
            // them into the displayed sentence.
            string actionDesc = SocialUtil.GetActionDesc(m_history.action, m_history.param1, m_history.param2, m_history.param3);
            m_title.text = actionDesc;
        }
        if (m_time != null)
        {
            m_time.text = TimeUtil.Timestamp2MialTime(m_history.dateline);
        }
    }
}
