/*
 * Content of a scroll list whose rows are made from one template. Init(count) keeps count rows,
 * reusing the ones made before and hiding the extra ones, and hands each row to initItemView with
 * its index. The template is goItemPrefab if set, else the content's first child (or its "item"),
 * which stays hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollDynamicContent : MonoBehaviour
{
    public delegate void InitItemView(int nIndex, Transform item);

    public InitItemView initItemView;
    public GameObject goItemPrefab;

    List<Transform> m_items = new List<Transform>();
    GameObject m_template;
    /// <summary>
    /// The template the rows in m_items were made from.
    /// </summary>
    GameObject m_itemsTemplate;

    public void Init(int count)
    {
        // Rows taken away by their view (a ClearChild of the content) are made again, and rows of
        // another template are dropped.
        m_items.RemoveAll(item => item == null || item.parent != transform);
        if (count > 0 && GetTemplate() != m_itemsTemplate)
        {
            foreach (Transform item in m_items)
            {
                GoHelper.Clear(item);
            }
            m_items.Clear();
            m_itemsTemplate = GetTemplate();
        }
        for (int i = 0; i < count; i++)
        {
            Transform item;
            if (i < m_items.Count)
            {
                item = m_items[i];
            }
            else
            {
                GameObject go = Object.Instantiate(m_itemsTemplate) as GameObject;
                item = go.transform;
                item.SetParent(transform, false);
                item.localScale = Vector3.one;
                m_items.Add(item);
            }
            item.gameObject.SetActive(true);
            if (initItemView != null)
            {
                initItemView(i, item);
            }
        }
        for (int i = count; i < m_items.Count; i++)
        {
            m_items[i].gameObject.SetActive(false);
        }
    }

    GameObject GetTemplate()
    {
        if (goItemPrefab != null)
        {
            return goItemPrefab;
        }
        if (m_template == null || m_template.transform.parent != transform)
        {
            Transform child = transform.childCount > 0 ? transform.GetChild(0) : transform.Find("item");
            child.gameObject.SetActive(false);
            m_template = child.gameObject;
        }
        return m_template;
    }
}
