/*
 * Shows one pending join request as a row: the sender's flag, avatar, level, name and how long ago
 * the request was made. GuildApplyForMediator fills the public fields and then calls InitView.
 * InitView finds each child widget the first time, so a recycled row only gets new values on later
 * calls. The accept button sends the request id with a true answer as a notification.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildApplyForItemView : MonoBehaviour
{
    public string Uid = string.Empty;
    public int RequestId = 0;
    public string Country = string.Empty;
    public string Name = string.Empty;
    public int Level = 0;
    public int LastRequestLine = 0;
    public int AvatarId = 0;

    private Image m_country;
    private Image m_avatar;
    private Text m_level;
    private Text m_name;
    private Text m_requestLine;
    private Button m_access;

    void Start()
    {

    }

    /// <summary>
    /// Each widget lookup runs only while its cached field is null, so calling this again on the
    /// same row costs only the value updates.
    /// </summary>
    public void InitView()
    {
        if (m_country == null)
        {
            m_country = GoHelper.Get<Image>(transform, "img_country");
        }
        m_country.sprite = PathUtil.GetFlag(StringUtil.GetFlagName(Country));

        if (m_avatar == null)
        {
            m_avatar = GoHelper.Get<Image>(transform, "img_head");
        }
        m_avatar.sprite = PathUtil.GetAvatar(AvatarId);

        if (m_level == null)
        {
            m_level = GoHelper.Get<Text>(transform, "txt_lv_member");
        }
        m_level.text = string.Format("LV.{0}", Level);


        if (m_name == null)
        {
            m_name = GoHelper.Get<Text>(transform, "txt_name_member");
        }
        m_name.text = Name;

        if (m_requestLine == null)
        {
            m_requestLine = GoHelper.Get<Text>(transform, "txt_online_day");
        }
        // Time since the request in the units GetUtcTime uses; for example, a current time of 1000
        // and a request stamp of 400 give 600, which becomes a rough text inside the localized
        // format.
        int lastTime = TimeUtil.GetUtcTime() - LastRequestLine;
        string timeStr =  TimeUtil.GetLastTimeRoughDesc(lastTime);
        m_requestLine.text = string.Format(StringUtil.GetI18nText("txt_guild_apply_for_time"), timeStr);

        // The listener is added only on the first lookup, so repeated InitView calls never stack
        // click handlers on the button.
        if(m_access == null)
        {
            m_access = GoHelper.Get<Button>(transform, "btn_adopt");
            m_access.onClick.AddListener(OnClickAccess);
        }
    }

    public void OnClickAccess()
    {
        Debug.Log("11111111");
        // This handler only accepts, so the answer is always true and RequestId picks which
        // request it applies to.
        bool answer = true;
        var body = new System.Collections.Generic.KeyValuePair<int, bool>(RequestId, answer);
        AppFacade.Instance.SendNotification("view_guild_apply_for_answer", body);
    }
}
