/*
 * Fills one player's row on the results screen. Each SetData call first looks up the row's child
 * widgets, then writes profile fields and result fields. Every widget is null-checked, so a row
 * without some children still fills the rest. The sign of the accumulated coins picks the win,
 * draw or lose sprite, and the sign of the experience picks a blue or red label or hides it. The
 * experience bar is shown only on the local player's row after a win.
 */
using UnityEngine;
using UnityEngine.UI;

public class AllResultItemView : MonoBehaviour
{
	Image m_avatar;
	Image m_title;
	Text m_name;
	Text m_level;
	Text m_coin;
	Text m_minuscoin;
	Image m_state;

	GameObject m_expGo;
    Text m_addExp;
	Image m_expBar;

	Image m_doubleExp;

	//我用
	Button m_addFriend;
	
	public void SetData(AllMovePlayer player, bool isMe)
	{
		// The widgets are bound on every call, before any data is written, so SetData works as the
		// first call after the component is added.
		InitView();
		InitData(player, isMe);
	}

    void InitData(AllMovePlayer player, bool isMe)
    {
        if (player == null)
        {
            // A null player leaves every widget as it was.
            Debug.Log("THE DATA IS NULL");
            return;
        }

        //用戶
        SetUserInfo(player);

        //賽果
        SetReslut(player, isMe);
    }

    void SetReslut(AllMovePlayer player, bool isMe)
    {
        if (m_minuscoin != null)
        {
			// B2TableUtil.SetResultCoin formats the signed coin total.
			B2TableUtil.SetResultCoin(m_minuscoin, player.accumulateCoin);
        }

        //輸贏
        if (m_state != null)
        {
            //贏
            if (player.accumulateCoin > 0)
            {
                // A positive total gets the win sprite, zero gets the draw sprite and a negative
                // total gets the lose sprite.
                m_state.sprite = PathUtil.GetImage("pk_rc_1");
            }
            //平
            else if (player.accumulateCoin == 0)
            {
                m_state.sprite = PathUtil.GetImage("pk_rc_3");
            }
            //輸
            else
            {
                m_state.sprite = PathUtil.GetImage("pk_rc_2");
            }
        }

        //經驗
        if (m_addExp != null)
        {
            //增加
            if (player.accumulateExp > 0)
            {
                // For example, 120 shows as +120 in blue.
                m_addExp.text = string.Format("<color=#17c1f2>+{0}</color>", player.accumulateExp);
            }
            //沒增加
            else if (player.accumulateExp == 0)
            {
                // Zero hides the label, and nothing in this class shows it again.
                m_addExp.gameObject.SetActive(false);
            }
            //減少
            else
            {
                // A negative value keeps its own minus sign, so -30 shows as -30 in red.
                m_addExp.text = string.Format("<color=#F21717>{0}</color>", player.accumulateExp);
            }
        }

        //進度
        if (isMe && m_expBar != null)
        {
            //贏才有
            if (B2TableUtil.IsWin(player))
            {
                // StringUtil.ExpFillAmount supplies the value, and Image.fillAmount reads it in
                // the 0–1 range.
                m_expBar.fillAmount = StringUtil.ExpFillAmount(player.profile);
            }
            else
            {
                m_expBar.gameObject.SetActive(false);
            }
        }

        //獎金 雙倍經驗
        if (m_doubleExp != null)
        {
            // The double-experience badge is always hidden here.
            m_doubleExp.gameObject.SetActive(false);
        }

        if (!isMe && m_addFriend != null)
        {
            if (B2TableUtil.IsWin(player))
            {
                m_addFriend.onClick.AddListener(
                    delegate()
                    {
                        Debug.LogFormat(" AppFacade.Instance.SendNotification();");
                    }
                );
            }
        }
    }

    void SetUserInfo(AllMovePlayer player)
    {
        //頭像
        if (m_avatar != null)
        {
            m_avatar.sprite = PathUtil.GetAvatar(player.profile.avatar);
        }

        //稱號
        if (m_title != null)
        {
            // A title id of 0 hides the title. Any other id is looked up to a sprite name through
            // NativeCache.
            if (player.profile.title == 0)
            {
                m_title.gameObject.SetActive(false);
            }
            else
            {
				m_title.gameObject.SetActive(true);
				m_title.sprite = PathUtil.GetTitle(Singleton<NativeCache>.Instance.GetImgName(player.profile.title));
			}
        }

        //昵稱
        if (m_name != null)
        {
            m_name.text = player.profile.name;
        }

        //等級
        if (m_level != null)
        {
            m_level.text = player.profile.level.ToString();
        }

        //金額
        if (m_coin != null)
        {
            // StringUtil.CoinFormatString formats the coin balance.
            m_coin.text = StringUtil.CoinFormatString(player.profile.coin);
        }
    }

    void InitView()
	{
		// Children are found by name under this transform, and every setter null-checks what it
		// uses.
		m_avatar = GoHelper.Get<Image>(transform, "img_avatar");
        m_name = GoHelper.Get<Text>(transform, "txt_name");
        m_title = GoHelper.Get<Image>(transform, "img_title");
        m_level = GoHelper.Get<Text>(transform, "txt_lv");
		m_coin = GoHelper.Get<Text>(transform, "txt_coin_num");
		m_minuscoin = GoHelper.Get<Text>(transform, "txt_sett_num");
		m_state = GoHelper.Get<Image>(transform, "img_lose");
		m_expBar = GoHelper.Get<Image>(transform, "img_exp");

		m_addExp = GoHelper.Get<Text>(transform, "txt_exp");
		m_expGo = GoHelper.GetGo(transform, "exp");

		m_addFriend = GoHelper.Get<Button>(transform, "bnt_join");

		m_doubleExp = GoHelper.Get<Image>(transform, "img_exp_double");
    }
}
