/*
 * Static helpers that combine config with UserProxy and StoreProxy state. They provide the
 * month-card and VIP-preferential checks behind the promotion states, gem totals for products and
 * store items, and lookups in the purchase product list.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreUtil
{
	public static int monthCardBaseGem = 1200;
	public static int gemPreferentialVipLevel = 3;
	public static int preferentialVipLevel = 8;

	public static string FILTER_BG_FIRST_DOUBLE = "bam_10";
	public static string FILTER_BG_MONTH_CARD = "bam_18";
	public static string FILTER_BG_VIP_GEM_RAISE = "bam_11";

	public static bool ISMonthCard()
	{
		var _proxy = (UserProxy)AppFacade.Instance.RetrieveProxy(UserProxy.NAME);
		// Any positive monthCardEndDateline counts as having a month card.
		if (_proxy != null && _proxy.UserInfo.monthCardEndDateline > 0)
		{
			return true;
		}
		return false;
	}

	public static bool IsPreferential(StoreCfgVo vo)
	{
		var userProxy = (UserProxy)AppFacade.Instance.RetrieveProxy(UserProxy.NAME);
		if (userProxy != null)
		{
			RewardCfgVo reward = null;
			// Only the first reward decides, and an item with no rewards is never preferential.
			if (vo.store_product.Count > 0)
			{
				reward = vo.store_product[0];
			}
			if (reward == null)
			{
				return false;
			}
			int vip = userProxy.UserInfo.vip;
			// A gem reward qualifies at gemPreferentialVipLevel and any other reward at
			// preferentialVipLevel. With the values above, vip 5 qualifies for a gem item but not
			// for any other item.
			if (ItemUtil.IsGem(reward.type, reward.type_id) && vip >= StoreUtil.gemPreferentialVipLevel)
			{
				return true;
			}
			else if (vip >= StoreUtil.preferentialVipLevel)
			{
				return true;
			}
		}
		return false;
	}

	public static int GetGem(ProductCfgVo cfg)
	{
		int gem = 0;
		PurchaseGetProducts pg = GetPurchaseProductsInfo(cfg.id);
		if (pg != null)
		{
			foreach (RewardVo vo in pg.reward)
			{
				// Adds purchase rewards of type "currency" with type id 2 to the config gem; for
				// example, config 1200 plus one such reward of 120 gives 1320.
				if (vo.type == "currency" && vo.typeId == 2)
				{
					gem += vo.quantity;
				}
			}
		}
		return cfg.gem + gem;
	}

	/// <summary>
	/// Goes through the StoreProxy instance so that discount prices apply.
	/// </summary>
	public static int GetGem(StoreCfgVo cfg)
	{
		var storeProxy = (StoreProxy)AppFacade.Instance.RetrieveProxy(StoreProxy.NAME);
		return storeProxy.GetGem(cfg);
	}

	public static PurchaseGetProducts GetPurchaseProductsInfo(int id)
	{
		var storeProxy = (StoreProxy)AppFacade.Instance.RetrieveProxy(StoreProxy.NAME);
		Dictionary<string, PurchaseGetProducts> products = storeProxy.ProductsInfo;
		if (products == null)
		{
			return null;
		}

		// Searches linearly on each product's id field; the dictionary keys are not used.
		foreach (KeyValuePair<string, PurchaseGetProducts> pair in products)
		{
			if (pair.Value.id == id)
			{
				return pair.Value;
			}
		}

		return null;
	}

	public static int GetMonthCardProductId()
	{
		var storeProxy = (StoreProxy)AppFacade.Instance.RetrieveProxy(StoreProxy.NAME);
		var products = storeProxy.ProductsInfo;
		if (products == null)
		{
			return 0;
		}
		// Returns the id of the first product stamped "month_card", or 0 when no product matches
		// or the list has not been loaded.
		foreach (var pair in products)
		{
			foreach (string stamp in pair.Value.stamp)
			{
				if (stamp == "month_card")
				{
					return pair.Value.id;
				}
			}
		}
		return 0;
	}

}
