/*
 * Shows one reward in a small slot. A title reward shows only its title image; any other reward
 * shows its icon and a count.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemMiniItemView : MonoBehaviour
{
    private RewardVo m_rewardVo;

    /// <summary>
    /// Does nothing until Vo is set, so the caller must set Vo before calling this. The title image
    /// name comes from NativeCache by type id, and other rewards get their icon through the same
    /// lookup BagView uses.
    /// </summary>
    public void SetData()
    {
        if (m_rewardVo == null)
        {
            return;
        }

        Transform itemNode = transform.Find("node_item");
        Transform titleNode = transform.Find("img_play_title");

        if (m_rewardVo.type == ItemConst.RewardType_Title)
        {
            itemNode.gameObject.SetActive(false);
            titleNode.gameObject.SetActive(true);

            Image title = titleNode.GetComponent<Image>();
            string titleName = Singleton<NativeCache>.Instance.GetImgName(m_rewardVo.typeId);
            title.sprite = PathUtil.GetTitle(titleName);
        }
        else
        {
            itemNode.gameObject.SetActive(true);
            titleNode.gameObject.SetActive(false);

            // The count is shown as × followed by the quantity, for example ×5.
            Text num = itemNode.Find("num").GetComponent<Text>();
            if (num != null)
            {
                itemNode.Find("num").GetComponent<Text>().text = "×" + this.Vo.quantity;
            }

            ItemGeneralVo vo = ItemUtil.GetItemGeneralVo(ObjectUtil.RewardVo2RewardCfgVo(Vo));
            if (vo != null)
            {
                Image icom = GoHelper.Get<Image>(itemNode, "icom");
                if (icom)
                {
                    icom.sprite = vo.GetIconSprite();
                }
            }
        }
    }

    public RewardVo Vo
    {
        get
        {
            return this.m_rewardVo;
        }
        set
        {
            this.m_rewardVo = value;
        }
    }
}
