/*
 * Fills one sticker item with an icon, a label and a row of stars. Both StickerPreviewView and
 * StickerUnlockView call SetData, once per slot from 1 to 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class StickerSmilieItemView : MonoBehaviour
{
    public StickerSmilieItemView()
    {

    }

    public void SetData(int i, StickerInfoVo info, bool IsMoreStar)
    {
        //表情
        Image img_icon = GoHelper.Get<Image>(this.transform, "img_icon");
        if (img_icon != null)
        {
            // The slot index selects the icon frame for this sticker.
            img_icon.sprite = StickerUtil.GetGameIconSprite(info.stickerId, i);
        };
        //描述
        Text txt_desc = GoHelper.Get<Text>(this.transform, "txt_desc");
        if (txt_desc != null)
        {
            string strName = string.Empty;
            switch (i)
            {
                case 1:
                    strName = "喜";
                    break;
                case 2:
                    strName = "怒";
                    break;
                case 3:
                    strName = "哀";
                    break;
                case 4:
                    strName = "驚訝";
                    break;
                // An index outside 1 to 4 gets the fifth label.
                default:
                    strName = "鄙視";
                    break;
            }

            txt_desc.text = strName;
        }

        //星级
        Transform pan_level = GoHelper.Get<Transform>(this.transform, "pan_level");
        if (pan_level != null)
        {
            // Old stars are removed first, so repeated SetData calls replace the stars instead of
            // adding to them.
            GoHelper.ClearChild(pan_level);
            int level = info.level;
            if (IsMoreStar)
            {
                // For a preview of the next level one extra star is shown, e.g. level 2 shows 3
                // stars. A level of 0 or below shows no stars.
                level++;
            }

            for (int n = 0; n < level; n++)
            {
                GameObject star = PathUtil.GetHallItem("item_level_star_mini");
                star.transform.transform.SetParent(pan_level);
                star.transform.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                star.transform.transform.localPosition = Vector3.zero;
            }
        }
    }
}
