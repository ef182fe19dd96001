/*
 * Fills one store card from data set on it before SetData runs: Index picks the mode, and Obj
 * holds a ProductCfgVo for the product tab or a StoreCfgVo otherwise. SetData looks up the child
 * widgets, then SetValue_Store writes the title, subtitle, price, icon and description for that
 * mode. Badges are set only in product mode: they come from the stamps of purchase info fetched by
 * product id, and from the States list when no purchase info is found. CurrencyEnough decides
 * whether gem prices show yellow or red, and UpdatePriceColor reapplies that colour later.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class StoreItemView : MonoBehaviour
{
    private StoreCfgVo m_store;
    private ProductCfgVo m_product;
    private StoreTabIndex m_index;
    /// <summary>
    /// Untyped payload that SetData casts according to m_index; the cast throws if Obj holds the
    /// other type.
    /// </summary>
    private object m_obj;

    private Transform m_info;
    private Text m_title;
    private Text m_subTitle;
    private Text m_price;
    private Image m_icon;
    private Text m_desc;
    /// <summary>
    /// Activity types used for badges in product mode, and only when no purchase info exists for
    /// the product.
    /// </summary>
    private List<StoreActivityType> m_states = new List<StoreActivityType>();

    /// <summary>
    /// Defaults to true, so prices render yellow until a caller marks the item as unaffordable.
    /// </summary>
    private bool m_currencyEnough = true;
    /// <summary>
    /// Fixed at four, matching the bg_item_state_1 to 4 pairs that InitView looks up by name.
    /// </summary>
    private Text[] m_stateDescs = new Text[4];
    private Image[] m_stateBgs = new Image[4];

    /// <summary>
    /// Index and Obj must be set first. Widgets are looked up again on every call, which also hides
    /// all four badge backgrounds before they are refilled.
    /// </summary>
    public void SetData()
    {
        InitView();
        if (m_index == StoreTabIndex.Product)
        {
            // Each branch stores the cast object in the field that SetValue_Store reads for that
            // mode.
            m_product = (ProductCfgVo)m_obj;
            SetValue_Store();
        }
        else
        {
            m_store = (StoreCfgVo)m_obj;
            SetValue_Store();
        }
    }

    private void InitView()
    {
        m_title = GoHelper.Get<Text>(transform, "txt_title");
        m_subTitle = GoHelper.Get<Text>(transform, "txt_reward_gem");
        m_price = GoHelper.Get<Text>(transform, "txt_buy_price");
        m_icon = GoHelper.Get<Image>(transform, "img_icon");

        // Names are one-based: i = 0 finds bg_item_state_1 and txt_item_state_1. Badges start
        // hidden so ones left from an earlier SetData don't remain.
        for (int i = 0; i < 4; i++)
        {
            m_stateBgs[i] = GoHelper.Get<Image>(transform, string.Format("bg_item_state_{0}", i + 1));
            m_stateDescs[i] = GoHelper.Get<Text>(transform, string.Format("txt_item_state_{0}", i + 1));
            m_stateBgs[i].gameObject.SetActive(false);
        }

        m_desc = GoHelper.Get<Text>(transform, "txt_desc");
        m_info = GoHelper.Get<Transform>(transform, "img_info_bg");
    }

    /// <summary>
    /// Sets the frame sprite from item quality; a card without img_item_gb keeps its own frame.
    /// </summary>
    public void SetBg(enQuality quality)
    {
        Image bg = GoHelper.Get<Image>(transform, "img_item_gb");

        if (bg != null)
        {
            bg.sprite = ItemUtil.GetColorBg(quality);
        }
    }

    private void SetValue_Store()
    {
        if (m_info != null) m_info.gameObject.SetActive(false);
        if (m_title != null)
        {
            if (m_index == StoreTabIndex.Product)
            {
                // In product mode the title is the gem label followed by the gem count that
                // StoreUtil derives from the product config.
                int gemCount = StoreUtil.GetGem(Product);
                string str = "寶石 " + gemCount;
                m_title.text = str;
            }
            else
            {
                //货币奖励
                RewardCfgVo product = m_store.store_product[0];
                ItemGeneralVo itemVo = ItemUtil.GetItemGeneralVo(product);

                // Example: quantity 5 gives the item name followed by +5; quantity 1 shows just
                // the name.
                if (product.quantity > 1)
                {
                    m_title.text = itemVo.Name + "+" + product.quantity;
                }
                else
                {
                    m_title.text = itemVo.Name;
                }
                // Title colour and card frame both follow the item's rarity.
                m_title.color = ItemConst.getColor(itemVo.Rarity);

                SetBg(itemVo.Rarity);
            }
        }

        if (m_subTitle != null)
        {
            if (m_index == StoreTabIndex.Product)
            {
                // Shows the product's own gem field as the bonus figure, separate from the count
                // that StoreUtil.GetGem gives the title.
                m_subTitle.text = "獎勵+" + m_product.gem;
            }
            else
            {
                RewardCfgVo product = m_store.store_product[0];
                // Coins get a fixed label; other items use the configured name looked up by
                // type_id.
                if (ItemUtil.IsCoin(product.type, product.type_id))
                {
                    m_subTitle.text = "金幣";
                }
                else
                {
                    m_subTitle.text = ItemUtil.GetName(product.type_id.ToString());
                }
            }
        }
        if (m_price != null)
        {
            if (m_index == StoreTabIndex.Product)
            {
                Button btn_buy = GoHelper.Get<Button>(transform, "btn_buy");
                // The literal price "error" marks a product whose price isn't loaded; the buy
                // button is disabled and a loading message is shown instead.
                if (m_product.price == "error")
                {
                    btn_buy.interactable = false;
                    m_price.text = "努力加載中";
                }
                else
                {
                    btn_buy.interactable = true;
                    m_price.text = m_product.price.ToString();
                }
                m_price.color = ColorUtil.GetColor(enColor.enLightYellow);
            }
            else
            {
                // Store items are priced in gems via StoreUtil.GetGem; red means CurrencyEnough is
                // false.
                m_price.text = StoreUtil.GetGem(m_store).ToString();
                m_price.color = CurrencyEnough ? ColorUtil.GetColor(enColor.enLightYellow) : ColorUtil.GetColor(enColor.enRed);
            }
        }
        if (m_icon != null)
        {
            if (m_index == StoreTabIndex.Product)
            {
                // Product icons are looked up by id offset by 10000; for example, product id 3
                // uses sprite key 10003.
                m_icon.sprite = ItemUtil.GetItemSprite((10000 + m_product.id).ToString());
            }
            else
            {
                RewardCfgVo product = m_store.store_product[0];
                ItemGeneralVo itemVo = ItemUtil.GetItemGeneralVo(product);

                // If no item config is found, the icon keeps its previous sprite.
                if (itemVo != null)
                    m_icon.sprite = itemVo.GetIconSprite();
            }
        }
        if (m_desc != null)
        {
            if (m_index == StoreTabIndex.Product)
            {
                m_desc.text = "寶石";
            }
            else
            {
                RewardCfgVo product = m_store.store_product[0];
                if (ItemUtil.IsCoin(product.type, product.type_id))
                {
                    // Coins show the exchange label followed by the quantity; for example,
                    // quantity 1000 appends 1000.
                    m_desc.text = "兌換金幣" + product.quantity;
                }
                else
                {
                    m_desc.text = ItemUtil.GetDesc(product.type_id.ToString());
                }
            }
        }

        if (m_index == StoreTabIndex.Product)
        {
            // Purchase info is looked up by product id. Stamps map onto badge slots in order, so
            // the first stamp fills slot 1.
            PurchaseGetProducts ppProduct = StoreUtil.GetPurchaseProductsInfo(Product.id);
            if (ppProduct != null)
            {
                for (int i = 0; i < ppProduct.stamp.Count; i++)
                {
                    var bgIcon = m_stateBgs[i];
                    var desc = m_stateDescs[i];
                    string value = ppProduct.stamp[i];
                    if (bgIcon != null && desc != null)
                    {
                        // Known stamp strings turn a badge on with a fixed label; any other value
                        // hides both the badge and its text.
                        if(value == "first_double")
                        {
                            bgIcon.gameObject.SetActive(true);
                            desc.text = "首儲雙倍";
                        }else if (value == "month_card")
                        {
                            bgIcon.gameObject.SetActive(true);
                            desc.text = "贈送月卡";
                        }else if (value == "vip")
                        {
                            bgIcon.gameObject.SetActive(true);
                            desc.text = "VIP加碼";
                        }
                        else if (value == "activity")
                        {
                            bgIcon.gameObject.SetActive(true);
                            desc.text = "活动加碼";
                        }
                        else
                        {
                            bgIcon.gameObject.SetActive(false);
                            desc.gameObject.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                // With no purchase info, the States list drives the badges: Activity and Vip get
                // labels, and other types hide the slot.
                for (int i = 0; i < m_states.Count; i++)
                {
                    var bgIcon = m_stateBgs[i];
                    var desc = m_stateDescs[i];
                    StoreActivityType value = m_states[i];
                    if(bgIcon != null && desc != null)
                    {
                        if (value == StoreActivityType.Activity)
                        {
                            bgIcon.gameObject.SetActive(true);
                            desc.text = "活动优惠";
                        }
                        else if (value == StoreActivityType.Vip)
                        {
                            bgIcon.gameObject.SetActive(true);
                            desc.text = "VIP优惠";
                        }
                        else
                        {
                            bgIcon.gameObject.SetActive(false);
                            desc.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Reapplies the affordability colour after CurrencyEnough changes, without rebuilding the
    /// card; it does nothing before SetData has found m_price.
    /// </summary>
    public void UpdatePriceColor()
    {
        if (m_price != null)
        {
            m_price.color = CurrencyEnough ? ColorUtil.GetColor(enColor.enLightYellow) : ColorUtil.GetColor(enColor.enRed);
        }
    }

    /// <summary>
    /// Clears any earlier effect under the icon first so repeated buys don't stack particles, then
    /// parents a fresh effect at the icon's centre at unit scale.
    /// </summary>
    public void ShowBuyEffect()
    {
        if (m_icon)
        {
            GoHelper.ClearChild(m_icon.transform);

            GameObject eff = PathUtil.GetParticleItem("Par_itembuystars");
            eff.transform.SetParent(m_icon.transform);
            eff.transform.localPosition = Vector3.zero;
            eff.transform.localScale = Vector3.one;
        }
    }

    public StoreCfgVo Store
    {
        set { m_store = value; }
        get { return m_store; }
    }

    public ProductCfgVo Product
    {
        set { m_product = value; }
        get { return m_product; }
    }

    public List<StoreActivityType> States
    {
        set { m_states = value; }
        get { return m_states; }
    }

    public StoreTabIndex Index
    {
        set { m_index = value; }
        get { return m_index; }
    }

    /// <summary>
    /// Read by SetValue_Store and UpdatePriceColor to choose yellow or red price text.
    /// </summary>
    public bool CurrencyEnough
    {
        set { m_currencyEnough = value; }
        get { return m_currencyEnough; }
    }

    public object Obj
    {
        set { m_obj = value; }
        get { return m_obj; }
    }
}
