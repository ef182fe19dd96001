/*
 * Draws one row of the guild ranking list. The caller sets the properties and then calls
 * InitNormalView for a ranked guild or InitNullGuildView for the row shown when there is no guild.
 * Both methods look up the child widgets once, guarded by m_rankValue being null, so either can
 * run first and a row can be reused and switched between the two. The rank picks one of three
 * displays: an invalid badge, a medal image for the top ranks, or plain number text. Each method
 * re-enables or hides shared widgets so a reused row shows the right set.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildActivityRankItemView : MonoBehaviour
{
    private Transform m_rankValue;
    private Image     m_imgRankValueBg;
    private Text      m_txtRankValue;
    
    private Image     m_imgRankChangeStay;
    private Image     m_imgRankChangeUpOrDown;
    private Text      m_txtRankChangeValue;
    
    private Image     m_imgCountry;
    private Text      m_txtLevel;
    private Text      m_txtName;
    private Text      m_txtValue;
    private Text      m_txtReward;
    
    public int UserID { get; set; } 
    public string UserName { get; set; }
    public int Level { get; set; }
    public string Country { get; set; }
    public string Value { get; set; }
    public int Rank { get; set; }
    public int ChangeRank { get; set; }
    public RewardVo Reward { get; set; }

    public void InitNormalView()
    {
        // The lookup runs only on the first call. Later calls reuse the cached references.
        if (m_rankValue == null)
        {
            m_rankValue = GoHelper.Get<Transform>(transform, "rank_value");
            m_imgRankValueBg = GoHelper.Get<Image>(transform, "img_ranking");
            // Found by a path under rank_value, so this text hides and shows along with its
            // parent.
            m_txtRankValue = transform.Find("rank_value/txt_rank").GetComponent<Text>();

            m_imgRankChangeStay      = GoHelper.Get<Image>(transform, "img_rank_stay");
            m_imgRankChangeUpOrDown  = GoHelper.Get<Image>(transform, "img_rank_up_down");
            m_txtRankChangeValue     = GoHelper.Get<Text>(transform, "text_rank_change");
            
            m_imgCountry = GoHelper.Get<Image>(transform, "img_country");
            m_txtLevel = GoHelper.Get<Text>(transform, "txt_lv");
            m_txtName = GoHelper.Get<Text>(transform, "txt_name");
            m_txtValue = GoHelper.Get<Text>(transform, "txt_value");
            
            m_txtReward = GoHelper.Get<Text>(transform, "txt_reward_content");
        }

        // A rank of zero or below counts as unranked. Hiding rank_value also hides its number
        // text, and the invalid badge is shown instead.
        if (Rank <= 0)
        {
            m_rankValue.gameObject.SetActive(false);
            
            m_imgRankValueBg.gameObject.SetActive(true);
            m_imgRankValueBg.sprite = PathUtil.GetImage(RankConst.ImgRankInvalid);
        }
        else
        {
            m_rankValue.gameObject.SetActive(true);
            
            // If ImgRankBg holds N sprites, ranks 1 through N use the sprite at Rank-1, so rank 1
            // uses index 0. Rank N+1 and above show the number as text.
            if (Rank <= RankConst.ImgRankBg.Length)
            {
                m_txtRankValue.gameObject.SetActive(false); 

                m_imgRankValueBg.gameObject.SetActive(true);
                m_imgRankValueBg.sprite = PathUtil.GetImage(RankConst.ImgRankBg[Rank-1]);
            }
            else
            {
                m_imgRankValueBg.gameObject.SetActive(false); 
                
                m_txtRankValue.gameObject.SetActive(true);
                
                m_txtRankValue.text = string.Format("{0}", Rank);
            }
            
            // The rank change indicators are hidden for every ranked row.
            m_imgRankChangeStay.gameObject.SetActive(false);
            m_imgRankChangeUpOrDown.gameObject.SetActive(false);
            m_txtRankChangeValue.gameObject.SetActive(false);
        }

        // Unity's bool conversion is false for a null or destroyed component, so a row without
        // this child just skips it.
        if (m_imgCountry)
        {
            // Turned back on because InitNullGuildView hides the flag, which matters when a row is
            // reused.
            m_imgCountry.gameObject.SetActive(true);
            string flagName = StringUtil.GetFlagName(Country);
            m_imgCountry.sprite = PathUtil.GetFlag(flagName);
        }

        if (m_txtLevel)
        {
            m_txtLevel.gameObject.SetActive(true);
            m_txtLevel.text = string.Format("LV.{0}", Level);
        }
        
        m_txtName.text = UserName;
        // Re-enabled for the same reason, since InitNullGuildView hides the value text.
        m_txtValue.gameObject.SetActive(true);
        m_txtValue.text = Value;
        
        // With no reward, a localized placeholder is shown. Otherwise only the reward quantity is
        // shown.
        if (Reward == null)
        {
            m_txtReward.text = StringUtil.GetI18nText("text_rank_reward_null");
        }
        else
        {
            m_txtReward.text = Reward.quantity.ToString();
        }
    }

    public void InitNullGuildView()
    {
        if (m_rankValue == null)
        {
            m_rankValue = GoHelper.Get<Transform>(transform, "rank_value");
            m_imgRankValueBg = GoHelper.Get<Image>(transform, "img_ranking");
            m_txtRankValue = transform.Find("rank_value/txt_rank").GetComponent<Text>();

            m_imgRankChangeStay      = GoHelper.Get<Image>(transform, "img_rank_stay");
            m_imgRankChangeUpOrDown  = GoHelper.Get<Image>(transform, "img_rank_up_down");
            m_txtRankChangeValue     = GoHelper.Get<Text>(transform, "text_rank_change");
            
            m_imgCountry = GoHelper.Get<Image>(transform, "img_country");
            m_txtLevel = GoHelper.Get<Text>(transform, "txt_lv");
            m_txtName = GoHelper.Get<Text>(transform, "txt_name");
            m_txtValue = GoHelper.Get<Text>(transform, "txt_value");
            
            m_txtReward = GoHelper.Get<Text>(transform, "txt_reward_content");
        }

        // The no-guild row always shows the invalid rank badge and hides the number text.
        // rank_value itself is left as it was.
        m_imgRankValueBg.gameObject.SetActive(true);
        m_imgRankValueBg.sprite = PathUtil.GetImage(RankConst.ImgRankInvalid);

        m_txtRankValue.gameObject.SetActive(false);

        // This container is looked up by name on every call instead of being cached, and it is
        // hidden only if found.
        Transform rankChange = GoHelper.Get<Transform>(transform, "rank_change");
        if (rankChange)
        {
            rankChange.gameObject.SetActive(false);    
        }
        
        if (m_imgCountry)
        {
            m_imgCountry.gameObject.SetActive(false);
        }

        if (m_txtLevel)
        {
            m_txtLevel.gameObject.SetActive(false);
        }
        
        // The name field gets fixed literal text here, not a GetI18nText lookup like the reward
        // placeholder below.
        m_txtName.text = "還未加入公會";
        
        // Hidden here; InitNormalView turns it back on.
        if (m_txtValue)
        {
            m_txtValue.gameObject.SetActive(false);
        }
        
        m_txtReward.text = StringUtil.GetI18nText("text_rank_reward_null");
    }
}
