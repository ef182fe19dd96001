/*
 * Drives the item-sell panel from two notifications whose body is an item type paired with a
 * count. The init notification checks the item's config and fills the view with its name, icon,
 * rarity and unit price. The click notification sends a sale request through the item proxy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BagItemSellMediator : Mediator
{
	public const string NAME = "BagItemSellMediator";
	public BagItemSellMediator(BagItemSellView view) : base(NAME, view)
	{
	}

	private BagItemSellView View
	{
		get { return (BagItemSellView)ViewComponent; }
	}

	public override void OnRegister()
	{
		base.OnRegister();

	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> alist = new List<string>();
		alist.Add("ui_bag_sell_view_init");
		alist.Add("ui_bag_sell_click");
		return alist;
	}

	public override void HandleNotification(INotification noti)
	{
		switch (noti.Name) {
			case "ui_bag_sell_view_init":
				SetData((KeyValuePair<string, int>)noti.Body);
				break;
			case "ui_bag_sell_click":
				OnSellClick((KeyValuePair<string, int>)noti.Body);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Here the pair's value is the count the player holds. Each of the three guards below logs and
	/// returns, leaving the view as it was. On success the selector starts at 1, so selling one
	/// item is the default.
	/// </summary>
	private void SetData(KeyValuePair<string, int> itemData)
	{
		string itemType = itemData.Key;
		int itemCount = itemData.Value;

		ConfigProxy proxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
		ItemCfgVo itemCfg = proxy.GetItem(itemType);
		if (itemCfg == null) {
			Debug.LogFormat("丟失配置 Item TypeId = {0}", itemType);
			return;
		}
		if (!itemCfg.can_sell) {
			Debug.LogFormat("該物品不可售賣 Item TypeId = {0}", itemType);
			return;
		}
		if (itemCfg.coin <= 0) {
			Debug.LogFormat("該物品售價為0 Item TypeId = {0}", itemType);
			return;
		}
		string itemName = ItemUtil.GetName(itemType);
		Sprite itemSprite = ItemUtil.GetItemSprite(itemType);
		enQuality itemQ = (enQuality)itemCfg.rarity;
		this.View.SetItemInfo(itemName, itemSprite, itemQ);

		this.View.SetSellInfo(itemCfg.coin, itemCount);

		this.View.SetSelectNum(1);
	}

	private void OnSellClick(KeyValuePair<string, int> itemData)
	{
		string itemType = itemData.Key;
		int itemCount = itemData.Value;

		// Here the pair's value is the chosen count, so a selection of 0 or less is dropped before
		// any request is sent.
		if (itemCount <= 0) {
			Debug.Log("Sell Error, select num = 0");
			return;
		}
		ItemProxy proxy = AppFacade.Instance.RetrieveProxy(ItemProxy.NAME) as ItemProxy;
		proxy.SendItemSell(itemType, itemCount);
	}
}
