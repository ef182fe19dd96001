/*
 * Popup view for exchanging guild contribution. Awake hands the view to the command registered in
 * the constructor, caches the button and three labels, and wires the button to post the reward
 * request notification. Active asks for fresh data with the init notification, and IntiView then
 * sets the button state, remaining count, next cost and contribution total. The popup and fade
 * animations share m_playing, so a show or hide started mid-animation is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExchangeContributionView : UIView 
	{
        Button m_exchageBtn;
        Text m_exchageBtnText;
        Text m_costContributeValue;
        Text m_exchangeMyContrubution;

		public ExchangeContributionView():base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
		{
			uiPath = PathUtil.GetHallUIPath("UIGuildExContribute");

            AppFacade.Instance.RegisterCommand("COMMAND_GUILD_CHANGE_CONTRIBUTE", typeof(GuildChangeContributionViewCommand));
		}

        public void IntiView(int contribution, int remainExchangeCount, int maxTimes, int joinDateline)
        {
            Debug.Log("剩餘次數：" + remainExchangeCount + "max: " + maxTimes);
            if(m_exchageBtn != null)
            {
               // The button is disabled when the player joined under 86400 seconds (one day) ago
               // or has no exchanges left. In that case the count shown is forced to 0, which also
               // hides the cost label below; this reset happens only when the button was found.
               if(TimeUtil.GetUtcTime() - joinDateline < 86400 || remainExchangeCount <= 0)
               {
                     m_exchageBtn.interactable = false;
                     remainExchangeCount = 0;
               }
               else{
                     m_exchageBtn.interactable = true;
               }
            }

            if (m_exchageBtnText != null)
            {
                m_exchageBtnText.text = string.Format("({0})", remainExchangeCount);
            }

            if(m_costContributeValue != null)
            {
                if(remainExchangeCount > 0)
                {
                    // The cost rises by one per exchange used: with maxTimes 5, remaining 5 costs
                    // 1 and remaining 3 costs 3.
                    int num = maxTimes - remainExchangeCount + 1;
                    string tips = string.Format("消耗<color=#64f217>{0}</color>点贡献值", num);
                    m_costContributeValue.gameObject.SetActive(true);
                    m_costContributeValue.text = tips;
                }else{
                    m_costContributeValue.gameObject.SetActive(false);
                }
            }

            if(m_exchangeMyContrubution != null)
            {
                m_exchangeMyContrubution.text = contribution.ToString();
            }
        }

		public override void Awake(GameObject go)
		{
            base.Awake(go);
            // Runs before the child lookups below; the request notification posted by the button
            // carries no body.
            AppFacade.Instance.SendNotification("COMMAND_GUILD_CHANGE_CONTRIBUTE", this);
             m_exchageBtnText = GoHelper.Get<Text>(transform, "txt_num");
             m_costContributeValue = GoHelper.Get<Text>(transform, "txt_tips");
             m_exchageBtn = GoHelper.Get<Button>(transform, "btn_exchange");
             m_exchangeMyContrubution = GoHelper.Get<Text>(transform, "txt_contribution_num"); 
             if(m_exchageBtn != null)
             {
                m_exchageBtn.onClick.AddListener(()=>
                {
                    AppFacade.Instance.SendNotification("view_guild_send_exchange_reward_req");
                });
             }

        }

        public override void Active()
        {
            base.Active();
            // Posted before the animation check, so the data is refreshed even while the popup
            // animation is already running.
            AppFacade.Instance.SendNotification("VIEW_GUILD_CHANGE_CONTRIBUTE_INIT");
            if (m_playing)
            {
                return;
            }
            m_playing = true;
            PopupHelper.Popup(transform.Find("node_content"), () =>
            {
                m_playing = false;
            });
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        public override void Hide()
        {
            if (m_playing)
            {
                return;
            }
            m_playing = true;
            PopupHelper.Fade(transform.Find("node_content"), () =>
            {
                m_playing = false;
                // Base Hide runs in the fade callback, so the view stays visible until the fade
                // finishes.
                base.Hide();
            });
        }

	}
