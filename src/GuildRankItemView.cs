/*
 * Fills one row of the guild ranking from the public properties: callers set UserID, UserName,
 * Rank, ChangeRank and the rest, then call InitNormalView or InitNullGuildView. Both methods look
 * up the child widgets only on their first call, keyed on m_rankValue still being null, so
 * whichever runs first fills the cache for both. InitNormalView picks a badge sprite or numeric
 * text for the rank, then shows an arrow and count for the rank change, the flag, level, value and
 * reward. InitNullGuildView hides most of those widgets and shows placeholder text for a player
 * outside any guild.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildRankItemView : MonoBehaviour
{
    private Transform m_rankValue;
    private Image m_imgRankValueBg;
    private Text m_txtRankValue;

    private Image m_imgRankChangeStay;
    private Image m_imgRankChangeUpOrDown;
    private Text m_txtRankChangeValue;

    private Image m_imgCountry;

    private Text m_txtLevel;
    private Text m_txtName;
    private Text m_txtValue;
    private Text m_txtReward;

    public int UserID { get; set; }
    public string UserName { get; set; }
    public int Level { get; set; }
    public string Country { get; set; }
    public string Value { get; set; }
    public int Rank { get; set; }
    public int ChangeRank { get; set; }
    public RewardVo Reward { get; set; }
   
    void Start()
    {

    }

    /// <summary>
    /// 排行榜界面View.
    /// </summary>
    public void InitNormalView()
    {
        // m_rankValue is the only marker for the whole cache, so once it is set every other field
        // below is assumed to be filled as well.
        if (m_rankValue == null) // 只执行一次初始化
        {
            m_rankValue = GoHelper.Get<Transform>(this.transform, "rank_value");
            m_imgRankValueBg = GoHelper.Get<Image>(this.transform, "img_ranking");
            // txt_rank is looked up as a direct child of the rank_value container, not through
            // GoHelper; InitNullGuildView reaches the same node by the path "rank_value/txt_rank".
            m_txtRankValue = m_rankValue.Find("txt_rank").GetComponent<Text>();

            m_imgRankChangeStay = GoHelper.Get<Image>(this.transform, "img_rank_stay");
            m_imgRankChangeUpOrDown = GoHelper.Get<Image>(this.transform, "img_rank_up_down");
            m_txtRankChangeValue = GoHelper.Get<Text>(this.transform, "text_rank_change");
            
            m_imgCountry = GoHelper.Get<Image>(this.transform, "img_country");
            m_txtLevel = GoHelper.Get<Text>(this.transform, "txt_lv");
            m_txtName = GoHelper.Get<Text>(this.transform, "txt_name");
            m_txtValue = GoHelper.Get<Text>(this.transform, "txt_value");
            m_txtReward = GoHelper.Get<Text>(this.transform, "txt_reward_content");
        }
        
        //排名
        if (Rank <= 0)
        {
            // A Rank of zero or less means unranked: the rank container is hidden and the
            // background image shows the invalid-rank sprite. The rank-change widgets are not
            // touched on this path, so they keep whatever the previous call set.
            m_rankValue.gameObject.SetActive(false);
            m_imgRankValueBg.gameObject.SetActive(true);
            m_imgRankValueBg.sprite = PathUtil.GetImage(RankConst.ImgRankInvalid);
        }
        else
        {
            m_rankValue.gameObject.SetActive(true);
            // Ranks from 1 to ImgRankBg.Length get a badge sprite at index Rank - 1. For example,
            // with three entries rank 2 uses ImgRankBg[1], while rank 4 falls to the text branch
            // and shows "4".
            if (Rank <= RankConst.ImgRankBg.Length)
            {
                m_txtRankValue.gameObject.SetActive(false);
                m_imgRankValueBg.gameObject.SetActive(true);
                m_imgRankValueBg.sprite = PathUtil.GetImage(RankConst.ImgRankBg[Rank - 1]);
            }
            else
            {
                m_imgRankValueBg.gameObject.SetActive(false);
                m_txtRankValue.gameObject.SetActive(true);
                m_txtRankValue.text = string.Format("{0}", Rank);
            }

            //排名变化
            if (ChangeRank < 0)
            {
                // ChangeRank comes from RankView as rank - lastRank, so a negative value means the
                // rank number got smaller, that is, the row moved up. For example, lastRank 5 and
                // rank 3 give -2, shown as an up arrow with a green "2".
                m_imgRankChangeStay.gameObject.SetActive(false);
                m_imgRankChangeUpOrDown.gameObject.SetActive(true);
                m_imgRankChangeUpOrDown.sprite = PathUtil.GetImage("ty_img_phb_up");

                m_txtRankChangeValue.gameObject.SetActive(true);
                m_txtRankChangeValue.text = (Mathf.Abs(ChangeRank)).ToString();
                m_txtRankChangeValue.color = ColorUtil.GetColor(enColor.enGreen);
            }
            else if (ChangeRank > 0)
            {
                // A positive change means the row moved down. For example, 3 to 7 gives 4, shown
                // as a down arrow with a red "4"; Mathf.Abs keeps the shown number unsigned in
                // both directions.
                m_imgRankChangeStay.gameObject.SetActive(false);
                m_imgRankChangeUpOrDown.gameObject.SetActive(true);
                m_imgRankChangeUpOrDown.sprite = PathUtil.GetImage("ty_img_phb_down");

                m_txtRankChangeValue.gameObject.SetActive(true);
                m_txtRankChangeValue.text = (Mathf.Abs(ChangeRank)).ToString();
                m_txtRankChangeValue.color = ColorUtil.GetColor(enColor.enRed);
            }
            else
            {
                // An unchanged rank shows only the stay icon; the arrow and the count are hidden.
                m_imgRankChangeStay.gameObject.SetActive(true);
                m_imgRankChangeUpOrDown.gameObject.SetActive(false);
                m_txtRankChangeValue.gameObject.SetActive(false);
            }
        }

        //国旗
        if (m_imgCountry)
        {
            // Flag and level are optional widgets. The Unity object truth test skips them when the
            // lookup found nothing or the object has been destroyed.
            m_imgCountry.gameObject.SetActive(true);
            // The Country code is first mapped to a flag name, then loaded as a sprite.
            var flagName = StringUtil.GetFlagName(Country);
            m_imgCountry.sprite = PathUtil.GetFlag(flagName);
        }

        //等级
        if (m_txtLevel)
        {
            m_txtLevel.gameObject.SetActive(true);
            // A Level of 12 gives "LV.12".
            m_txtLevel.text = string.Format("LV.{0}", Level);
        }

        //昵称
        m_txtName.text = UserName;

        //排名数值
        m_txtValue.gameObject.SetActive(true);
        // Value is shown exactly as given; RankView has already run it through the localized
        // format string.
        m_txtValue.text = Value;

        //奖励
        if (Reward == null)
        {
            // A null Reward shows the localized "no reward" text.
            m_txtReward.text = StringUtil.GetI18nText(I18nText.text_rank_reward_null);
        }
        else
        {
            // Only the quantity of the reward is shown. For example, a quantity of 500 shows
            // "500".
            m_txtReward.text = Reward.quantity.ToString();
        }
    }

    /// <summary>
    /// 排行榜界面View.
    /// </summary>
    public void InitNullGuildView()
    {
        // This is the same one-time lookup as in InitNormalView, so the cache is filled no matter
        // which of the two methods is called first on this object.
        if (m_rankValue == null) // 只执行一次初始化
        {
            m_rankValue = GoHelper.Get<Transform>(this.transform, "rank_value");
            m_imgRankValueBg = GoHelper.Get<Image>(this.transform, "img_ranking");
            m_txtRankValue = this.transform.Find("rank_value/txt_rank").GetComponent<Text>();

            m_imgRankChangeStay = GoHelper.Get<Image>(this.transform, "img_rank_stay");
            m_imgRankChangeUpOrDown = GoHelper.Get<Image>(this.transform, "img_rank_up_down");
            m_txtRankChangeValue = GoHelper.Get<Text>(this.transform, "text_rank_change");

            m_imgCountry = GoHelper.Get<Image>(this.transform, "img_country");
            m_txtLevel = GoHelper.Get<Text>(this.transform, "txt_lv");
            m_txtName = GoHelper.Get<Text>(this.transform, "txt_name");
            m_txtValue = GoHelper.Get<Text>(this.transform, "txt_value");
            m_txtReward = GoHelper.Get<Text>(this.transform, "txt_reward_content");
        }


        // The invalid-rank sprite is shown whatever Rank holds, and the numeric rank text is
        // hidden.
        m_imgRankValueBg.gameObject.SetActive(true);
        m_imgRankValueBg.sprite = PathUtil.GetImage(RankConst.ImgRankInvalid);
        m_txtRankValue.gameObject.SetActive(false);

        //排名变化
        var tranRankChange = GoHelper.Get<Transform>(this.transform, "rank_change");
        // rank_change is looked up on every call and not cached. Here the whole group is hidden at
        // once, rather than each widget on its own as InitNormalView does.
        if (tranRankChange)
        {
            tranRankChange.gameObject.SetActive(false);
        }

        //国旗
        if (m_imgCountry)
        {
            m_imgCountry.gameObject.SetActive(false);
        }

        //等级
        if (m_txtLevel)
        {
            m_txtLevel.gameObject.SetActive(false);
        }

        //昵称
        m_txtName.text = "還未加入公會";

        //排名数值
        if (m_txtValue)
        {
            // The value text is hidden, but it is only touched when the lookup found it.
            m_txtValue.gameObject.SetActive(false);
        }

        //奖励
        m_txtReward.text = StringUtil.GetI18nText(I18nText.text_rank_reward_null);
    }
}
