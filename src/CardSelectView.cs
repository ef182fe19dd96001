/*
 * Lets the player select hand cards by dragging a rectangle with the left mouse button. Update
 * does nothing unless IsActive is set and the card list is non-null; it records the press
 * position, and on release it un-greys all cards, calls OnClick on each card gathered and sends
 * one table notification. Between press and release, OnPostRender, which Unity calls after a
 * camera renders, passes the press point and the current mouse position to CheckSelection.
 * CheckSelection greys the cards touching the rectangle and keeps them in m_selectCards.
 * InitHandCardsView supplies the cards and clears any pending selection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CardSelectView : MonoBehaviour
{
    // true 为鼠标滑动选牌状态
    bool m_IsActive = false;
    /// <summary>
    /// Set on left-button press and cleared on release; while it is set, OnPostRender re-evaluates
    /// the selection every rendered frame.
    /// </summary>
    bool m_drawRectangle = false;       // 绘制框选中状态 for mouse down/up
    public Color m_rectColor = Color.green;
    /// <summary>
    /// Screen-space mouse position at press time, one corner of the selection rectangle; the
    /// current mouse position is the other corner.
    /// </summary>
    private Vector3 m_start = Vector3.zero;
    private float m_farPlane = 100f;

    public bool IsActive
    { set { m_IsActive = value; } }

    string m_cardPath = "PokerRoot/TableRoot/Table/grid_self_cards/grid_con_self_cards/{0}";
    /// <summary>
    /// Cards currently inside the rectangle; each entry is greyed while it is listed, and the list
    /// is emptied after release.
    /// </summary>
    private List<HandCardItemView> m_selectCards = new List<HandCardItemView>();

    /// <summary>
    /// 手牌Views
    /// </summary>
    List<HandCardItemView> m_handCards = new List<HandCardItemView>();

    /// <summary>
    /// Stores the caller's list itself, so later changes to that list are seen here, and drops any
    /// pending selection.
    /// </summary>
    public void InitHandCardsView(List<HandCardItemView> list)
    {
        m_handCards = list;
        m_selectCards.Clear();
    }

    void Start()
    {
        m_farPlane = GameObject.Find("TableRoot/TableCamera").GetComponent<Camera>().farClipPlane; 
    }

    void Update()
    {
        if (!m_IsActive)
            return;
        if (m_handCards == null)
        {            
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {           
            m_drawRectangle = true;
            m_start = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))
        {            
            m_drawRectangle = false;
            // All cards are un-greyed before the clicks fire, so the drag highlight does not stay
            // on after release.
            foreach (var card in m_handCards)
            {
                card.SetCardGrey(false);
            }            
            // Each dragged-over card gets one OnClick, as if it had been tapped on its own; the
            // notification below is sent once per drag, and only when at least one card was hit.
            for (int i = 0; i < m_selectCards.Count; i++ )
            {
                HandCardItemView handCardView = m_selectCards[i];
                if (handCardView != null)
                {
                    handCardView.OnClick();
                }
            }
            if (m_selectCards.Count > 0)
            {
                AppFacade.Instance.SendNotification("view_b2_table_on_click_card");                
            }           
            m_selectCards.Clear();            
        }
    }
   
    void OnPostRender()
    {
        if (m_drawRectangle)
        {
            if (m_handCards == null)
            {           
                return;
            }

            Vector3 start = new Vector3(m_start.x, m_start.y, 0);
            Vector3 end = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);            

            CheckSelection(start, end);
        }
    }

    void CheckSelection(Vector3 start, Vector3 end)
    {
        //重这里开始矩形的方位
        Vector3 rect_min = Vector3.zero;
        Vector3 rect_max = Vector3.zero;
        // Normalise the two corners so rect_min holds the smaller x and y; e.g. a drag from
        // (400,200) to (300,250) gives min (300,200) and max (400,250).
        if (start.x > end.x)
        {
            rect_min.x = end.x;
            rect_max.x = start.x;
        }
        else
        {
            rect_min.x = start.x;
            rect_max.x = end.x;
        }
        if (start.y > end.y)
        {
            rect_min.y = end.y;
            rect_max.y = start.y;
        }
        else
        {
            rect_min.y = start.y;
            rect_max.y = end.y;
        }

        // Drags narrower than 30 pixels return early and leave the current selection as it is, so
        // a click or a tiny movement changes nothing.
        if (Mathf.Abs(start.x - end.x) < 30)
            return;

        Vector3 pivot_pos = Vector3.zero;
        Vector2 card_size = Vector2.zero;

        // 计算出所有选中Card集合
        for (int i = m_handCards.Count - 1; i >= 0; i--)
        {
            Vector2 card_min = Vector2.zero;       // 该card的最小区域
            Vector2 card_max = Vector2.zero;       // 该card的最大区域

            HandCardItemView item = m_handCards[i];

            Vector3 screenPos = Camera.main.WorldToScreenPoint(item.transform.position);

            // Cards are walked from last to first; the last card uses its full RectTransform size,
            // and that size becomes card_size for every earlier card.
            if (i == m_handCards.Count - 1)
            {               
                RectTransform rectT = item.GetComponent<RectTransform>();
                card_size = rectT.sizeDelta;
                card_min = new Vector2(screenPos.x - card_size.x / 2.0f, screenPos.y - card_size.y / 2.0f);
                card_max = new Vector2(screenPos.x + card_size.x / 2.0f, screenPos.y + card_size.y / 2.0f);
            }
            else
            {                
                // Earlier cards count only the strip not covered by the card handled just before,
                // because their right edge is that card's left edge. E.g. with size 100x140, a
                // last card centred at x=500 spans 450..550, and a card at x=470 then spans
                // 420..450.
                card_min = new Vector2(screenPos.x - card_size.x / 2.0f, screenPos.y - card_size.y / 2.0f);
                card_max = new Vector2(pivot_pos.x - card_size.x / 2.0f, screenPos.y + card_size.y / 2.0f);                
            }
            // Carries this card's screen centre forward, so it sets the right edge of the next,
            // earlier card.
            pivot_pos = screenPos;

            // 如果牌和框的位置没有交叉
            if (rect_max.x < card_min.x || rect_min.x > card_max.x || rect_max.y < card_min.y || rect_min.y > card_max.y)
            {
                // 如果在已选中列表里
                if (m_selectCards.Contains(item))
                {
                    // A card that leaves the rectangle during the drag is dropped and un-greyed.
                    m_selectCards.Remove(item);
                    item.SetCardGrey(false);
                }
            }
            else
            {
                // 没有在已选中列表里
                if (!m_selectCards.Contains(item))
                {
                    // Added only once, so later frames with the card still inside do not duplicate
                    // it.
                    m_selectCards.Add(item);
                    item.SetCardGrey(true);
                }
            }
        }      
    }   
}
