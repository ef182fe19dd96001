/*
 * Fills one player's row of the round-result panel from an AllMovePlayer record. SetData first
 * looks up the child widgets by name, then writes the profile fields and the settlement: coin
 * change, a win marker, remaining-card count, the multiplier and, for a player who did not win,
 * that player's leftover cards as sorted card items. Every widget is optional, and a missing child
 * is skipped.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RoundResultItemView : MonoBehaviour
{

	Image m_title;
	Text m_name;
	Text m_coin;
	Text m_minuscoin;
	Transform m_winNode;
	Text m_cardCount;
	Text m_residueCards;

	Transform m_cardsList;

	/// <summary>
	/// Widgets are looked up again on every call, so the same row can be filled again for a later
	/// round.
	/// </summary>
	public void SetData(AllMovePlayer player)
	{

		InitView();
		InitData(player);
	}

	void InitData(AllMovePlayer player)
	{
		if (player == null)
		{
			Debug.Log("InitData the data is null !");
			return;
		}
		SetUserInfo(player);

		SetReslut(player);
	}

	void SetReslut(AllMovePlayer player)
	{

		if (m_minuscoin != null)
		{
			B2TableUtil.SetResultCoin(m_minuscoin, player.result.coin);          
		}

		if (m_winNode != null)
		{
			// Old markers are removed first so repeated calls don't stack win icons.
			GoHelper.ClearChild(m_winNode);
			bool isWin = B2TableUtil.IsWin(player);
			if (isWin)
			{
				B2TableUtil.ShowRoundWin(m_winNode);
			}
        }

        if (m_cardCount != null)
        {
            int count = player.cards.Count;
            // Zero leftover cards hides the label entirely rather than showing a count of zero.
            if (count > 0)
            {
                m_cardCount.gameObject.SetActive(true);
                m_cardCount.text = string.Format("剩餘 {0} 張", count);
            }
            else
            {
                m_cardCount.gameObject.SetActive(false);
            }
        }

        if (m_residueCards != null)
		{
			string text = string.Format(" x {0} 倍",player.result.totalMultiplier);
			m_residueCards.text = text;
		}

		if (m_cardsList != null)
		{
            GoHelper.ClearChild(m_cardsList);
            // Only losing players get their remaining cards laid out; the list is cleared either
            // way, so a winner's row stays empty.
            bool isWin = B2TableUtil.IsWin(player);
            if (!isWin)
            {
                // Message cards are converted to CardVo and sorted with CardRule.SortOrder before
                // each one is instantiated under the list.
                List<CardVo> list = B2TableProxy.Msg2Card(player.cards);
                list.Sort(CardRule.SortOrder);
                foreach (CardVo card in list)
                {
                    GameObject cardGo = PathUtil.GetGameUI("item_round_result_card");
                    cardGo.transform.SetParent(m_cardsList);
                    cardGo.transform.localScale = Vector3.one;
                    cardGo.name = CardViewUtil.GetCardName(card);
                    CardItemView cardItemView = cardGo.AddComponent<CardItemView>();
                    cardItemView.CardVo = card;
                    cardItemView.InitCardView();
                }
            }
			
		}

	}

	void SetUserInfo(AllMovePlayer player)
	{

		if (m_title != null)
		{
			// A title id of 0 means no title and hides the image; any other id is mapped through
			// NativeCache to a sprite name.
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

		if (m_name != null)
		{
			m_name.text = player.profile.name;
		}

		if (m_coin != null)
		{

           m_coin.text = StringUtil.CoinFormatString(player.profile.coin);

		}
	}
	void InitView()
	{
		m_name = GoHelper.Get<Text>(transform, "txt_play_name");
		m_title = GoHelper.Get<Image>(transform, "img_title");
		m_coin = GoHelper.Get<Text>(transform, "txt_coin");
		m_minuscoin = GoHelper.Get<Text>(transform, "txt_settlement_num");
		m_winNode = GoHelper.Get<Transform>(transform, "node_win");
		m_residueCards = GoHelper.Get<Text>(transform, "txt_surplus");
		m_cardCount = GoHelper.Get<Text>(transform, "txt_not_out");
		m_cardsList = GoHelper.Get<Transform>(transform, "cars_settlement");
	}
}
