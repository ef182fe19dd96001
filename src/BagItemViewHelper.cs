/*
 * Maps an item's type, taken from its type id, to the BagItemView subclass that handles it. The
 * rename card subclass here opens the user-info editing view when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class BagRenameCardView : BagItemView
{
	
    public BagRenameCardView() {}

    public override void OnClickUseBtn()
    {
        Debug.Log("click use btn");
        if (!CanUse()) return;

        // CanUse is sealed to always return true, so the check above never blocks this.
        UIView.ShowUI<ModifyUserInfoView>();
    }

    public sealed override bool CanUse()
    {
        return true;
    }

}

public class BagItemViewHelper
{
    public BagItemViewHelper() {}

    public static BagItemView AddComponent(string typeId, Transform view)
    {
        enItemType itemType = ItemUtil.GetItemType(typeId);
        switch (itemType)
        {
            case enItemType.enItemType_RenameCard:
                GoHelper.Add<BagRenameCardView>(view);
                break;
            case enItemType.enItemType_MonthCard:
                GoHelper.Add<BagMonthCardView>(view);
                break;
            case enItemType.enItemType_Box:
                GoHelper.Add<BagBoxView>(view);
                break;
            case enItemType.enItemType_Normal:
                GoHelper.Add<BagNormalView>(view);
                break;
            case enItemType.enItemType_Sell:
                GoHelper.Add<BagSellView>(view);
                break;
            case enItemType.enItemType_Other:
                GoHelper.Add<BagOtherView>(view);
                break;
            case enItemType.enItemType_DoubleExpCard:
                GoHelper.Add<BagDoubleExpCardView>(view);
                break;
        }
        // A type with no matching case adds nothing, so this returns any BagItemView already on
        // the object, or null.
        return view.GetComponent<BagItemView>();
    }
}
