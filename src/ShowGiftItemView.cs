/*
 * Sets up one gift button in the gift panel: icon and name from the gift id, a click that sends
 * the use-gift notification with the target player and gift, and a cooldown overlay. With
 * leftCDTime above 0 the overlay runs a countdown from that value through B2TableUtil.StartClock;
 * otherwise it is hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class ShowGiftItemView : MonoBehaviour {

    Image m_icon;
    Text m_name;
	public void SetData(TablePlayerInfo playerInfo, GiftCfgVo vo, int leftCDTime, int maxCDTime)
    {
        InitView(playerInfo, vo, leftCDTime,maxCDTime);
    }

    void InitView(TablePlayerInfo playerInfo, GiftCfgVo vo, int leftCDTime,  int maxCDTime)
    {

        m_icon = GoHelper.Get<Image>(transform, "img_icon");
        if (m_icon != null)
        {
            m_icon.sprite = PathUtil.GetImage(B2TableUtil.GetGiftIcon(vo.id));
        }

        m_name = GoHelper.Get<Text>(transform, "txt_name");
        if (m_name != null)
        {
            m_name.text = B2TableUtil.GetGiftName(vo.id);
        }

        Button btn_useGift = GoHelper.Get<Button>(transform, "btn_gift");
        // The lambda captures playerInfo and vo, so each button reports the gift and player it was
        // built for; ShowGiftMediator casts the body back to this KeyValuePair type.
        btn_useGift.onClick.AddListener(()=> {
            Debug.LogFormat("gift id {0}, from {1}", vo.id, playerInfo.player);          
            AppFacade.Instance.SendNotification("view_b2_table_gift_use", new KeyValuePair<TablePlayerInfo, GiftCfgVo>(playerInfo, vo));
        });

        GameObject cdtime = GoHelper.GetGo(transform, "cool_down");
        if (cdtime != null)
        {
            if (leftCDTime > 0)
            {
                Image img_cd = GoHelper.Get<Image>(cdtime.transform, "img_fill");
                Text txt_cd = GoHelper.Get<Text>(cdtime.transform, "txt_fill");
                if (txt_cd != null)
                {
                    var timeutil = txt_cd.gameObject.AddComponent<TimerUtil>();
                    timeutil.SetBegin(leftCDTime, false);
                    B2TableUtil.StartClock(cdtime, img_cd, timeutil, leftCDTime, false);
                }
            }
            else
            {
                cdtime.SetActive(false);
            }
        }

    }

}
