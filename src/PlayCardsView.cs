/*
 * Builds a row of card views for Cards. InitView finds the "play_cards" container and clears it,
 * then, if CardPrefab is set, instantiates one prefab per card in CardRule.SortOrder order.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayCardsView : MonoBehaviour
{
    public CardListVo Cards;
    public string CardPrefab = string.Empty;
    Transform m_cardContent;
    Transform m_cardType;

    public void InitView()
    {
        m_cardContent = GoHelper.Get<Transform>(transform, "play_cards");

        GoHelper.ClearChild(m_cardContent);
        // With no prefab name, the container is left empty and Cards is never read.
        if (CardPrefab == string.Empty)
        {
            Debug.Log("m_cardPrefab empty~!!!");
            return;
        }

        List<CardVo> vos = Cards.GetCards();
        vos.Sort(CardRule.SortOrder);
        foreach (var item in vos)
        {
            GameObject go = PathUtil.GetGameUI(CardPrefab);
            go.transform.SetParent(m_cardContent);
            go.transform.localScale = Vector3.one;
            // World position is reset to zero after reparenting; the container's layout, if it has
            // one, places each card.
            go.transform.position = Vector3.zero;
            CardItemView cardView = go.AddComponent<CardItemView>();
            cardView.CardVo = item;
            cardView.InitCardView();
            go.name = CardViewUtil.GetCardName(item);
        }
    }

}
