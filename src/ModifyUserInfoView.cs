/*
 * Popup for editing the player's name, avatar and country. Its constructor registers the commands
 * that add and remove ModifyUserInfoMediator. Awake sends the add command, looks up the widgets
 * and wires the buttons, and Active sends the notification the mediator answers by filling the
 * fields. The avatar and country buttons open their own popups. Typing in the name field goes
 * through the mediator to decide whether the rename button can be used.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ModifyUserInfoView : UIView
{
	private Image m_avatarIcom;

	private Text m_countryName;

	private Image m_countyCountry;

	private InputField m_nameInput;

	public ModifyUserInfoView()
		: base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
	{
		base.uiPath = PathUtil.GetHallUIPath("UIModifyUserInfo");
		AppFacade.Instance.RegisterCommand("command_modify_user_info", typeof(ModfiyUserInfoCViewCommand));
		AppFacade.Instance.RegisterCommand("command_modify_close_user_info", typeof(ModfiyUserInfoViewCloseCommand));
	}

	/// <summary>
	/// Example: with a rename card and input "Bob" the button is enabled; with a card and empty
	/// input, or with no card, it is disabled.
	/// </summary>
	public void SetValue_ReNameBtnActive(bool isActive)
	{
		Button button = GoHelper.Get<Button>(base.transform, "btn_change_name");
		if (isActive)
		{
			button.interactable = m_nameInput.text.Length > 0;
		}
		else
		{
			button.interactable = isActive;
		}
	}

	public void SetValue_Name(UserResResult info)
	{
		m_nameInput.text = info.name;
	}

	public void SetValue_Avatar(int id)
	{
		if (m_avatarIcom != null)
		{
			m_avatarIcom.sprite = PathUtil.GetAvatar(id);
		}
	}

	public void SetValue_Country(string country)
	{
		// The flag image and the country name both come from native cache lookups on the same
		// country code.
		m_countyCountry.sprite = PathUtil.GetFlag(NativeCache.Instance.GetCountryImage(country));
		m_countryName.text = NativeCache.Instance.GetCountryName(country);
	}

	public override void Awake(GameObject go)
	{
		base.Awake(go);
		AppFacade.Instance.SendNotification("command_modify_user_info", this);
		m_avatarIcom = GoHelper.Get<Image>(base.transform, "img_head");
		m_countryName = GoHelper.Get<Text>(base.transform, "text_natname");
		m_countyCountry = GoHelper.Get<Image>(base.transform, "img_nat");
		m_nameInput = GoHelper.Get<InputField>(base.transform, "if_name");
		GoHelper.Get<Button>(base.transform, "btn_change_name").onClick.AddListener(OnClick_ReName);
		GoHelper.Get<Button>(base.transform, "btn_change_avatar").onClick.AddListener(OnClick_ChangeAvatar);
		GoHelper.Get<Button>(base.transform, "btn_changge_flag").onClick.AddListener(OnClick_ChangeCountry);
		m_nameInput.keyboardType = TouchScreenKeyboardType.Default;
		// Every edit re-checks the rename button: non-empty text asks the mediator to check for a
		// rename card, and empty text disables the button at once.
		m_nameInput.onValueChanged.AddListener(InputField_Onsubmit2);
	}

	public override void Active()
	{
		base.Active();
		AppFacade.Instance.SendNotification("view_user_modify_info_active");
		if (!m_playing)
		{
			m_playing = true;
			PopupHelper.Popup(base.transform.Find("node_content"), delegate
			{
				m_playing = false;
			});
		}
	}

	public override void Refresh()
	{
		base.Refresh();
	}

	public override void Hide()
	{
		if (!m_playing)
		{
			m_playing = true;
			PopupHelper.Fade(base.transform.Find("node_content"), delegate
			{
				m_playing = false;
				base.Hide();
			});
		}
	}

	public void OnClick_ReName()
	{
		// Empty names are never sent; the mediator passes the text on to
		// ItemProxy.SendRenameItemUse.
		if (m_nameInput.text.Length > 0)
		{
			AppFacade.Instance.SendNotification("view_user_rename_on_click", m_nameInput.text);
		}
	}

	public void OnClick_ChangeAvatar()
	{
		UIView.ShowUI<ChangeAvatarView>();
	}

	public void OnClick_ChangeCountry()
	{
		// The enum value becomes the country popup's data, so choosing a country sends
		// "ui_select_country".
		UIView.ShowUI<ChangeCountryView>(enCountryUI.enModifyUserCountry);
	}

	public void InputField_Onsubmit(GameObject go)
	{
		Debug.Log(go.name);
	}

	public void InputField_Onsubmit2(string text)
	{
		if (text.Length > 0)
		{
			AppFacade.Instance.SendNotification("view_user_rename_update_btn");
		}
		else
		{
			SetValue_ReNameBtnActive(false);
		}
	}
}
