/*
 * Runs a horizontally scrolling ad carousel with one indicator toggle per ad. InitView creates a
 * button and a toggle for each activity and records each page's normalized scroll target. Update
 * eases the ScrollRect toward the current page; once it settles and AutoPlayInterval seconds pass,
 * it advances to the next page, wrapping to the first. Dragging pauses this: OnBeginDrag records
 * the start position, and OnEndDrag picks the nearest page in the drag direction and restarts the
 * timer. pages, togList and m_curIndex are shared by all of these and must stay in step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HallAdView : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{

    /// <summary>
    /// Normalized scroll position when a drag starts; OnEndDrag compares the release position with
    /// it to find the drag direction.
    /// </summary>
    private float m_lastX;
    private bool m_bDrag = false;
    private float m_delay = 0.1f;
    /// <summary>
    /// Time of the last page change or drag end; auto-advance waits AutoPlayInterval seconds from
    /// this time.
    /// </summary>
    private float m_lastChangeTime;
    private int m_curIndex;
    public float AutoPlayInterval = 5f;
    /// <summary>
    /// Lerp speed factor: each frame the view closes Time.deltaTime * smooting of the remaining
    /// gap, about 6.7% at 60 fps with the default of 4.
    /// </summary>
    public float smooting = 4f;
    /// <summary>
    /// Normalized horizontal target of each page, parallel to togList and indexed by m_curIndex.
    /// </summary>
    List<float> pages = new List<float>();
    List<Toggle> togList = new List<Toggle>();

    void Start()
    {
        m_lastChangeTime = Time.time;
    }
    
    void Update()
    {        
        if (m_bDrag)
        {           
            return;
        }
        // There is nothing to scroll until InitView has added pages.
        if (pages.Count <= 0)
        {            
            return;
        }
        ScrollRect si = transform.GetComponent<ScrollRect>();
        float nowX = si.horizontalNormalizedPosition;
        float p = pages[m_curIndex];
        // While the view is still travelling it eases toward the target page; once it is within
        // 0.001 it snaps exactly and the auto-play timer is checked.
        if (Mathf.Abs(p - nowX) > 0.001f)
        {            
            si.horizontalNormalizedPosition = Mathf.Lerp(si.horizontalNormalizedPosition, p, Time.deltaTime * smooting);
        }
        else
        {
            if( si.horizontalNormalizedPosition != p)
            si.horizontalNormalizedPosition = p;
            if (Time.time > m_lastChangeTime + AutoPlayInterval)
            {
                togList[m_curIndex].isOn = false;
                m_lastChangeTime = Time.time;
                if (m_curIndex + 1 < pages.Count)
                {
                    m_curIndex += 1;
                }
                else
                {
                    // Wrapping from the last page jumps straight to 0 instead of scrolling back
                    // across all the pages.
                    m_curIndex = 0;
                    si.horizontalNormalizedPosition = 0f;
                }                
                togList[m_curIndex].isOn = true;
            }
        }
    }    

    public void InitView(List<DailyActivityVo> list)
    {
        int num = list.Count;
        Transform read = GoHelper.Get<Transform>(transform, "go_ads_zero");
        Transform bg = GoHelper.Get<Transform>(transform, "go_ads_toggle");
        Toggle cloneTog = null;
        Button cloneBtn = null;
        for (int i = 0; i < num; i++)
        {
            DailyActivityVo vo = list[i];
            Button btn = null;
            if (cloneBtn != null)
            {
                btn = GameObject.Instantiate<Button>(cloneBtn);
            }
            else
            {
                // The first item is loaded from resources and then serves as the template that
                // later items are copied from.
                GameObject go = GameObject.Instantiate(Resources.Load(PathUtil.GetHallUIPath("UIHalladb"))) as GameObject;
                cloneBtn = go.GetComponent<Button>();
                btn = cloneBtn;
            }
            btn.onClick.AddListener(delegate() { UIView.ShowUI<DailyActivityView>(); });
            Image img = btn.GetComponent<Image>();
            // typeId must be numeric text, because int.Parse throws otherwise.
            enActivity types = (enActivity)(int.Parse(vo.typeId));
            string imgName = Singleton<NativeCache>.Instance.GetActivityIcon(types);
            img.sprite = PathUtil.GetActivityBar(imgName);
            btn.gameObject.SetActive(true);
            btn.transform.SetParent(read);
            btn.transform.localScale = Vector3.one;
            btn.transform.localPosition = Vector3.zero;
            Toggle tog = null;
            if (cloneTog != null)
            {
                tog = GameObject.Instantiate<Toggle>(cloneTog);
            }
            else
            {
                GameObject go = PathUtil.GetHallItem("item_tog_ads");
                cloneTog = go.GetComponent<Toggle>();
                tog = cloneTog;
            }
            tog.gameObject.SetActive(true);
            tog.transform.SetParent(bg);
            tog.transform.localScale = Vector3.one;
            tog.transform.localPosition = Vector3.zero;
            togList.Add(tog);
            // Pages are spread evenly over 0..1, e.g. three ads give 0, 0.5 and 1; a single ad
            // gets 0, which avoids dividing by zero.
            if (num > 1)
                pages.Add((float)i / (float)(num - 1));
            else
                pages.Add(0f);
            tog.isOn = false;
        }
        // After the reversal, togList[k] is the toggle created for ad num-1-k, while pages[k]
        // still belongs to ad k; the first entry starts switched on.
        togList.Reverse();
        if (togList.Count > 0)
            togList[0].isOn = true;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_bDrag = true;
        ScrollRect si = transform.GetComponent<ScrollRect>();
        m_lastX = si.horizontalNormalizedPosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Restarts the auto-play wait so the page does not advance right after the user lets go.
        m_lastChangeTime = Time.time;
        ScrollRect si = transform.GetComponent<ScrollRect>();
        float nowX = si.horizontalNormalizedPosition;
        float temp = 9999f;        
        int flag = -1;
        // Picks the nearest page lying beyond the release point in the drag direction; e.g. with
        // pages 0, 0.5 and 1, a drag from 0.5 to 0.6 selects index 2. A zero move, or no page
        // ahead, leaves flag at -1.
        for (int i = 0; i < pages.Count; i++)
        {
            float page = pages[i];
            float move = nowX - m_lastX;
            float dis = page - nowX;
            if ((move > 0 && dis > 0 && temp > Mathf.Abs(dis)) || (move < 0 && dis < 0 && temp > Mathf.Abs(dis)))
            {
                flag = i;
                temp = Mathf.Abs(dis);
            } 
        }
        if (flag == -1)
        {
            // The fallback uses the last pointer delta: moving left chooses the last page,
            // otherwise the first; with no pages, flag stays -1.
            flag = eventData.delta.x < 0 ? pages.Count - 1 : 0;            
        }
        m_bDrag = false;
        // Only the indicator and the index change here; Update then scrolls to the new page.
        if (flag != m_curIndex && flag >= 0)
        {
            togList[m_curIndex].isOn = false;
            m_curIndex = flag;
            togList[m_curIndex].isOn = true;
        }
    }
}
