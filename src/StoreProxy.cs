/*
 * Holds the shop's data for the views. InitData builds, from config, user state and active store
 * activities, the real-money product list, the gem-priced common and VIP item lists, and a filter
 * list of promotion banners. The Send methods talk to the hall server. Their callbacks store
 * server data, such as product rewards and discount prices, or refresh the user and notify the
 * view. StoreUtil and StoreView read ProductsInfo and the discount table through GetGem, so those
 * values reflect the server only after the matching response has arrived.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class StoreProxy : Proxy, IProxy
{
	public static string NAME = "StoreProxy";

	/// <summary>
	/// Server discount prices keyed "store_{id}". It stays null until the first storeInfo response,
	/// and GetDiscountPrice returns null for every id while it is null, so GetGem falls back to the
	/// config gem.
	/// </summary>
	private Dictionary<string, StoreDiscountPriceVo> m_discountPrice;

	// --------------------

	public StoreProxy() : base(NAME)
	{
		Price = new List<string>();
		Filter = new List<StoreActivityInfo>();
		Vip = new Dictionary<StoreCfgVo, List<StoreActivityType>>();
		Common = new Dictionary<StoreCfgVo, List<StoreActivityType>>();
		Product = new Dictionary<ProductCfgVo, List<StoreActivityType>>();
	}

	// --------------------

	public void InitData()
	{
		// cfg
		var cfgProxy = (ConfigProxy)AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME);

		// Product list
		Product.Clear();
		// Filter is cleared before the product and store loops because those loops add promotion
		// banners to it through AddStoreActivityTypeInfo; clearing it later would drop them.
		Filter.Clear();
		int i = 0;
		foreach (KeyValuePair<string, ProductCfgVo> _pair in cfgProxy.Cfg.Product.list)
		{
			ProductCfgVo _cfg = _pair.Value;
			Product.Add(_cfg, CheckProductItemSate(_cfg));

			// Prices are matched to products by position in the config enumeration, so Price must
			// be filled before InitData runs; with three products and two prices, the third
			// product gets "error".
			if (Price.Count > i)
			{
				_cfg.price = Price[i];
			}
			else
			{
				_cfg.price = "error";
			}

			i++;
		}

		// store list
		Vip.Clear();
		Common.Clear();
		// vip_only decides the tab. Each item also gets its preferential state, which reads
		// UserProxy's vip level, so the user info must be current.
		foreach (KeyValuePair<string, StoreCfgVo> _pair in cfgProxy.Cfg.Store.list)
		{
			StoreCfgVo _cfg = _pair.Value;
			if (_cfg.vip_only)
			{
				Vip.Add(_cfg, CheckStoreActivityType(_cfg));
			}
			else
			{
				Common.Add(_cfg, CheckStoreActivityType(_cfg));
			}
		}

		// filter list
		var activityProxy = (ActivityProxy)AppFacade.Instance.RetrieveProxy(ActivityProxy.NAME);
		List<StoreActivityInfo> activieList = activityProxy.GetStoreActivieList();
		Debug.LogFormat("--- activieList :{0}", activieList.Count);
		// Activity entries are appended after the generated banners and do not go through
		// CheckFilterExist.
		foreach (StoreActivityInfo vo in activieList)
		{
			Filter.Add(vo);
		}
	}

	// --------------------

	public void SendPurchaseGet()
	{
		// ProductsInfo feeds StoreUtil.GetGem(ProductCfgVo) and GetMonthCardProductId; until this
		// response arrives those return the config gem and 0.
		NetHelper.Instance.Send<PurchaseGetRes>(enServerType.Hall, "purchaseGet", null, delegate (PurchaseGetRes res) {
			ProductsInfo = res.result.products;
			Debug.Log("------ SendPurchaseGet count : " + ProductsInfo.Count);
		});
	}

	public void SendPurchaseStart(ProductCfgVo vo)
	{
		var req = new PurchaseStartReq();
		req.id = vo.id;
		req.channel = "touch";
		// The server answers with an order id (pid), which is passed to the SDK together with the
		// product's Google Play id to start the platform purchase.
		NetHelper.Instance.Send<PurchaseStartRes>(enServerType.Hall, "purchaseStart", req, delegate (PurchaseStartRes res) {
			Debug.Log("----pid: " + res.result.pid + "");

			// android googlePlay code
			SdkManager.PurchaseStart(vo.channel.touch.google_play, res.result.pid + "");
		});
	}

	/// <summary>
	/// Confirms an order by its pid after the platform purchase.
	/// </summary>
	public void SendPurchaseComplete(int pid)
	{
		var req = new PurchaseCompleteReq();
		req.pid = pid;
		NetHelper.Instance.Send<PurchaseCompleteRes>(enServerType.Hall, "purchaseComplete", req, delegate (PurchaseCompleteRes res) {
			if (res.result.status == "complete")
			{
				Debug.Log("SendPurchaseComplete id : " + pid);
				string _tip = string.Format("訂單號：{0}, 購買完成。", res.result.id);
				TipsNoticeView.getInstance.ShowTips(_tip);

				UserProxy _proxy = (UserProxy)AppFacade.Instance.RetrieveProxy(UserProxy.NAME);
				_proxy.SendUserGet();

				// The product list is fetched again before the redraw notification because
				// StoreUtil.GetGem(ProductCfgVo) reads the reward extras from ProductsInfo.
				NetHelper.Instance.Send<PurchaseGetRes>(enServerType.Hall, "purchaseGet", null, delegate (PurchaseGetRes res2) {
					ProductsInfo = res2.result.products;
					AppFacade.Instance.SendNotification("view_store_update_prochase_list");
				});
			}
			else
			{
				TipsNoticeView.getInstance.ShowTips("購買未完成。");
				return;
			}
		});
	}

	public void SendBuy(StoreCfgVo vo)
	{
		var req = new StoreBuyReq();
		req.id = vo.id;

		// The result is not inspected here. The view receives the item id paired with the raw
		// result, and the user's info is requested again so the gem balance updates.
		NetHelper.Instance.Send<StoreBuyRes>(enServerType.Hall, "storeBuy", req, delegate (StoreBuyRes res) {
			Debug.Log("SendBuyRes id : " + vo.id);
			UserProxy _proxy = (UserProxy)AppFacade.Instance.RetrieveProxy(UserProxy.NAME);
			_proxy.SendMeImportantInfo();

			KeyValuePair<int, StoreBuyResult> keyVal = new KeyValuePair<int, StoreBuyResult>(vo.id, res.result);
			AppFacade.Instance.SendNotification("view_store_buy_res", keyVal);
		});
	}

	public void SendStoreInfo(bool bFroceFresh)
	{
		// Cached after the first response, so a second call without force sends nothing.
		if (m_discountPrice != null && !bFroceFresh) return;

		NetHelper.Instance.Send<StoreInfoRes>(enServerType.Hall, "storeInfo", null, delegate(StoreInfoRes res) {
			m_discountPrice = res.result.prices;
		});
	}

	// --------------------

	//充值活动进行状态
	private List<StoreActivityType> CheckProductItemSate(ProductCfgVo vo)
	{
		// Each product gets at most one state, and the month card takes precedence. For example, a
		// product whose gem equals monthCardBaseGem and which has first_double shows MonthCard to
		// a user with no month card and Double to a user who has one.
		var states = new List<StoreActivityType>();
		states.Clear();

		// if month card is exsit, donot show nomal month card ,else show it 
		if (!StoreUtil.ISMonthCard() && vo.gem == StoreUtil.monthCardBaseGem)
		{
			states.Add(StoreActivityType.MonthCard);
			AddStoreActivityTypeInfo(StoreActivityType.MonthCard);
		}
		else if (vo.first_double)
		{
			states.Add(StoreActivityType.Double);
			AddStoreActivityTypeInfo(StoreActivityType.Double);
		}

		return states;
	}

	//购买活动状态
	private List<StoreActivityType> CheckStoreActivityType(StoreCfgVo vo)
	{
		// Returns a single Vip state when StoreUtil.IsPreferential holds for the current user,
		// otherwise an empty list.
		var states = new List<StoreActivityType>();
		states.Clear();

		if (StoreUtil.IsPreferential(vo))
		{
			states.Add(StoreActivityType.Vip);
			AddStoreActivityTypeInfo(StoreActivityType.Vip);
		}
		else
		{
			// do nothing
		}

		return states;
	}

	//添加优惠信息
	private void AddStoreActivityTypeInfo(StoreActivityType type)
	{
		// Each branch adds a banner only if none of that type exists yet, so any number of
		// qualifying products yields one banner per type.
		if (type == StoreActivityType.Double)
		{
			if (!CheckFilterExist(type))
			{
				var vo = new StoreActivityInfo();
				vo.bg = StoreUtil.FILTER_BG_FIRST_DOUBLE;
				vo.day = "";
				vo.desc = "首次購買寶石可獲得雙倍獎勵！";
				vo.title = "首儲雙倍";
				vo.type = type;
				vo.desc = "所有人";
				Filter.Add(vo);
			}
		}
		else if (type == StoreActivityType.MonthCard)
		{
			if (!CheckFilterExist(type))
			{
				var vo = new StoreActivityInfo();
				vo.bg = StoreUtil.FILTER_BG_MONTH_CARD;
				// The day text comes from TimeUtil.GetDaysInMonth at the moment InitData runs.
				vo.day = string.Format("剩余{0}天", TimeUtil.GetDaysInMonth());
				vo.desc = "每月首次購買5$套餐免費獲贈月卡";
				vo.title = "免費月卡";
				vo.type = type;
				vo.desc = "所有人";
				Filter.Add(vo);
			}
		}
		else if (type == StoreActivityType.Vip)
		{
			if (!CheckFilterExist(type))
			{
				var vo = new StoreActivityInfo();
				vo.bg = StoreUtil.FILTER_BG_VIP_GEM_RAISE;
				vo.day = "";
				vo.desc = "首次購買寶石可獲得雙倍獎勵！";
				vo.title = "寶石加碼";
				vo.type = type;
				vo.desc = "VIP特權";
				Filter.Add(vo);
			}
		}
	}

	/// <summary>
	/// Returns true on the first Filter entry of the given type when that type is Activity, Double,
	/// MonthCard or Vip; for any other type the first match returns false.
	/// </summary>
	private bool CheckFilterExist(StoreActivityType type)
	{
		foreach (StoreActivityInfo vo in Filter)
		{
			if (vo.type == type)
			{
				if (type == StoreActivityType.Activity) return true;
				else if (type == StoreActivityType.Double) return true;
				else if (type == StoreActivityType.MonthCard) return true;
				else if (type == StoreActivityType.Vip) return true;
				else return false;
			}
		}
		return false;
	}

	public void SetActivityActivity(List<StoreActivityInfo> activitys)
	{
	}


	/// <summary>
	/// Uses the discounted gem price from the storeInfo table when there is one, otherwise the
	/// config gem; for example, a discount entry of 80 replaces a config price of 100.
	/// </summary>
	public int GetGem(StoreCfgVo cfg)
	{
		var cur = GetDiscountPrice(cfg.id);
		if (cur != null)
		{
			return cur.gem;
		}
		else
		{
			return cfg.gem;
		}
	}

	public StoreDiscountPriceVo GetDiscountPrice(int storeId)
	{
		// Key format: store id 15 is looked up as "store_15".
		string _key = string.Format("store_{0}", storeId);
		if (m_discountPrice == null) return null;
		if (m_discountPrice.ContainsKey(_key))
		{
			return m_discountPrice[_key];
		}
		else
		{
			return null;
		}
	}

	// --------------------

	public List<StoreActivityInfo> Filter { set; get; }
	public Dictionary<StoreCfgVo, List<StoreActivityType>> Vip { set; get; }
	public Dictionary<StoreCfgVo, List<StoreActivityType>> Common { set; get; }
	public Dictionary<ProductCfgVo, List<StoreActivityType>> Product { set; get; }
	/// <summary>
	/// Price strings in product order, read by InitData. This class only creates the empty list.
	/// </summary>
	public List<string> Price { set; get; }
	// package products from purchase
	public Dictionary<string, PurchaseGetProducts> ProductsInfo { set; get; }
}
