/*
 * Row for one title, in one of two modes. SetGetData shows an owned title (GetVo) with expiry text
 * and an equip button. SetUnGetData shows a title not yet owned (UnGetVo) and hides the time text
 * and equip button. Only the property that matches the setup method is read, so the owning view
 * assigns it just before the call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeTitleItemView : MonoBehaviour
{
	private AvailableTitleVo m_getVo;

	private TitleCfgVo m_unGetVo;

	public TitleCfgVo UnGetVo
	{
		get
		{
			return m_unGetVo;
		}
		set
		{
			m_unGetVo = value;
		}
	}

	public AvailableTitleVo GetVo
	{
		get
		{
			return m_getVo;
		}
		set
		{
			m_getVo = value;
		}
	}

	public void SetGetData()
	{
		Image titleImage = base.transform.Find("img_title").GetComponent<Image>();
		if (titleImage != null)
		{
			titleImage.sprite = PathUtil.GetTitle(NativeCache.Instance.GetImgName(GetVo.title));
		}
		Text timeText = base.transform.Find("txt_time").GetComponent<Text>();
		if (timeText != null)
		{
			// An expireDateline of zero hides the time text. Otherwise the timestamp is turned
			// into a day count and placed into the title's time format string.
			if (GetVo.expireDateline == 0)
			{
				timeText.gameObject.SetActive(false);
			}
			else
			{
				int num = TimeUtil.TimeStamp2Day(GetVo.expireDateline);
				timeText.text = string.Format(NativeCache.Instance.GetTitleTimeText(GetVo.title), num);
			}
		}
		Text descText = base.transform.Find("txt_desc").GetComponent<Text>();
		if (descText != null)
		{
			descText.text = NativeCache.Instance.GetTitleDescText(GetVo.title);
		}
		Button equipButton = base.transform.Find("btn_equ").GetComponent<Button>();
		if (equipButton != null)
		{
			// The button sends the owned title through the facade. ChangeTitleMediator then passes
			// the title id to UserProxy and hides the view.
			equipButton.onClick.AddListener(delegate
			{
				AppFacade.Instance.SendNotification("view_user_title_send_update", m_getVo);
			});
		}
	}

	public void SetUnGetData()
	{
		Image titleImage = base.transform.Find("img_title").GetComponent<Image>();
		if (titleImage != null)
		{
			titleImage.sprite = PathUtil.GetTitle(NativeCache.Instance.GetImgName(UnGetVo.id));
		}
		Text timeText = base.transform.Find("txt_time").GetComponent<Text>();
		if (timeText != null)
		{
			timeText.gameObject.SetActive(false);
		}
		Text descText = base.transform.Find("txt_desc").GetComponent<Text>();
		if (descText != null)
		{
			descText.text = NativeCache.Instance.GetTitleDescText(UnGetVo.id);
		}
		Button equipButton = base.transform.Find("btn_equ").GetComponent<Button>();
		if (equipButton != null)
		{
			equipButton.gameObject.SetActive(false);
		}
		Button equipLabel = base.transform.Find("btn_equ/txt_epu").GetComponent<Button>();
		if (equipLabel != null)
		{
			equipLabel.gameObject.SetActive(false);
		}
	}
}
