/*
 * Adds selection to a card in the hand. Clicking toggles the card's selected state and moves it up
 * or down by m_offset local units, and clicks are ignored while it is being dealt. InitData builds
 * the view and wires the button, which also notifies the table view of each click.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandCardItemView : CardItemView
{
	private Image m_select;
	private Button m_btn;
	private bool m_isSelect = false;
	private int m_offset = 36;

	/// <summary>
	/// Set to true by InitData; clicks do nothing until the Dealing setter turns it off.
	/// </summary>
	private bool m_dealing = true;

	public bool Dealing
	{
		set
		{
			m_dealing = value;
		}
	}

	public bool Select
	{
		get
		{
			return m_isSelect;
		}
	}

	public void InitData()
	{
		m_dealing = true;
		InitCardView();
		InitView();
		SetValue();
	}

	/// <summary>
	/// Selecting raises the card by 36 and deselecting lowers it by 36, so an even number of clicks
	/// returns it to its starting height.
	/// </summary>
	public void OnClick()
	{
		if (m_dealing)
		{
			return;
		}
		float preY = 0f;
		if (m_isSelect)
		{
			m_isSelect = false;
			preY = -m_offset;
		}
		else
		{
			m_isSelect = true;
			preY = m_offset;
		}
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + preY, transform.localPosition.z);
        SetCardGrey(false);
		MgrHelper.SoundMgr.PlayEffect("110");
	}

    /// <summary>
    /// Always lowers the card by m_offset and clears the selection, so it is meant for a card that
    /// is currently raised.
    /// </summary>
    public void Reset()
    {
        m_isSelect = false;
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - m_offset, transform.localPosition.z);
    }

	public void SetCardGrey(bool grey)
	{
        if (m_select != null)
        {
            m_select.gameObject.SetActive(grey);
        }
    }

	private void InitView()
	{
        m_select = GoHelper.Get<Image>(transform, "img_select");
		m_btn = GoHelper.Get<Button>(transform, "btn_select");
	}

	private void SetValue()
	{
		SetCardGrey(false);
		if (m_btn != null)
		{
			// Each call adds another listener to the button.
			m_btn.onClick.AddListener(() =>
			{
				OnClick();
				AppFacade.Instance.SendNotification("view_b2_table_on_click_card");
			});
		}
	}
}
