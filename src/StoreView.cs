/*
 * Shop window with three tabs: real-money products, common gem items and VIP gem items. Awake
 * sends command_store, which registers a mediator for this view, then finds the widgets and wires
 * the tab toggles. The toggles only send notifications; a list is rebuilt only when its
 * Update*List method is called. Every row is a prefab with a StoreItemView, and all buy buttons
 * share OnClick_Item, which either forwards a real-money purchase or asks for confirmation before
 * a gem purchase. The VIP tab stays locked unless the vip level given to SetValue_InitView is
 * above zero.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Events;

public class StoreView : UIView
{
	// ui
	GameObject m_commonGo;
	GameObject m_vipGo;
	Transform m_vipLock;
	Image m_imgLock;

	ScrollRect m_purchaseScroll;
	Transform m_purchaseList;

	ScrollRect m_commonScroll;
	Transform m_commonList;

	ScrollRect m_vipScroll;
	Transform m_vipList;

	Transform m_filterList;
	Toggle m_purchaseTog;
	Toggle m_commonTog;
	Toggle m_vipTog;
	Button m_filterBtn;

	/// <summary>
	/// True for any vip level above zero. It drives the lock overlay and the list visibility in
	/// SetActive_Vip.
	/// </summary>
	bool m_isVip;

	//-------------------------------

	public StoreView() : base(UIType.Normal, UIMode.HideOther, UICollider.Normal)
	{
		uiPath = PathUtil.GetHallUIPath("UIStore");
		AppFacade.Instance.RegisterCommand("command_store", typeof(StoreViewCommand));
		AppFacade.Instance.RegisterCommand("command_close_store", typeof(StoreViewCloseCommand));
	}

	/// <summary>
	/// Exactly one toggle ends up on, and any tab other than Vip or Purchase selects common.
	/// Changing isOn fires the listeners from initView when the value changes, which sends the
	/// list-update notifications.
	/// </summary>
	public void SelectTog(StoreTab tab)
	{
		if (tab == StoreTab.Vip)
		{
			m_purchaseTog.isOn = false;
			m_commonTog.isOn = false;
			m_vipTog.isOn = true;
		}
		else if (tab == StoreTab.Purchase)
		{
			m_purchaseTog.isOn = true;
			m_commonTog.isOn = false;
			m_vipTog.isOn = false;
		}
		else
		{
			m_purchaseTog.isOn = false;
			m_commonTog.isOn = true;
			m_vipTog.isOn = false;
		}
	}

	public void SetValue_InitView(int vip)
	{
		m_isVip = vip > 0 ? true : false;
		// Before Awake has found the lock, the flag is only stored; the vip toggle listener
		// applies it later.
		if (m_vipLock != null)
		{
			SetActive_Vip();
		}
	}

	public void ShowBuyEffect(int productId)
	{
		// Only lists that are visible in the hierarchy are searched. Purchase rows match by
		// product id and gem rows by store id, and the first match ends the search.
		if (m_purchaseList.gameObject.activeInHierarchy)
		{
			for (int i = m_purchaseList.childCount - 1; i >= 0; i--)
			{
				Transform child = m_purchaseList.GetChild(i);
				StoreItemView item = child.GetComponent<StoreItemView>();
				if (item != null && item.Product.id == productId)
				{
					item.ShowBuyEffect();
					return;
				}
			}
		}

		if (m_vipList.gameObject.activeInHierarchy)
		{
			for (int i = m_vipList.childCount - 1; i >= 0; i--)
			{
				Transform child = m_vipList.GetChild(i);
				StoreItemView item = child.GetComponent<StoreItemView>();
				if (item != null && item.Store.id == productId)
				{
					item.ShowBuyEffect();
					return;
				}
			}
		}

		if (m_commonList.gameObject.activeInHierarchy)
		{
			for (int i = m_commonList.childCount - 1; i >= 0; i--)
			{
				Transform child = m_commonList.GetChild(i);
				StoreItemView item = child.GetComponent<StoreItemView>();
				if (item != null && item.Store.id == productId)
				{
					item.ShowBuyEffect();
					return;
				}
			}
		}

	}

	public void UpdateProductList(Dictionary<ProductCfgVo, List<StoreActivityType>> products)
	{
		GoHelper.ClearChild(m_purchaseList);
		foreach (KeyValuePair<ProductCfgVo, List<StoreActivityType>> pair in products)
		{
			// Real-money products are never marked unaffordable, so enough is always true.
			bool enough = true;
			CreateIte_Store(StoreTabIndex.Product, pair.Key, pair.Value, enough);
		}

		ResetScrollPosition(StoreTabIndex.Product);
	}

	public void UpdateCommonList(Dictionary<StoreCfgVo, List<StoreActivityType>> list)
	{
		GoHelper.ClearChild(m_commonList);

		UserProxy userProxy = (UserProxy)AppFacade.Instance.RetrieveProxy(UserProxy.NAME);
		int gem = userProxy.UserInfo.gem;
		Debug.Log("storeProxy.Common COUTN = " + list.Count);
		foreach (KeyValuePair<StoreCfgVo, List<StoreActivityType>> pair in list)
		{
			Debug.Log("UpdateCommonList id" + pair.Key.id);
			StoreCfgVo cfg = pair.Key;
			// Compares against StoreUtil.GetGem so discounts count; for example, a user with 90
			// gems can afford a 100-gem item discounted to 80.
			bool enough = gem >= StoreUtil.GetGem(cfg);
			CreateIte_Store(StoreTabIndex.Common, pair.Key, pair.Value, enough);
		}
		ResetScrollPosition(StoreTabIndex.Common);
	}

	public void UpdateVipList(Dictionary<StoreCfgVo, List<StoreActivityType>> list)
	{
		GoHelper.ClearChild(m_vipList);

		UserProxy userProxy = (UserProxy)AppFacade.Instance.RetrieveProxy(UserProxy.NAME);
		int gem = userProxy.UserInfo.gem;
		foreach (KeyValuePair<StoreCfgVo, List<StoreActivityType>> pair in list)
		{
			StoreCfgVo cfg = pair.Key;
			bool enough = gem >= StoreUtil.GetGem(cfg);
			CreateIte_Store(StoreTabIndex.Vip, pair.Key, pair.Value, enough);
		}
		ResetScrollPosition(StoreTabIndex.Vip);
	}

	/// <summary>
	/// Recolours the existing gem rows after the balance changes, without rebuilding them; purchase
	/// rows are not touched.
	/// </summary>
	public void UpdateItemPriceColor(int curGem)
	{
		for (int i = m_vipList.childCount - 1; i >= 0; i--)
		{
			Transform child = m_vipList.GetChild(i);
			StoreItemView item = child.GetComponent<StoreItemView>();
			item.CurrencyEnough = curGem >= StoreUtil.GetGem(item.Store);
			item.UpdatePriceColor();
		}

		for (int i = m_commonList.childCount - 1; i >= 0; i--)
		{
			Transform child = m_commonList.GetChild(i);
			StoreItemView item = child.GetComponent<StoreItemView>();
			item.CurrencyEnough = curGem >= StoreUtil.GetGem(item.Store);
			item.UpdatePriceColor();
		}
	}

	//-----------------------	

	public override void Awake(GameObject go)
	{
		base.Awake(go);
		// Sending command_store registers the mediator for this view through StoreViewCommand.
		AppFacade.Instance.SendNotification("command_store", this);

		m_purchaseScroll = GoHelper.Get<ScrollRect>(transform, "sv_purchase");
		m_purchaseList = GoHelper.Get<Transform>(m_purchaseScroll.transform, "list_purchase");

		m_filterList = GoHelper.Get<Transform>(transform, "grid_filters");
		m_purchaseTog = GoHelper.Get<Toggle>(transform, "tog_purchase");
		m_commonTog = GoHelper.Get<Toggle>(transform, "tog_common");
		m_vipTog = GoHelper.Get<Toggle>(transform, "tog_vip");
		m_imgLock = GoHelper.Get<Image>(m_vipTog, "img_lock");
		m_filterBtn = GoHelper.Get<Button>(transform, "but_favo");

		Transform panelvip_trans = transform.Find("ui_shop/panel_vip");
		m_vipScroll = GoHelper.Get<ScrollRect>(panelvip_trans, "sv_vip");
		m_vipList = GoHelper.Get<Transform>(m_vipScroll.transform, "list_vip");
		m_vipGo = panelvip_trans.gameObject;
		m_vipLock = GoHelper.Get<Transform>(panelvip_trans, "vip_lock");

		Transform commonPanelTrans = transform.Find("ui_shop/panel_common");
		m_commonGo = commonPanelTrans.gameObject;
		m_commonScroll = GoHelper.Get<ScrollRect>(commonPanelTrans, "sv_common");
		m_commonList = GoHelper.Get<Transform>(m_commonScroll, "list_common");

		initView();
	}

	public override void Active()
	{
		base.Active();
		// Sends the view's data with view_store_init every time the view becomes active.
		AppFacade.Instance.SendNotification("view_store_init", data);
	}

	public override void Refresh()
	{
		base.Refresh();
	}

	public override void Hide()
	{
		// Rows are destroyed on hide, so a reopened shop is empty until an Update*List call
		// rebuilds them.
		GoHelper.ClearChild(m_purchaseList);
		GoHelper.ClearChild(m_commonList);
		GoHelper.ClearChild(m_vipList);

		base.Hide();
	}

	//-----------------------

	void initView()
	{
		if (m_filterBtn != null)
		{
			m_filterBtn.onClick.AddListener(() => {
				AppFacade.Instance.SendNotification("view_store_open_activity_view");
			});
		}

		if (m_purchaseTog != null)
		{

			m_purchaseTog.onValueChanged.AddListener((isOn) => {
				if (isOn)
				{
					Debug.Log("m_purchaseTog");
					AppFacade.Instance.SendNotification("view_store_update_prochase_list");
				}
			});
		}

		if (m_commonTog != null)
		{
			m_commonTog.onValueChanged.AddListener((isOn) => {
				if (isOn)
				{
					Debug.Log("m_commonTog");
					AppFacade.Instance.SendNotification("view_store_update_common_list");
				}
			});
		}

		if (m_vipTog != null)
		{
			m_vipTog.onValueChanged.AddListener((isOn) => {
				if (isOn)
				{
					Debug.Log("m_vipTog");
					// The lock is refreshed before the list request, so a non-VIP user sees the
					// lock and not the list.
					SetActive_Vip();
					AppFacade.Instance.SendNotification("view_store_update_vip_list");
				}
			});
		}

		Button but_vip = GoHelper.Get<Button>(m_vipGo.transform, "bnt_vip");
		if (but_vip != null)
		{
			// Hides the shop before opening VipView.
			but_vip.onClick.AddListener(delegate ()
			{
				Hide();
				ShowUI<VipView>();
			});
		}


		//init
		if (m_commonGo != null)
		{
			// The common and VIP panels start hidden.
			m_commonGo.SetActive(false);
		}

		if (m_vipGo != null)
		{
			m_vipGo.SetActive(false);
		}

	}

	void ResetScrollPosition(StoreTabIndex index)
	{
		if (index == StoreTabIndex.Product)
		{
			if (m_purchaseScroll != null)
			{
				// 1 is the top of a vertical ScrollRect, so every rebuild starts at the first row.
				m_purchaseScroll.verticalNormalizedPosition = 1;
			}
		}
		else if (index == StoreTabIndex.Common)
		{
			if (m_commonScroll != null)
			{
				m_commonScroll.verticalNormalizedPosition = 1;
			}
		}
		else if (index == StoreTabIndex.Vip)
		{
			if (m_vipScroll != null)
			{
				m_vipScroll.verticalNormalizedPosition = 1;
			}
		}
	}

	void CreateIte_Store(StoreTabIndex index, object obj, List<StoreActivityType> states, bool bCurrencyEnough)
	{
		string itemName = string.Empty;

		Transform root = null;

		if (index == StoreTabIndex.Product)
		{
			root = m_purchaseList;
			itemName = "item_purchase";
		}
		else if (index == StoreTabIndex.Common)
		{
			root = m_commonList;
			itemName = "item_store";
		}
		else
		{
			root = m_vipList;
			itemName = "item_store";
		}

		GameObject go = PathUtil.GetHallItem(itemName);
		GameObject btnObject = GoHelper.Child(go, "btn_buy");
		Button button = btnObject.GetComponent<Button>();


		// All buy buttons share one handler; OnClick_Item works out which row was clicked from the
		// selected object.
		button.onClick.AddListener(OnClick_Item);

		StoreItemView effectScript = (StoreItemView)go.AddComponent<StoreItemView>();

		// SetParent keeps the world scale by default, so the local scale is reset to one
		// afterwards. The fields are set before SetData, which reads them.
		go.transform.SetParent(root);

		effectScript.Obj = obj;
		effectScript.States = states;
		effectScript.Index = index;
		effectScript.CurrencyEnough = bCurrencyEnough;

		go.transform.localScale = Vector3.one;

		effectScript.SetData();
	}

	void OnClick_Item()
	{
		Debug.Log("----- OnClick_Item");
		// The clicked button is the EventSystem's selected object, and its parent StoreItemView
		// provides the tab and the config.
		StoreItemView item = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponentInParent<StoreItemView>();

		if (item.Index == StoreTabIndex.Product)
		{
			ProductCfgVo vo = (ProductCfgVo)item.Obj;
			Debug.Log("ProductCfgVo id" + vo.id);
			AppFacade.Instance.SendNotification("view_store_purchast", vo);
		}
		else if (item.Index == StoreTabIndex.Common)
		{
			StoreCfgVo vo = (StoreCfgVo)item.Obj;
			Debug.Log("StoreCfgVo id" + vo.id);
			ShowMessageBox(vo);
		}
		else
		{
			StoreCfgVo vo = (StoreCfgVo)item.Obj;
			Debug.Log("StoreCfgVo id" + vo.id);
			ShowMessageBox(vo);
		}
	}

	void ShowMessageBox(StoreCfgVo vo)
	{
		// No box is shown when UIHelper.IsEnoughGemCost returns false.
		int spendGem = StoreUtil.GetGem(vo);
		if (UIHelper.IsEnoughGemCost(spendGem))
		{
			var data = new MessageBoxCallback();
			RewardCfgVo rewardCfg = vo.store_product[0];
			ItemGeneralVo vo2 = ItemUtil.GetItemGeneralVo(rewardCfg);
			string name;
			// A quantity above one is appended to the name; for example, quantity 5 shows as
			// "Name+5".
			if (rewardCfg.quantity > 1)
			{
				name = vo2.Name + "+" + rewardCfg.quantity;
			}
			else
			{
				name = vo2.Name;
			}
			data.content = "即將花費" + StoreUtil.GetGem(vo) + "寶石購買[" + name + "]";
			data.leftBtnCb = delegate ()
			{

			};
			// Only the right button buys, by sending view_store_buy with the config; the left
			// callback does nothing.
			data.rightBtnCb = delegate ()
			{
				Debug.Log("1111111111111111");
				AppFacade.Instance.SendNotification("view_store_buy", vo);
			};
			UIView.ShowUI<MessageBoxView>(data);
		}
	}

	void SetActive_Vip()
	{
		if (m_vipLock != null)
		{
			// For a non-VIP user, the lock shows on both the panel and the tab, and the list is
			// hidden.
			m_vipLock.gameObject.SetActive(!m_isVip);
		}

		if (m_imgLock != null)
		{
			m_imgLock.gameObject.SetActive(!m_isVip);
		}

		if (m_vipList != null)
		{
			m_vipList.gameObject.SetActive(m_isVip);
		}
	}

}
