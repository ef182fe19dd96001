/*
 * Displays one VIP benefit row. A caller sets the public fields and then calls InitView, which
 * copies them onto the child icon and texts. The mask is shown only when IsActive is false.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VipItemView : MonoBehaviour
{
    Transform m_mask;
    Image m_icon;
    Text m_title;
    Text m_content;
    public enVipBenefit Benefit;
    public Sprite Icon;
    public string Title = string.Empty;
    public string Content = string.Empty;
    public bool IsActive;

    public VipItemView()
    {
        
    }

    public void InitView()
    {
        this.InitTransform();
        m_icon.sprite = Icon;
        m_mask.gameObject.SetActive(!IsActive);
        m_title.text = Title;
        m_content.text = Content;
    }


    void InitTransform()
    {
        // m_icon doubles as the looked-up flag, so the child lookups run only once per component.
        if (m_icon != null)
        {
            return;
        }
        m_icon = GoHelper.Get<Image>(transform, "img_icon");
        m_mask = GoHelper.Get<Transform>(transform, "Checkmark");
        m_title = GoHelper.Get<Text>(transform, "txt_line1");
        m_content = GoHelper.Get<Text>(transform, "txt_line2");
    }
}
