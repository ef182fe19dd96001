/*
 * Pop-up telling the player about bankruptcy aid, with a coin description, a remaining-count
 * description and a confirm button that closes it. Its data must be a KeyValuePair<int, int> of
 * aid coin and remaining count. Active sends the init notification so the mediator writes both
 * texts, and Hide fades out before the base hide.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BankruptcyAidView : UIView
{
	private Text m_coinDesc;
	private Text m_leftAidCntDesc;
	public BankruptcyAidView() : base(UIView.UIType.PopUp, UIView.UIMode.DoNothing, UIView.UICollider.Normal)
	{
		uiPath = PathUtil.GetHallUIPath("UIBankruptAid");
		AppFacade.Instance.RegisterCommand("command_bankruptcy_aid", typeof(BankruptcyAidCommand));
		AppFacade.Instance.RegisterCommand("command_close_bankruptcy_aid", typeof(BankruptcyAidCloseCommand));
	}

	public override void Awake(GameObject go)
	{
		base.Awake(go);
		AppFacade.Instance.SendNotification("command_bankruptcy_aid", this);
		m_coinDesc = GoHelper.Get<Text>(transform, "txt_desc1");
		m_leftAidCntDesc = GoHelper.Get<Text>(transform, "txt_desc2");

		Button btnOk = GoHelper.Get<Button>(transform, "btn_confirm");
		// Listeners are cleared first so a repeated Awake does not stack extra Hide handlers.
		btnOk.onClick.RemoveAllListeners();
		btnOk.onClick.AddListener(delegate(){
			Hide();
		});
	}

	public override void Active()
	{
		base.Active();
		if (m_playing)
		{
			return;
		}
		// The flag is set before the init notification, so a nested Active during it returns
		// early.
		m_playing = true;
		AppFacade.Instance.SendNotification("view_bankruptcy_aid_init");
		PopupHelper.Popup(transform.Find("node_content"), delegate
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
		PopupHelper.Fade(transform.Find("node_content"), delegate
		{
			m_playing = false;
			base.Hide();
		});
	}

	public void SetCoinDesc(string content)
	{
		m_coinDesc.text = content;
	}

	public void SetLeftAidCntDesc(string content)
	{
		m_leftAidCntDesc.text = content;
	}

	public int AidCoin
	{
		get
		{
			// Unboxing throws InvalidCastException if data is not a KeyValuePair<int, int>.
			return ((KeyValuePair<int, int>)data).Key;
		}
	}

	public int LeftAidCnt
	{
		get
		{
			return ((KeyValuePair<int, int>)data).Value;
		}
	}
}
