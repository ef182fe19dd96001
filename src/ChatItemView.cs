/*
 * Fills and sizes one chat row. Init writes the sender label and the trimmed message, then picks a
 * one-line or two-line size for the text, its background and the row's layout height from the
 * text's preferred width.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChatItemView : MonoBehaviour
{
    private float offset = 25;
    private float oneLineWidth = 760;
    private float oneLineHight = 35;
    private float allWidth;
    private float hight;
    private float width;

    private Text m_name;
    private Text m_content;
    private Image m_bg;
    private LayoutElement m_element;
    public ChatItemView()
    {

    }

    /// <summary>
    /// For example, a preferred width of 500 gives allWidth 525, so the text is 505×35, the
    /// background 525×35 and the row 70 high. A preferred width of 900 gives 925, which is over
    /// 760, so the text is 740×70, the background 760×70 and the row 110 high. Text needing more
    /// than two lines still gets a two-line height. The background and row reuse allWidth from the
    /// text step, so on a fresh item without a text child they size to one line.
    /// </summary>
    public void Init(ChatNoticeRes vo, bool isMe)
    {
        m_name = GoHelper.Get<Text>(transform, "txt_name");
        if (m_name != null)
        {
            if (isMe)
            {
                // The player's own messages show a fixed label instead of the profile name.
                m_name.text = "我";
            }
            else
            {
                m_name.text = vo.userProfile.name;
            }
        }

        m_content = GoHelper.Get<Text>(transform, "txt_chat_content");
        if (m_content != null)
        {
            m_content.text = vo.message.Trim(); ;
            // 预算长度
            allWidth = offset + m_content.preferredWidth;
            
            width = allWidth > oneLineWidth ? oneLineWidth : allWidth;
            hight = allWidth > oneLineWidth ? oneLineHight * 2 : oneLineHight;
            // 一行
            m_content.rectTransform.sizeDelta = new Vector2(width - 20, hight);
        }
        m_bg = GoHelper.Get<Image>(transform, "img_bg_chat");
        if (m_bg != null)
        {
            hight = allWidth > oneLineWidth ? oneLineHight * 2 : oneLineHight;
            width = allWidth > oneLineWidth ? oneLineWidth : allWidth;
            m_bg.rectTransform.sizeDelta = new Vector2(width, hight);
        }

        m_element = transform.GetComponent<LayoutElement>();
        if (m_element != null)
        {
            m_element.preferredHeight = allWidth > oneLineWidth ? 110 : 70;
        }
    }
}
