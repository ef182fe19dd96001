/*
 * Fills one store activity entry: the description text comes from the day field, and the banner
 * sprite is loaded from the bg field.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreActivityItemView : MonoBehaviour
{
    Text m_desc;
    Image m_banner;

    public void SetData(StoreActivityInfo info)
    {
        // Children are looked up by name. The text and image are assigned only when the components
        // are found.
        Transform tmp = transform.Find("txt_desc");
        m_desc = tmp.GetComponent<Text>();
        if (m_desc != null)
        {
            m_desc.text = info.day;
        }

        tmp = transform.Find("img_m_banner");
        m_banner = tmp.GetComponent<Image>();
        if (m_banner != null)
        {
            m_banner.sprite = PathUtil.GetStoreBam(info.bg);
        }
    }
}
