/*
 * Shows one card on screen by finding its suit and number images among the child objects and
 * setting their sprites from the card's number and suit. Set CardVo before calling InitCardView;
 * child images that are absent are skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardItemView : MonoBehaviour
{
	private CardVo m_cardVo;
	private Image m_smallColor;
	private Image m_bigColor;
	private Image m_number;

	/// <summary>
	/// Looks up the child images before using them, so it must run before the sprites are set.
	/// </summary>
	public void InitCardView()
	{
		InitTransform();
		SetCardValue();
	}

	public CardVo CardVo
	{
		get
		{
			return m_cardVo;
		}
		set
		{
			m_cardVo = value;
		}
	}

	private void InitTransform()
	{
		m_smallColor = GoHelper.Get<Image>(transform, "img_color");
		m_number = GoHelper.Get<Image>(transform, "img_number");
		m_bigColor = GoHelper.Get<Image>(transform, "img_big_color");
	}

	/// <summary>
	/// Without a card the images keep their current sprites. The number image is also tinted
	/// according to the suit.
	/// </summary>
	private void SetCardValue()
	{
		if (m_cardVo == null)
		{
			return;
		}

		if (m_smallColor != null)
		{
			m_smallColor.sprite = PathUtil.GetPokerCard(CardViewUtil.GetSmallColorImgName(m_cardVo.Color));
		}

		if (m_bigColor != null)
		{
			m_bigColor.sprite = PathUtil.GetPokerCard(CardViewUtil.GetBigColorImgName(m_cardVo));
		}

		if (m_number != null)
		{
			m_number.sprite = PathUtil.GetPokerCard(CardViewUtil.GetImgNameByNum(m_cardVo.Num));
			m_number.color = CardViewUtil.GetColorValueByColor(m_cardVo.Color);
		}

	}
}
