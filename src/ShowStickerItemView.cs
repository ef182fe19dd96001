/*
 * One sticker button. ShowStickerView.CreateItem sets the public fields and then calls InitView,
 * which shows Icon, hides the name label, wires the click to send the sticker-use notification
 * with Type, and starts or hides the cooldown overlay depending on LeftCDTime.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShowStickerItemView : MonoBehaviour {

    public int Type;
    public Sprite Icon;

    public int LeftCDTime;
    public int MaxCDTime;



    Image m_icon;
    Text m_name;



    public void InitView()
    {
        m_icon = GoHelper.Get<Image>(transform, "img_icon");
        m_name = GoHelper.Get<Text>(transform, "txt_name");
        m_icon.sprite = Icon;
        if (m_name != null)
        {
            m_name.gameObject.SetActive(false);
        }

        Button btn_sticker = GoHelper.Get<Button>(transform, "bnt_sticker");
        // Earlier listeners are dropped, so calling InitView again leaves exactly one click
        // handler.
        btn_sticker.onClick.RemoveAllListeners();
        btn_sticker.onClick.AddListener(() =>
        {
            AppFacade.Instance.SendNotification("view_b2_table_sticker_use",Type);
        });

        GameObject cdtime = GoHelper.GetGo(transform,"cool_down");
        if (cdtime != null)
        {
            // A positive LeftCDTime starts a countdown from that value; zero or less hides the
            // overlay.
            if (LeftCDTime > 0)
            {
                Image img_cd = GoHelper.Get<Image>(cdtime.transform, "img_fill");
                Text txt_cd = GoHelper.Get<Text>(cdtime.transform, "txt_fill");
                if (txt_cd != null)
                {
                    var timeutil = txt_cd.gameObject.AddComponent<TimerUtil>();
                    timeutil.SetBegin(LeftCDTime,false);
                    B2TableUtil.StartClock(cdtime, img_cd, timeutil, LeftCDTime,false);
                }
            }
            else
            {
                cdtime.SetActive(false);
            }
        }

    }

    
}
