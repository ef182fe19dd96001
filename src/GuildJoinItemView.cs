/*
 * Shows one guild in the join list: flag, level, rank, name, leader name and member count.
 * GuildJoinMediator fills the public fields and calls InitView. The row's own Button sends the
 * guild id as view_guild_join_apply_for, unless the guild is known to be full.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildJoinItemView : MonoBehaviour
{
    public int GuildId = 0;
    public string Country = string.Empty;
    public string GuildName = string.Empty;
    public int GuildLevel = 0;
    /// <summary>
    /// Rank starts at -1 until the mediator sets a real value.
    /// </summary>
    public int Rank = -1;
    public string LeaderName = string.Empty;
    public string LeaderRoleId = string.Empty;
    public int CurRoleNum = 0;
    public int MaxRoleNum = 0;

    private Image m_imgCountry;
    private Text m_guildLv;
    private Text m_rank;
    private Text m_guildName;
    private Text m_roleName;
    private Text m_roleCount;
    private Button m_btnJoin;

    void Start()
    {

    }

    public void InitView()
    {
        if (m_imgCountry == null)
        {
            m_imgCountry = GoHelper.Get<Image>(transform, "img_flat_2");
        }
        // The flag sprite path comes from NativeCache's country image lookup rather than from
        // StringUtil as in the request rows.
        string countryPath = Singleton<NativeCache>.Instance.GetCountryImage(Country);
        m_imgCountry.sprite = PathUtil.GetFlag(countryPath);

        if (m_guildLv == null)
        {
            m_guildLv = GoHelper.Get<Text>(transform, "txt_lv");
        }
        m_guildLv.text = string.Format("LV.{0}", GuildLevel);

        if (m_rank == null)
        {
            m_rank = GoHelper.Get<Text>(transform, "txt_ranking");
        }

        m_rank.text = string.Format(StringUtil.GetI18nText("txt_guild_join_guild_rank"), Rank);

        if (m_guildName == null)
        {
            m_guildName = GoHelper.Get<Text>(transform, "txt_name_social");
        }
        m_guildName.text = GuildName;

        if (m_roleName == null)
        {
            m_roleName = GoHelper.Get<Text>(transform, "txt_chairman_name");
        }
        m_roleName.text = LeaderName;

        if (m_roleCount == null)
        {
            m_roleCount = GoHelper.Get<Text>(transform, "txt_amount");
        }
        m_roleCount.text = string.Format("{0}/{1}", CurRoleNum, MaxRoleNum);

        if (m_btnJoin == null)
        {
            // The whole row is the button, taken from this same GameObject.
            m_btnJoin = GetComponent<Button>();
        }
        // Listeners are cleared before adding, so recycled rows that get InitView again keep
        // exactly one click handler.
        m_btnJoin.onClick.RemoveAllListeners();
        m_btnJoin.onClick.AddListener(OnClickButton);
    }

    public void OnClickButton()
    {
        // A MaxRoleNum of 0 means no level config was found and skips the check; for example, 30
        // of 30 is blocked, while 12 of 0 sends the request.
        if (MaxRoleNum > 0 && CurRoleNum >= MaxRoleNum)
        {
            TipsNoticeView.getInstance.ShowTips(StringUtil.GetI18nText("txt_guild_join_error_population"));
            return;
        }
        AppFacade.Instance.SendNotification("view_guild_join_apply_for", GuildId);
    }
}
