/*
 * Unity component for one achievement row: TaskMediator fills the public fields and then calls
 * InitView, which looks up child widgets by name on first use and pushes the values into them.
 * Stars are five child toggles; SetStar turns on the first Star of them, and AddStarEffect moves a
 * particle under the toggle for one star. Only the first entry of RewardList is shown, and the
 * whole reward area is hidden when the list is empty or FullStar is set. The claim button sends
 * "view_achievement_reward" with AchievementId, which TaskMediator turns into a reward request.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementItemView : MonoBehaviour
{
    public int AchievementId = 0;
    public int Star = 0;
    public bool FullStar = false;
    public string Title = string.Empty;
    public string Content = string.Empty;
    public List<RewardVo> RewardList = new List<RewardVo>();
    public int CurValue = 0;
    /// <summary>
    /// Target progress: the claim button is clickable once CurValue reaches it, and SetProgress
    /// divides by it for the slider.
    /// </summary>
    public int DestValue = 1;

    private Text m_txtTitle;
    private Text m_txtContent;
    private Text m_txtRewardTitle;
    private Image m_imgRewardIcon;
    private Text m_txtRewardValue;
    private Button m_btnGet;

    /// <summary>
    /// Child toggle names for stars 1 to 5 in order, so index i belongs to star i + 1.
    /// </summary>
    private static string[] s_ToggleName = {
        "star_un_1", "star_un_2", "star_un_3", "star_un_4", "star_un_5" };

	// Use this for initialization
	void Start ()
    {
		
	}
	
    public void OnClickBtn()
    {
        AppFacade.Instance.SendNotification("view_achievement_reward", AchievementId);
    }

    public void AddStarEffect(int star, Transform effect)
    {
        // Only stars 1 to 5 are valid; 0, negatives and values above 5 leave the effect where it
        // is.
        if(star <= 0 || star>s_ToggleName.Length)
        {
            return;
        }

        string name = s_ToggleName[star - 1];
        Toggle toggle = GoHelper.Get<Toggle>(transform,name);

        effect.SetParent(toggle.transform);
        // Scale and position are reset after reparenting so the effect sits centred on the toggle
        // at unit scale.
        effect.transform.localScale = Vector3.one;
        effect.transform.localPosition = Vector3.zero;
    }

    public void InitView()
    {
        // Widgets are cached on first lookup, so InitView can run again on the same row when it is
        // refreshed.
        if (m_txtTitle == null)
        {
            m_txtTitle = GoHelper.Get<Text>(transform, "txt_title");
        }
        m_txtTitle.text = Title;

        if(m_txtContent==null)
        {
            m_txtContent = GoHelper.Get<Text>(transform, "txt_content_1");
        }
        m_txtContent.text = Content;

        SetStar(Star);

        SetProgress(CurValue, DestValue);

        if (m_txtRewardTitle == null)
        {
            m_txtRewardTitle = GoHelper.Get<Text>(transform, "txt_title2");
        }

        if (m_imgRewardIcon == null)
        {
            m_imgRewardIcon = GoHelper.Get<Image>(transform, "img_gem");
        }

        if (m_txtRewardValue == null)
        {
            m_txtRewardValue = GoHelper.Get<Text>(transform, "txt_content_2");
        }

        // The click listener is added only when the button is first looked up, so repeated
        // InitView calls do not stack handlers.
        if (m_btnGet == null)
        {
            m_btnGet = GoHelper.Get<Button>(transform, "btn_get");
            m_btnGet.onClick.AddListener(OnClickBtn);
        }

        // A maxed achievement or one with no reward hides the reward icon, amount, title and
        // button together.
        if (RewardList.Count==0 || FullStar == true)
        {
            m_imgRewardIcon.gameObject.SetActive(false);
            m_txtRewardValue.gameObject.SetActive(false);
            m_txtRewardTitle.gameObject.SetActive(false);
            m_btnGet.gameObject.SetActive(false);
        }
        else
        {
            RewardVo rewardVo = RewardList[0];

            ItemGeneralVo vo = ItemUtil.GetItemGeneralVo(ObjectUtil.RewardVo2RewardCfgVo(rewardVo));

            m_imgRewardIcon.sprite = vo.GetMiniIconSprite();
            m_txtRewardValue.text = "+" + rewardVo.quantity;

            // The button stays visible but is clickable only when progress has reached the target;
            // 3/5 stays disabled, 5/5 enables it.
            if (CurValue >= DestValue)
            {
                m_btnGet.interactable = true;
            }
            else
            {
                m_btnGet.interactable = false;
            }
        }
    }

    public void SetStar(int star)
    {
        for(int i=0; i<s_ToggleName.Length; i++)
        {
            Toggle toggle = GoHelper.Get<Toggle>(transform, s_ToggleName[i]);
            // Star 3 turns on the first three toggles; values above 5 turn on all five and 0 or
            // less turns on none.
            toggle.isOn = i < star ? true : false;
        }
    }

    public void SetProgress(int cur, int max)
    {
        Slider progress = GoHelper.Get<Slider>(transform, "sli_bg_achic");
        // The ratio is clamped to 0..1, so 7/5 shows a full bar; a max of 0 shows an empty bar
        // instead of dividing by zero.
        if(max!=0)
        {
            progress.value = Mathf.Max(Mathf.Min((float)cur / (float)max, 1), 0);
        }
        else
        {
            progress.value = 0;
        }

        Text txtProgress = GoHelper.Get<Text>(transform, "txt_achic");
        // The text shows the raw numbers, e.g. "7/5", even when the bar is clamped.
        txtProgress.text = string.Format("{0}/{1}", cur, max);
    }
}
