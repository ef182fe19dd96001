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
		Image component = base.transform.Find("img_title").GetComponent<Image>();
		if (component != null)
		{
			component.sprite = PathUtil.GetTitle(NativeCache.Instance.GetImgName(GetVo.title));
		}
		Text component2 = base.transform.Find("txt_time").GetComponent<Text>();
		if (component2 != null)
		{
			if (GetVo.expireDateline == 0)
			{
				component2.gameObject.SetActive(false);
			}
			else
			{
				int num = TimeUtil.TimeStamp2Day(GetVo.expireDateline);
				component2.text = string.Format(NativeCache.Instance.GetTitleTimeText(GetVo.title), num);
			}
		}
		Text component3 = base.transform.Find("txt_desc").GetComponent<Text>();
		if (component3 != null)
		{
			component3.text = NativeCache.Instance.GetTitleDescText(GetVo.title);
		}
		Button component4 = base.transform.Find("btn_equ").GetComponent<Button>();
		if (component4 != null)
		{
			component4.onClick.AddListener(delegate
			{
				AppFacade.Instance.SendNotification("view_user_title_send_update", m_getVo);
			});
		}
	}

	public void SetUnGetData()
	{
		Image component = base.transform.Find("img_title").GetComponent<Image>();
		if (component != null)
		{
			component.sprite = PathUtil.GetTitle(NativeCache.Instance.GetImgName(UnGetVo.id));
		}
		Text component2 = base.transform.Find("txt_time").GetComponent<Text>();
		if (component2 != null)
		{
			component2.gameObject.SetActive(false);
		}
		Text component3 = base.transform.Find("txt_desc").GetComponent<Text>();
		if (component3 != null)
		{
			component3.text = NativeCache.Instance.GetTitleDescText(UnGetVo.id);
		}
		Button component4 = base.transform.Find("btn_equ").GetComponent<Button>();
		if (component4 != null)
		{
			component4.gameObject.SetActive(false);
		}
		Button component5 = base.transform.Find("btn_equ/txt_epu").GetComponent<Button>();
		if (component5 != null)
		{
			component5.gameObject.SetActive(false);
		}
	}
}
