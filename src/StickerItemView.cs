/*
 * One cell in the sticker list. SetData stores the sticker's info and config, looks up the child
 * widgets by name and wires the buttons. It then refreshes the upgrade buttons, the equip button
 * and the displayed values, in that order. The equip button sends the info for equipping, while
 * upgrade, speed-up and unlock open StickerUpgradeView or StickerUnlockView with a pair of the
 * operation type and a StickerItemData. Which buttons show, and what the equip label says, both
 * follow from the state StickerUtil.GetState returns and the sticker level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class StickerItemView : MonoBehaviour
{

    Transform m_levelList;
    GameObject m_levelStar;
    Text m_name;
    Text m_barValue;
    Image m_icon;
    Image m_bar;
    Button m_set;
    Text m_btName;
    Button m_upgrade;
    Button m_speedUpgrade;
    Button m_unLock;
    Image m_fragmentIcon;
    Image m_equipGlow;

    StickerInfoVo m_info;
    StickerCfgVo m_cfg;

    void InitView()
    {
        m_name = GoHelper.Get<Text>(transform, "txt_name");
        m_btName = GoHelper.Get<Text>(transform, "txt_btname");
        m_icon = GoHelper.Get<Image>(transform, "img_icon");
        m_bar = GoHelper.Get<Image>(transform, "bar_fragment_num");
        m_barValue = GoHelper.Get<Text>(transform, "txt_num");
        m_levelList = GoHelper.Get<Transform>(transform, "pan_level");
        m_levelStar = GoHelper.GetGo(transform, "img_level_star");
        m_set = GoHelper.Get<Button>(transform, "btn_operation");
        m_upgrade = GoHelper.Get<Button>(transform, "btn_upgrade");
        m_speedUpgrade = GoHelper.Get<Button>(transform, "btn_speedup");
        m_unLock = GoHelper.Get<Button>(transform, "btn_unlock");
        m_fragmentIcon = GoHelper.Get<Image>(transform, "img_fragment_icon");
        m_equipGlow = GoHelper.Get<Image>(transform, "img_equip_glow");
    }

    /// <summary>
    /// Each lambda reads m_info and m_cfg when clicked, so a click acts on the data set by the
    /// latest SetData call.
    /// </summary>
    void AddListener()
    {
        if(m_set != null)
        {
            m_set.onClick.AddListener( ()=> {
                
                // The click sound and the request happen only for a sticker above level 0 whose
                // state is Upgrade or Owner; any other click does nothing.
                if (CanSet()){
                    MgrHelper.SoundMgr.PlayEffect("103");
                    AppFacade.Instance.SendNotification("view_sticker_send_set", m_info);
                }
            });
        }
        if (m_upgrade != null)
        {
            m_upgrade.onClick.AddListener(() =>
            {
                var info = new StickerItemData(m_info, m_cfg);
                var data = new KeyValuePair<StickerOperationType, StickerItemData>(StickerOperationType.Uprade, info);
                UIView.ShowUI<StickerUpgradeView>(data);
            });
        }
        if (m_speedUpgrade != null)
        {
            m_speedUpgrade.onClick.AddListener(() =>
            {
                var info = new StickerItemData(m_info, m_cfg);
                var data = new KeyValuePair<StickerOperationType, StickerItemData>(StickerOperationType.SpeedUprade, info);
                UIView.ShowUI<StickerUpgradeView>(data);
            });
        }
        if(m_unLock != null)
        {
            m_unLock.onClick.AddListener(() =>
            {
                var info = new StickerItemData(m_info, m_cfg);
                var data = new KeyValuePair<StickerOperationType, StickerItemData>(StickerOperationType.Unlock, info);
                UIView.ShowUI<StickerUnlockView>(data);
            });
        }
        
    }

    /// <summary>
    /// Shows exactly one of unlock, upgrade and speed-up, choosing in this order: an upgrade in
    /// progress, then enough fragments while owned or equipped, then not owned. Any other case
    /// falls back to the upgrade button. If any of the three buttons is missing, none is changed.
    /// </summary>
    void UpdateUpgradeBtnState()
    {
        if (m_upgrade == null || m_speedUpgrade == null || m_unLock == null)
            return;

        if (CanSpeedUpgrade()){ 
            m_unLock.gameObject.SetActive(false);
            m_upgrade.gameObject.SetActive(false);
            m_speedUpgrade.gameObject.SetActive(true);
            // Starts a countdown on the txt_time label, and only on this branch.
            TImeDown();
        }
        else if (CanUpgrade()){
            m_unLock.gameObject.SetActive(false);
            m_upgrade.gameObject.SetActive(true);
            m_speedUpgrade.gameObject.SetActive(false);
        }

        else if(CanUnLock())
        {
            m_unLock.gameObject.SetActive(true);
            m_upgrade.gameObject.SetActive(false);
            m_speedUpgrade.gameObject.SetActive(false);
        }
        else
        {
			Debug.Log ("碎片不足的情況");
            m_unLock.gameObject.SetActive(false);
            m_upgrade.gameObject.SetActive(true);
            m_speedUpgrade.gameObject.SetActive(false);
        }
        
    }

    /// <summary>
    /// Sets the equip label, and whether it can be clicked, from the sticker state. Set shows the
    /// sticker as equipped with the glow, UnOwner shows it as unowned, and Upgrade or Owner allow
    /// equipping only above level 0.
    /// </summary>
    void UpdateSetBtnState()
    {
        if (m_btName == null || m_set == null)
            return;
        StickerState state = StickerUtil.GetState(m_info);
        switch (state)
        {
            case StickerState.Set:
                {
                    m_btName.text = "装备中";
                    m_set.interactable = false;
                    m_equipGlow.gameObject.SetActive(true);
                }
                break;
            case StickerState.UnOwner:
                {
                    m_btName.text = "未擁有";
                    m_set.interactable = false;
                    m_equipGlow.gameObject.SetActive(false);
                }
                break;
            case StickerState.Upgrade:
                {
                    if (m_info.level > 0)
                    {
                        m_btName.text = "裝備";
                        m_set.interactable = true;
                    }
                    else
                    {
                        m_btName.text = "未擁有";
                        m_set.interactable = false;
                    }
                    m_equipGlow.gameObject.SetActive(false);
                }
                break;
            case StickerState.Owner:
                {
                    if (m_info.level > 0)
                    {
                        m_btName.text = "裝備";
                        m_set.interactable = true;
                    }
                    else
                    {
                        // At level 0 an owned sticker cannot be equipped either way; the label
                        // only tells whether there are enough fragments to upgrade.
                        var isEnough = StickerUtil.IsEnoughFragmentUpgrade(m_info, m_cfg);
                        if (isEnough)
                        {
                            m_btName.text = "可以升級";
                            m_set.interactable = false;
                        }else
                            m_btName.text = "需要碎片";
                        m_set.interactable = false;
                    }
                    
                    m_equipGlow.gameObject.SetActive(false);
                }
                break;
        }
    }

    void SetValue()
    {
        if (m_name != null)
        {
            m_name.text = StickerUtil.GetName(m_info.stickerId);
        }
        if (m_levelList != null && m_levelStar != null)
        {
            // Clears the old stars first so repeated calls do not stack them; a level of 3 adds
            // three star items under m_levelList.
            GoHelper.ClearChild(m_levelList);
            for (int i = 0; i < m_info.level; i++)
            {
                GameObject star = PathUtil.GetHallItem("item_level_star");
                star.transform.transform.SetParent(m_levelList);
                star.transform.transform.localScale = Vector3.one;
                star.transform.transform.localPosition = Vector3.zero;
            }
        }
        if (m_icon != null)
        {
            m_icon.sprite = PathUtil.GetStickerIcon(StickerUtil.GetIcon(m_info.stickerId));
        }
        if (m_bar != null)
        {
            m_bar.fillAmount = StickerUtil.GetBarFillAmount(m_info, m_cfg);
        }

        if (m_barValue != null)
        {
            // At the maximum level the bar text is a fixed label instead of the fragment count
            // text from StickerUtil.
            if (m_info.IsMaxLevel())
            {
                m_barValue.text = "最高等級";
            }
            else
                m_barValue.text = StickerUtil.GetBarValue(m_info, m_cfg);
        }

        if (m_fragmentIcon != null)
        {
            m_fragmentIcon.sprite = PathUtil.GetImage(StickerUtil.GetFragmentIcon(m_info.stickerId));
        }
    }

    // 是否可以装备
    bool CanSet()
    {
        var state = StickerUtil.GetState(m_info);
        if(state == StickerState.Upgrade || state == StickerState.Owner)
        {
            if (m_info.level > 0)
                return true;
        }
        return false;
    }

    // 是否可以购买
    bool CanUnLock()
    {
        if (StickerUtil.GetState(m_info) == StickerState.UnOwner)
            return true;
        return false;
    }

    /// <summary>
    /// An upgrade needs enough fragments and the Owner or Set state, so the Upgrade state never
    /// qualifies here.
    /// </summary>
    bool CanUpgrade()
    {
        var isEnough = StickerUtil.IsEnoughFragmentUpgrade(m_info, m_cfg);
        if (isEnough)
        {
            var state = StickerUtil.GetState(m_info);
            if (state == StickerState.Owner || state == StickerState.Set)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Depends only on m_info.isUpgrade, whatever the state or fragment count.
    /// </summary>
    bool CanSpeedUpgrade()
    {
        if (m_info.isUpgrade())
            return true;
        return false;
    }

    void TImeDown()
    {
        // 时候计时
        var tm = GoHelper.Get<Text>(transform, "txt_time");
        if(tm != null && tm != null)
        {
            var add = tm.gameObject.AddComponent<TimerUtil>();
            // The remaining time is the end time minus the current UTC time, in the same units:
            // for example, an end of 1000 and a current time of 940 give 60.
            add.SetBegin( m_info.upgradeEndDateline - TimeUtil.GetUtcTime(),true);
        }
            
    }

    /// <summary>
    /// Returns without changes when either argument is null, keeping any earlier data.
    /// </summary>
    public void SetData(StickerInfoVo info,StickerCfgVo cfg)
    {
        if(info == null || cfg == null)
        {
            Debug.Log("data is null !");
            return;
        }

        m_info = info;
        m_cfg = cfg;
        InitView();
        AddListener();
        // The button updates read m_info and m_cfg, so both must be stored first.
        UpdateUpgradeBtnState();
        UpdateSetBtnState();
        SetValue();
    }

}
