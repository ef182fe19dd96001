/*
 * List cell that shows one country's localized name and flag. Country must be assigned before
 * SetData, and each part is skipped if its child object is absent.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeCountryItemView : MonoBehaviour
{
	public CountryResVo Country;

	public void SetData()
	{
		Text text = GoHelper.Get<Text>(base.transform, "text_hk");
		if (text != null)
		{
			text.text = NativeCache.Instance.GetCountryName(Country.code);
		}
		Image image = GoHelper.Get<Image>(base.transform, "img_hk");
		if (image != null)
		{
			image.sprite = PathUtil.GetFlag(Country.img_name);
		}
	}
}
