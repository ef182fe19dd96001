/*
 * Drives one day slot of the sign-in grid. SetData resolves the slot's children and stores the day
 * config and the server's sign-in status. It then picks one of three states, which set the button
 * and the slot's light, mask and signed marks. Clicking the current day posts a sign-in request
 * and plays a particle burst.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class SignInItemView : MonoBehaviour
{
    private SignInCfgVo m_signIn;

    private SignInInfoResult m_res;

    private Button m_btnSignIn;
    private Image m_highLine;
    private Image m_grayMask;
    private Image m_signed;

    private Text m_title;
    private Image m_rewardIcon;
    private Text m_rewardDesc;

    public SignInItemView()
    {

    }

    /// <summary>
    /// InitView runs on every call, so a reused slot resolves its children again before new data is
    /// shown.
    /// </summary>
    public void SetData(SignInCfgVo vo, SignInInfoResult res)
    {
        this.InitView();
        m_signIn = vo; m_res = res;
        this.SetValue();
    }

    private void InitView()
    {
        m_title = GoHelper.Get<Text>(transform, "txt_day");
        m_rewardIcon = GoHelper.Get<Image>(transform, "img_reward_icon");
        m_rewardDesc = GoHelper.Get<Text>(transform, "txt_reward");

        // These lookups use Find and GetComponent directly, so the slot's prefab must contain all
        // three children.
        m_highLine = transform.Find("eff_sign_light").GetComponent<Image>();
        m_grayMask = transform.Find("img_mask").GetComponent<Image>();
        m_signed = transform.Find("img_already").GetComponent<Image>();
        m_btnSignIn = transform.GetComponent<Button>();

        this.RegisterLister();
    }

    private void SetState(enSignInItemState state)
    {
        if (state == enSignInItemState.enSignIned)
        {
            m_btnSignIn.interactable = false;
            m_highLine.gameObject.SetActive(false);
            m_grayMask.gameObject.SetActive(true);
            m_signed.gameObject.SetActive(true);
        }
        else if (state == enSignInItemState.enEnable)
        {
            m_btnSignIn.interactable = true;
            m_highLine.gameObject.SetActive(true);
            m_grayMask.gameObject.SetActive(false);
            m_signed.gameObject.SetActive(false);
        }
        else if (state == enSignInItemState.enUnable)
        {
            m_btnSignIn.interactable = false;
            m_highLine.gameObject.SetActive(false);
            m_grayMask.gameObject.SetActive(false);
            m_signed.gameObject.SetActive(false);
        }
    }

    private void RegisterLister()
    {
        // Clearing first keeps repeated SetData calls from stacking click handlers.
        m_btnSignIn.onClick.RemoveAllListeners();
        m_btnSignIn.onClick.AddListener(() =>
        {
            Debug.Log("m_sigIn.onClick");
            int day = m_signIn.day;
            // Only the slot whose day equals the server's current day reacts, and only while that
            // day is below MAX_DAY. The button is disabled at once, so a second tap cannot send
            // again before the response arrives.
            if (day == m_res.day && day < SignInUtil.MAX_DAY)
            {
                m_btnSignIn.interactable = false;
                AppFacade.Instance.SendNotification("view_send_sign_in_sign_in", m_signIn);
                GameObject go = PathUtil.GetParticleItem("Par_flash_yellow");
                go.transform.SetParent(this.transform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
            }
        });
    }

    private void SetValue()
    {
        if (this.m_res == null || this.m_signIn == null)
        {
            return;
        }

        if (this.m_title != null)
        {
            // Days below MAX_DAY read "Day n", for example "Day 3"; MAX_DAY or higher reads
            // "BONUS".
            m_title.text = m_signIn.day < SignInUtil.MAX_DAY ? "Day " + m_signIn.day : "BONUS";
        }

        if (m_signIn.reward.Count <= 0)
        {
            Debug.Log("Sign Error, reward empty");
            return;
        }

        // Only the first reward entry is shown, as its icon and as its name followed by the
        // quantity.
        RewardCfgVo rVo = m_signIn.reward[0];
        ItemGeneralVo genVo = ItemUtil.GetItemGeneralVo(rVo);
        // An empty reward list or an unknown item returns before SetState, which leaves the slot's
        // earlier visuals in place.
        if (genVo == null)
        {
            Debug.LogFormat("Sign Error, Invalid reward_type = {0}, type_id = {1}", rVo.type, rVo.type_id);
            return;
        }

        m_rewardIcon.sprite = genVo.GetIconSprite();
        m_rewardDesc.text = string.Format("{0} {1}", genVo.Name, rVo.quantity);

        // With server day 3 and signed false, day 3 is enabled, days 4 and up are locked, and days
        // 1 and 2 show as signed. Once signed is true, day 3 also shows as signed.
        var state = enSignInItemState.enSignIned;
        if (m_signIn.day == m_res.day && m_res.signed == false)
        {
            state = enSignInItemState.enEnable;
        }
        else if (m_signIn.day > m_res.day)
        {
            state = enSignInItemState.enUnable;
        }
        this.SetState(state);
    }
}
