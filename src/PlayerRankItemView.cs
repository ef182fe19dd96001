/*
 * Fills one leaderboard row from public properties set by the caller. InitView looks up the row's
 * child widgets once, then shows the rank as a medal sprite for the top three or as a number
 * otherwise. It also shows an up or down arrow with the size of the rank change, plus the flag,
 * avatar, level, name, value and reward text. RankConst holds the sprite names it uses.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class RankConst
{
    public const string RankChangImg_Up = "ty_img_phb_up";
    public const string RankChangImg_Down = "ty_img_phb_down";

    /// <summary>
    /// Index Rank - 1 picks the medal, so the array length sets how many top ranks get a sprite
    /// instead of a number.
    /// </summary>
    public static string[] ImgRankBg = new string[] { "rank_1", "rank_2", "rank_3"};
    public static string ImgRankInvalid = "rank_4";
};

public class PlayerRankItemView : MonoBehaviour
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
    private Image m_headIcon;

    public int UserID { get; set; }
    public string UserName { get; set; }
    public int AvatarID { get; set; }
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
    /// Properties must be set before calling. The lookups run only while m_rankValue is null, so
    /// later calls reuse the cached widgets.
    /// </summary>
    public void InitView()
    {
        if (m_rankValue == null)
        {
            m_rankValue = GoHelper.Get<Transform>(transform, "rank_value");
            m_imgRankValueBg = GoHelper.Get<Image>(transform, "img_ranking");
            m_txtRankValue = m_rankValue.Find("txt_rank").GetComponent<Text>();

            m_imgRankChangeStay = GoHelper.Get<Image>(transform, "img_rank_stay");
            m_imgRankChangeUpOrDown = GoHelper.Get<Image>(transform, "img_rank_up_down");
            m_txtRankChangeValue = GoHelper.Get<Text>(transform, "text_rank_change");

            m_imgCountry = GoHelper.Get<Image>(transform, "img_country");
            m_txtLevel = GoHelper.Get<Text>(transform, "txt_lv");
            m_txtName = GoHelper.Get<Text>(transform, "txt_name");
            m_txtValue = GoHelper.Get<Text>(transform, "txt_value");
            m_txtReward = GoHelper.Get<Text>(transform, "txt_reward_content");
            m_headIcon = GoHelper.Get<Image>(transform, "img_avatar");
        }

        // 排名处理
        if (Rank <= 0)
        {
            // A rank of zero or below shows the invalid background and hides the number; the
            // rank-change widgets are not touched in this case.
            m_rankValue.gameObject.SetActive(false);
            m_imgRankValueBg.gameObject.SetActive(true);
            m_imgRankValueBg.sprite = PathUtil.GetImage(RankConst.ImgRankInvalid);
        }
        else
        {
            m_rankValue.gameObject.SetActive(true);
            // For example, Rank 2 shows the rank_2 sprite with the text hidden, while Rank 7 hides
            // the background and prints 7.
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
                m_txtRankValue.text = String.Format("{0}", Rank);
            }

            // A negative ChangeRank means the player moved up, so -3 shows the up arrow and a
            // green 3. A positive value shows the down arrow in red, and zero shows only the stay
            // icon.
            if (ChangeRank < 0)
            {
                m_imgRankChangeStay.gameObject.SetActive(false);
                m_imgRankChangeUpOrDown.gameObject.SetActive(true);
                m_imgRankChangeUpOrDown.sprite = PathUtil.GetImage(RankConst.RankChangImg_Up);
                
                m_txtRankChangeValue.gameObject.SetActive(true);
                m_txtRankChangeValue.text = Math.Abs(ChangeRank).ToString();
                m_txtRankChangeValue.color = ColorUtil.GetColor(enColor.enGreen);
            }
            else if (ChangeRank > 0)
            {
                m_imgRankChangeStay.gameObject.SetActive(false);
                m_imgRankChangeUpOrDown.gameObject.SetActive(true);
                m_imgRankChangeUpOrDown.sprite = PathUtil.GetImage(RankConst.RankChangImg_Down);

                m_txtRankChangeValue.gameObject.SetActive(true);
                m_txtRankChangeValue.text = Math.Abs(ChangeRank).ToString();
                m_txtRankChangeValue.color = ColorUtil.GetColor(enColor.enRed);
            }
            else
            {
                m_imgRankChangeStay.gameObject.SetActive(true);
                m_imgRankChangeUpOrDown.gameObject.SetActive(false);
                m_txtRankChangeValue.gameObject.SetActive(false);
            }
        }

        // 国家
        if (m_imgCountry)
        {
            // Optional widgets are tested with Unity's object truth check, so rows without a flag,
            // avatar or level widget skip those fields.
            var flagName = StringUtil.GetFlagName(this.Country);
            m_imgCountry.sprite = PathUtil.GetFlag(flagName);
        }

        // 头像
        if (m_headIcon)
        {
            m_headIcon.sprite = PathUtil.GetAvatar(AvatarID);
        }

        // 等级
        if (m_txtLevel)
        {
            m_txtLevel.text = String.Format("LV.{0}", this.Level);
        }

        // 名称
        m_txtName.text = UserName;

        // 值
        m_txtValue.text = Value;

        // 奖励
        if (Reward == null)
        {
            // Without a reward the row shows a localised placeholder; otherwise only the reward's
            // quantity is printed.
            m_txtReward.text = StringUtil.GetI18nText("text_rank_reward_null");
        }
        else
        {
            m_txtReward.text = Reward.quantity.ToString();
        }
    }
}
