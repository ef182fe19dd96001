/*
 * Fills the bankruptcy aid pop-up's two text lines. It listens only for the view's init
 * notification, then reads the aid coin amount and the remaining aid count from the view and
 * formats them into localized templates.
 */
using PureMVC.Interfaces;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BankruptcyAidMediator : Mediator
{
	public new const string NAME = "BankruptcyAidMediator";

	public BankruptcyAidMediator(BankruptcyAidView mainView) : base(NAME, (mainView)) { }

	private BankruptcyAidView View
	{
		get { return (BankruptcyAidView)ViewComponent; }
	}

	public override void OnRegister()
	{
		base.OnRegister();

	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> _notiList = new List<string>();

		_notiList.Add("view_bankruptcy_aid_init");
		return _notiList;
	}

	/// <summary>
	/// 处理事件
	/// </summary>
	/// <param name="noti"></param>
	public override void HandleNotification(INotification noti)
	{
		switch (noti.Name)
		{
			case "view_bankruptcy_aid_init":
				SetInitData();
				break;
		}
	}

	/// <summary>
	/// The init notification carries no body, so values come from the view's data. For example,
	/// data (500, 2) puts 500 into txt_bankrupt_aid and 2 into txt_bankrupt_aid_cnt.
	/// </summary>
	private void SetInitData()
	{
		int aidCoin = View.AidCoin;
		int leftAidCnt = View.LeftAidCnt;
		string aidCoinDesc = string.Format(StringUtil.GetI18nText("txt_bankrupt_aid"), aidCoin);
		string aidCntDesc = string.Format(StringUtil.GetI18nText("txt_bankrupt_aid_cnt"), leftAidCnt);
		View.SetCoinDesc(aidCoinDesc);
		View.SetLeftAidCntDesc(aidCntDesc);
	}
}
