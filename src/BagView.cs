/*
 * Runs the inventory screen: it registers the commands that bind it to a mediator, builds one row
 * per owned item from a hidden template for the current tab, and drives the box-opening panel.
 * showOpenBoxUI fills the open panel for one box type and caps the batch sizes by the keys held.
 * Its open button sends the chosen type and count out as a notification. ShowResultBagItem then
 * plays the box animation and, after a delay, lays the rewards out three to a page. Every clone is
 * tracked in a list so clearItemList and clearResultItemList can destroy it, and Hide clears the
 * reward pages.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class BagView : UIView
{
    private Transform m_emptyTips;
    private Transform m_itemAllNode;
    private Transform m_itemBoxNode;
    private Transform m_openBoxNode;
    private Transform m_boxEffectNode;
    private Transform m_rewardNode;
    /// <summary>
    /// Hidden templates under the reward node that ShowResultBagItem clones for each page and each
    /// reward. They are not added to the result list, so clearing results never destroys them.
    /// </summary>
    private Transform m_rewardPageTemplate;
    private Transform m_rewardItemTemplate;

    public enBagTab BagTab;
    /// <summary>
    /// Batch sizes for the four toggles named in OpenToggleName, matched by index. showOpenBoxUI
    /// overwrites the last slot with the most that can be opened now, so the fourth toggle means
    /// open as many as allowed.
    /// </summary>
    public int[] OpenBoxNumArray = new int[] { 1, 5, 20, 20 };
    public string[] OpenToggleName = new string[] { "tog_1", "tog_2", "tog_3", "tog_4" };

    /// <summary>
    /// Rows made by addBagItem; clearItemList destroys exactly these.
    /// </summary>
    List<Transform> m_itemList = new List<Transform>();
    /// <summary>
    /// Reward pages and per-copy reward views created by ShowResultBagItem, all destroyed by
    /// clearResultItemList.
    /// </summary>
    List<Transform> m_resultItemList = new List<Transform>();
    /// <summary>
    /// Count chosen on the open panel. It is reset to 1 each time the panel is shown and read again
    /// from the toggles on click.
    /// </summary>
    int m_boxOpenNum = 1;
    /// <summary>
    /// Box type shown on the open panel. The reward back button reuses it to decide whether to
    /// reopen the panel.
    /// </summary>
    string m_boxTypeId = string.Empty;
    Sequence m_resultSequence;

    public BagView()
        : base(UIType.Normal, UIMode.HideOther, UICollider.None)
    {
        uiPath = PathUtil.GetHallUIPath("UIBag");

        // Both commands are registered here, before Awake sends ui_bag_view. That notification
        // therefore reaches BagViewCommand, which wraps this view in a BagMediator, and
        // view_bag_remove removes that mediator again.
        AppFacade.Instance.RegisterCommand("ui_bag_view", typeof(BagViewCommand));
        AppFacade.Instance.RegisterCommand("view_bag_remove", typeof(BagViewRemoveCommand));
    }

    // Use this for initialization
    public override void Awake(GameObject go)
    {
        base.Awake(go);

        AppFacade.Instance.SendNotification("ui_bag_view", this);

        m_openBoxNode = transform.Find("openbox");
        m_boxEffectNode = GoHelper.Get<Transform>(m_openBoxNode, "node_icon");
        m_openBoxNode.gameObject.SetActive(false);

        // The null checks mean each template lookup runs only once, because these fields are set
        // nowhere else.
        if (m_itemAllNode == null)
        {
            Transform allNode = GoHelper.Get<Transform>(transform, "panel_all");
            // The item template stays inactive; addBagItem clones it and activates only the clone.
            m_itemAllNode = GoHelper.Get<Transform>(allNode, "item");
            m_itemAllNode.gameObject.SetActive(false);
        }

        if (m_itemBoxNode == null)
        {
            Transform boxNode = GoHelper.Get<Transform>(transform, "panel_box");
            m_itemBoxNode = GoHelper.Get<Transform>(boxNode, "item");
            m_itemBoxNode.gameObject.SetActive(false);
            boxNode.gameObject.SetActive(false);
        }

        Toggle allTog = GoHelper.Get<Toggle>(transform, "but_all");
        // Only the toggle that turns on sends a message, so a tab switch fires one notification
        // for the new tab and none for the tab turning off.
        allTog.onValueChanged.AddListener(delegate(bool isOn)
        {
            if (isOn)
            {
                AppFacade.Instance.SendNotification("ui_bag_view_tag_all", this);
            }
        });

        Toggle boxTog = GoHelper.Get<Toggle>(transform, "but_box");
        boxTog.onValueChanged.AddListener(delegate(bool isOn)
        {
            if (isOn)
            {
                AppFacade.Instance.SendNotification("ui_bag_view_tag_box", this);
            }

        });

        m_emptyTips = GoHelper.Get<Transform>(transform, "img_nothing");
        SetEmptyTips(false);

        // The starting tab follows whichever toggle the prefab has on; addBagItem later overwrites
        // it with the tab it was called for.
        BagTab = allTog.isOn ? enBagTab.enBagTab_All : enBagTab.enBagTab_Box;

        if (m_rewardNode == null)
        {
            m_rewardNode = transform.Find("reward");
            m_rewardPageTemplate = GoHelper.Get<Transform>(m_rewardNode, "page");
            m_rewardItemTemplate = GoHelper.Get<Transform>(m_rewardPageTemplate, "item");
            m_rewardPageTemplate.gameObject.SetActive(false);
            m_rewardItemTemplate.gameObject.SetActive(false);

            Button backOpenBtn = GoHelper.Get<Button>(m_rewardNode, "but_back");
            // After viewing rewards, this reopens the open panel if boxes of this type remain and
            // the key count is not zero. A negative key count, which showOpenBoxUI treats as no
            // key needed, also passes. Otherwise the open panel closes. Example: 3 boxes left with
            // 0 keys closes it.
            backOpenBtn.onClick.AddListener(delegate 
            {
                clearResultItemList();

                int num = ItemUtil.GetNum(m_boxTypeId);
                int key = ItemUtil.GetKeyNum(m_boxTypeId);
                if (num > 0 && key != 0)
                {
                    showOpenBoxUI(m_boxTypeId, num);
                }
                else
                {
                    m_openBoxNode.gameObject.SetActive(false);
                }

                m_rewardNode.gameObject.SetActive(false);
            });


            Button backSealedBtn = GoHelper.Get<Button>(m_rewardNode, "but_back");
            backSealedBtn.onClick.AddListener(delegate
            {
                clearResultItemList();

                if (ItemUtil.GetNum(m_boxTypeId) <= 0 || ItemUtil.GetKeyNum(m_boxTypeId) == 0)
                {
                    m_openBoxNode.gameObject.SetActive(false);
                }
                m_rewardNode.gameObject.SetActive(false);
            });
            
            m_rewardNode.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Does nothing until Awake has found the empty-state node.
    /// </summary>
    public void SetEmptyTips(bool active)
    {
        if (m_emptyTips != null)
        {
            m_emptyTips.gameObject.SetActive(active);
        }
    }

    public override void Active()
    {
        base.Active();

        // Asks listeners to refresh the currency display each time the view becomes active.
        AppFacade.Instance.SendNotification("ui_bag_view_currency");
    }

    public override void Hide()
    {
        // Reward pages are destroyed before hiding, so a reopened screen starts with no old
        // results.
        clearResultItemList();
        
        base.Hide();
    }

    public void clearItemList()
    {
        foreach (Transform item in m_itemList)
        {
            // Detaching before Destroy removes the row from its layout at once, because Unity only
            // carries out Destroy at the end of the frame.
            item.SetParent(null);
            GameObject.Destroy(item.gameObject);
        }
        m_itemList.Clear();
    }

    /// <summary>
    /// Clones the tab's template under the template's own parent, so the row joins the same layout.
    /// BagItemViewHelper picks the view component from the type id, and the row is tracked for
    /// clearItemList.
    /// </summary>
    public void addBagItem(BagItemData bagData, enBagTab tab)
    {
        BagTab = tab;
        Transform template = tab == enBagTab.enBagTab_Box ? m_itemBoxNode : m_itemAllNode;
        Transform item = GameObject.Instantiate(template) as Transform;
        BagItemView itemView = BagItemViewHelper.AddComponent(bagData.typeId, item);
        itemView.Data = bagData;
        item.gameObject.SetActive(true);
        item.SetParent(template.parent);
        item.localScale = Vector3.one;
        item.localPosition = Vector3.zero;
        m_itemList.Add(item);
    }

    public void clearResultItemList()
    {
        foreach (Transform item in m_resultItemList)
        {
            item.SetParent(null);
            GameObject.Destroy(item.gameObject);
        }
        m_resultItemList.Clear();
    }

    /// <summary>
    /// Runs with the rewards of an open. It always clears old results first, then stops unless the
    /// open panel is showing. Otherwise it plays open_box on the effect that showOpenBoxUI spawned,
    /// waits 3.2 s, shows the reward node and fills the pages. An inner 0.5 s sequence then returns
    /// the animator to idle_box.
    /// </summary>
    public void ShowResultBagItem(string typeId, List<RewardVo> list)
    {
        MgrHelper.SoundMgr.PlayEffect("102");

        Button maskBtn = GoHelper.Get<Button>(m_rewardNode, "img_bg_mask_2");
        if (maskBtn != null)
        {
            // Listeners are replaced rather than added, so repeated calls don't stack close
            // handlers.
            maskBtn.onClick.RemoveAllListeners();
            maskBtn.onClick.AddListener(delegate()
            {
                m_rewardNode.gameObject.SetActive(false);
            });
        }

        if (m_resultSequence != null)
        {
            m_resultSequence.Kill();
            m_resultSequence = null;
        }

        clearResultItemList();

        if (!m_openBoxNode.gameObject.activeInHierarchy)
        {
            return;
        }

        // eff_box is the name showOpenBoxUI gives the effect it spawns, so the lookup depends on
        // that method having run for the current box.
        Animator boxAnimator = GoHelper.Get<Animator>(m_boxEffectNode, "eff_box");
        if (boxAnimator != null)
        {
            boxAnimator.Play("open_box");
        }

        // 特效播完開獎
        Sequence sequence = DOTween.Sequence();
        m_resultSequence = sequence;
        sequence.PrependInterval(3.2f);
        sequence.OnComplete(delegate
        {
            Sequence sw = DOTween.Sequence();
            sw.PrependInterval(0.5f);
            sw.OnComplete(delegate
            {
                if (boxAnimator != null)
                {
                    boxAnimator.Play("idle_box");
                }
            });


            m_rewardNode.gameObject.SetActive(true);

            ConfigProxy cfg = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
            
            // childNum counts the views on the current page, and a new page starts when it reaches
            // onePageNum. Example with seven stackable rewards: the pages hold 3, 3 and 1. The
            // first page is centered and later pages are left-aligned.
            int childNum = 0;
            int pageNum = 0;
            int onePageNum = 3;
            Transform curPageItem = null;

            Transform NewPage(TextAnchor alignment)
            {
                Transform page = Transform.Instantiate(m_rewardPageTemplate);
                page.SetParent(m_rewardPageTemplate.parent);
                page.gameObject.SetActive(true);
                page.localScale = Vector3.one;
                page.localPosition = Vector3.zero;
                pageNum++;
                m_resultItemList.Add(page);
                page.GetComponent<GridLayoutGroup>().childAlignment = alignment;
                return page;
            }

            foreach (var item in list)
            {
                ItemGeneralVo vo = ItemUtil.GetItemGeneralVo(ObjectUtil.RewardVo2RewardCfgVo(item));
                

                // A reward with no display data is logged and skipped, so it takes no slot on a
                // page.
                if (vo == null)
                {
                    Debug.LogFormat("Item Result: Invalid type_id = {0}", item.typeId);
                    continue;
                }

                if (curPageItem == null)
                {
                    curPageItem = NewPage(TextAnchor.MiddleCenter);
                    childNum = 0;
                }

                if (childNum >= onePageNum)
                {
                    childNum = 0;
                    curPageItem = NewPage(TextAnchor.MiddleLeft);
                }

                // A non-stackable item gets one view per copy, each with count 1, so a quantity of
                // 3 becomes three views. Stackable items, currencies and other types fall through
                // to a single view that shows the full quantity.
                if (item.type == "item")
                {
                    ItemCfgVo itemCfg = cfg.GetItem(item.typeId.ToString());
                    if (!itemCfg.stackable)
                    {
                        for (int i = 0; i < item.quantity; i++)
                        {
                            if (childNum >= onePageNum)
                            {
                                childNum = 0;
                                curPageItem = NewPage(TextAnchor.MiddleLeft);
                            }

                            Transform newItem = Transform.Instantiate(m_rewardItemTemplate);
                            GoHelper.Add<BagResultView>(newItem);
                            BagResultView resultView = newItem.GetComponent<BagResultView>();
                            resultView.Name = vo.Name;
                            resultView.Desc = vo.Desc;
                            resultView.Icon = vo.GetIconSprite();
                            resultView.Rarity = vo.Rarity;
                            resultView.Num = 1;
                            resultView.Type = item.type;
                            newItem.gameObject.SetActive(true);
                            newItem.SetParent(curPageItem);
                            newItem.localScale = m_rewardItemTemplate.localScale;
                            newItem.localPosition = Vector3.zero;
                            // Per-copy views are tracked one by one. The single views below are
                            // not, but each is a child of a tracked page, and destroying the page
                            // takes its children with it.
                            m_resultItemList.Add(newItem);
                            childNum++;
                        }

                        continue;
                    }
                }

                Transform resultItem = Transform.Instantiate(m_rewardItemTemplate);
                GoHelper.Add<BagResultView>(resultItem);
                BagResultView view = resultItem.GetComponent<BagResultView>();
                view.Name = vo.Name;
                view.Desc = vo.Desc;
                view.Icon = vo.GetIconSprite();
                view.Rarity = vo.Rarity;
                view.Num = item.quantity;
                view.Type = item.type;
                resultItem.gameObject.SetActive(true);
                resultItem.SetParent(curPageItem);
                resultItem.localScale = m_rewardItemTemplate.localScale;
                resultItem.localPosition = Vector3.zero;
                childNum++;
            }
        });
    }

    /// <summary>
    /// Prepares the open panel for num boxes of boxTypeId and stores the type for the back button.
    /// A key count of zero or more means keys are needed: the cap becomes the smaller of boxes and
    /// keys, and the key row shows count over keys. A negative key count hides the key row and caps
    /// by boxes alone. In both cases the cap replaces OpenBoxNumArray[3].
    /// </summary>
    public void showOpenBoxUI(string boxTypeId, int num)
    {
        Button maskBtn = GoHelper.Get<Button>(m_openBoxNode, "img_bg_mask_2");
        if (maskBtn != null)
        {
            maskBtn.onClick.RemoveAllListeners();
            maskBtn.onClick.AddListener(delegate()
            {
                m_openBoxNode.gameObject.SetActive(false);
            });
        }

        m_boxTypeId = boxTypeId;
        m_openBoxNode.gameObject.SetActive(true);
        
        Text boxName = GoHelper.Get<Text>(m_openBoxNode, "txt_name");
        int openNum = num;
        string itemName = ItemUtil.GetName(boxTypeId);
        boxName.text = string.Format("{0}個{1}", openNum, itemName);
        boxName.color = ItemUtil.GetColor(boxTypeId);

        // The previous effect is cleared before the new one is spawned, so ShowResultBagItem finds
        // the effect for the current box.
        GoHelper.ClearChild(m_boxEffectNode);
        GameObject effect = PathUtil.GetEffectItem(ItemUtil.GetBoxEffectItem(boxTypeId));
        if (effect != null)
        {
            effect.transform.SetParent(m_boxEffectNode);
            effect.SetActive(true);
            effect.transform.localPosition = Vector3.zero;
            effect.name = "eff_box";

            Animator boxAnimator = effect.GetComponent<Animator>();
            if (boxAnimator != null)
            {
                boxAnimator.Play("idle_box");
            }
        }

        int keyNum = ItemUtil.GetKeyNum(boxTypeId);
        bool useKey = keyNum >= 0;

        Text objUpBg = GoHelper.Find<Text>(m_openBoxNode, "panel_box_open/text_below/txt_bg");
        Text objDown = GoHelper.Find<Text>(m_openBoxNode, "panel_box_open/text_below/txt_key");
        Image objDownImg = GoHelper.Find<Image>(m_openBoxNode, "panel_box_open/text_below/img_key");

        int maxOpenNum = openNum;
        m_boxOpenNum = 1;
        if (useKey)
        {
            // Example: 12 boxes and 7 keys give a cap of 7. The toggles for 1, 5 and the fourth
            // slot (now 7) stay usable, and the 20 toggle is greyed out.
            maxOpenNum = Mathf.Min(openNum, keyNum);
            OpenBoxNumArray[3] = maxOpenNum;

            objUpBg.gameObject.SetActive(true);

            objDownImg.gameObject.SetActive(true);
            int typeId = ItemUtil.GetKeyTypeId(boxTypeId);
            objDownImg.sprite = ItemUtil.GetItemSprite(typeId.ToString());

            objDown.gameObject.SetActive(true);
            objDown.text = string.Format("{0}/{1}", m_boxOpenNum, keyNum);
        }
        else
        {
            maxOpenNum = openNum;
            OpenBoxNumArray[3] = maxOpenNum;

            objUpBg.gameObject.SetActive(false);
            objDownImg.gameObject.SetActive(false);
            objDown.gameObject.SetActive(false);
        }

        Text boxRarity = GoHelper.Get<Text>(m_openBoxNode, "txt_show");
        boxRarity.text = string.Format("<{0}>解鎖者", itemName);
        boxRarity.color = ItemConst.getColor(enQuality.enQuality_Red);

        // Listeners are replaced because this method runs again each time the panel opens. On
        // click the count comes from the toggle that is on, and if several are on, the last one
        // wins. The type and count then go out together as a KeyValuePair.
        Button openBtn = GoHelper.Get<Button>(m_openBoxNode, "btn_open");
        openBtn.onClick.RemoveAllListeners();
        openBtn.onClick.AddListener(delegate
        {
            for (int i = 0; i < OpenToggleName.Length; i++)
            {
                Toggle toggle = GoHelper.Get<Toggle>(m_openBoxNode, OpenToggleName[i]);
                if (toggle.isOn)
                {
                    m_boxOpenNum = OpenBoxNumArray[i];
                }
            }

            Debug.LogFormat("click open btn = {0}", m_boxOpenNum);
            KeyValuePair<string, int> kv = new KeyValuePair<string, int>(boxTypeId, m_boxOpenNum);
            AppFacade.Instance.SendNotification("ui_bag_view_on_use_item", kv);
        });

        string content = StringUtil.GetI18nText("text_open_box_tog");
        string contentAll = StringUtil.GetI18nText("text_open_box_togall");
        // The fourth label has its own text because it shows the cap. Each text is a format string
        // filled with that slot's count.
        string[] tabContent = new string[] { content , content , content , contentAll };
        // The previous box's listeners go first: turning one toggle on turns the others off.
        foreach (string name in OpenToggleName)
        {
            GoHelper.Get<Toggle>(m_openBoxNode, name).onValueChanged.RemoveAllListeners();
        }
        for (int index = 0; index < OpenBoxNumArray.Length; ++index)
        {
            Toggle toggle = GoHelper.Get<Toggle>(m_openBoxNode, OpenToggleName[index]);
            // Only the first toggle starts on, which matches m_boxOpenNum being reset to 1.
            toggle.isOn = index == 0 ? true : false;

            Text togText = GoHelper.Get<Text>(toggle, "txt_tab");
            togText.text = string.Format(tabContent[index], OpenBoxNumArray[index]);

            // A toggle whose count exceeds the cap is disabled and greyed with the gray material.
            if (maxOpenNum < OpenBoxNumArray[index])
            {
                toggle.interactable = false;
                Image togImage = GoHelper.Get<Image>(toggle, "img_bg");
                togImage.material = PathUtil.GetGrayMaterial();
                togText.color = Color.gray;
            }
            else
            {
                toggle.interactable = true;
                Image togImage = GoHelper.Get<Image>(toggle, "img_bg");
                togImage.material = null;
                togText.color = new Color(0xE0 / 255.0f, 0xBF / 255.0f, 0x89 / 255.0f, 1.0f);
                // Enabled toggles get a fresh listener. Whenever one changes, it sets m_boxOpenNum
                // from the toggle that is on and updates the key text to chosen/keys.
                toggle.onValueChanged.AddListener(delegate(bool bOn)
                {
                    for (int i = 0; i < OpenToggleName.Length; i++)
                    {
                        Toggle tog = GoHelper.Get<Toggle>(m_openBoxNode, OpenToggleName[i]);
                        if (tog.isOn)
                        {
                            m_boxOpenNum = OpenBoxNumArray[i];
                            Text key = GoHelper.Get<Text>(m_openBoxNode, "txt_key");
                            if (key != null)
                            {
                                key.text = string.Format("{0}/{1}", m_boxOpenNum, keyNum);
                            }
                        }
                    }
                });
            }
        }
    }

    /// <summary>
    /// Takes the type and count from the box row's data.
    /// </summary>
    public void showOpenBoxUI(BagBoxView itemView)
    {
        showOpenBoxUI(itemView.Data.typeId, itemView.Data.num);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private delegate void ToggleCallBack(bool bOn);
}
