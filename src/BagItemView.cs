/*
 * Base component for one row in the bag list, built from a BagItemData. Start fills the name,
 * description, operator label, icon and quality background from Data, then wires the use button to
 * OnClickUseBtn. Subclasses supply the operator text, the CanUse rule and the click behaviour.
 * OnUseItem sends the type id and a count as "ui_bag_view_on_use_item", which BagMediator turns
 * into an ItemProxy request.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using PureMVC.Patterns;
using PureMVC.Interfaces;


public abstract class BagItemView : MonoBehaviour {

    protected Text m_name;
    protected Text m_desc;
    protected Text m_operator;
    /// <summary>
    /// Replaced in InitView by the operator label's own colour, so usable items keep the prefab's
    /// colour.
    /// </summary>
    protected Color m_operatorDefaultColor = Color.white;

    protected BagItemView()
    {
    }

    public BagItemData Data
    {
        set;
        get;
    }

    public void setName(string name, Color color)
    {
        // Each setter does nothing when its label was not found in InitView.
        if (!m_name) return;

        m_name.text = name;
        m_name.color = color;
    }

    public void setDesc(string name)
    {
        if (!m_desc) return;
        m_desc.text = name;
    }

    public void setOperator(string name, Color color)
    {
        if (!m_operator) return;
        m_operator.text = name;
        m_operator.color = color;
    }

    public void SetBg(enQuality quality)
    {
        Image bg = GoHelper.Get<Image>(transform, "img_pz");
        if(bg!=null)
        {
            bg.sprite = ItemUtil.GetColorBg(quality);
        }
    }

    protected void InitView()
    {
        m_name = GoHelper.Get<Text>(transform, "txt_gmk");
        if (!m_name)
        {
            Debug.Log("BagItemView Error, name_text lost : txt_gmk");
        }

        m_operator = GoHelper.Get<Text>(transform, "txt_operator");
        if (!m_operator)
        {
            Debug.Log("BagItemView Error, operator_text lost : txt_operator");
        }
        else
        {
            m_operatorDefaultColor = m_operator.color;
        }

        m_desc = GoHelper.Get<Text>(transform, "txt_desc");
        if (!m_desc)
        {
            Debug.Log("BagItemView Error, desc_text lost : txt_desc");
        }


        // Unlike the labels, img_info_bg, btn_use and img_dj_gmk are used without a null check.
        GoHelper.Get<Transform>(transform, "img_info_bg").gameObject.SetActive(false);

        Button useBtn = GoHelper.Get<Button>(transform, "btn_use");
        useBtn.onClick.AddListener(OnClickUseBtn);

        //--name
        string name = string.Empty;
        // A stack of 3 shows "name×3"; a count of 1 shows just the name.
        if (Data.GetCount() > 1)
        {
            name = string.Format("{0}×{1}", ItemUtil.GetName(Data.typeId), Data.GetCount());
        }
        else
        {
            name = string.Format("{0}", ItemUtil.GetName(Data.typeId));
        }

        // The name colour follows rarity. The operator label set just below turns red when CanUse
        // is false.
        setName(name, ItemConst.getColor(Data.rarity));


        //--operator
        setOperator(GetOperatorText(), CanUse() ? m_operatorDefaultColor : Color.red);

        //-- desc
        setDesc(ItemUtil.GetDesc(Data.typeId));



        //--icon
        Image icon = GoHelper.Get<Image>(transform, "img_dj_gmk");
        icon.sprite = ItemUtil.GetItemSprite(Data.typeId);

        SetBg(Data.rarity);
    }


    //-- 装备, 帽子, 骑宠等等，操作显示使用
    public virtual string GetOperatorText()
    {
        return StringUtil.GetI18nText("text_item_oper_use");
    }

    virtual protected void Start () {
        // Data must be assigned before Unity calls Start; a row without Data stays unfilled and
        // its button stays unwired.
        if (Data == null) return;

        InitView();
    }

    public bool IsCanUse_Box()
    {
        return false;
    }
	
	// Update is called once per frame
	virtual public  void Update () {
	
	}

    public virtual bool CanUse()
    {
        return true;
    }

    public void OnUseItem(int num)
    {
        KeyValuePair<string, int> useItem = new KeyValuePair<string, int>(Data.typeId, num);
        AppFacade.Instance.SendNotification("ui_bag_view_on_use_item", useItem);
    }


    /// <summary>
    /// Each subclass decides what a click does, usually checking CanUse first.
    /// </summary>
    public abstract void OnClickUseBtn();
}
