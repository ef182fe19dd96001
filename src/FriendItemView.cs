/*
 * Fills one friend row from a BriefUserInfoVo with flag, avatar, level, name and last-seen time,
 * skipping any child that is not found.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class FriendItemView : MonoBehaviour
{
	public void InitView(BriefUserInfoVo friend)
	{
		Image flag = GoHelper.Get<Image>(transform, "img_flag");
		if(flag != null) flag.sprite = PathUtil.GetFlag(StringUtil.GetFlagName(friend.country));
		Image img_head = GoHelper.Get<Image>(transform, "img_head");
		if(img_head != null) img_head.sprite = PathUtil.GetAvatar(friend.avatar);
		Text t_lv = GoHelper.Get<Text>(transform, "txt_lv");
		if(t_lv != null) t_lv.text = "LV." + friend.level;
		Text t_name = GoHelper.Get<Text>(transform, "txt_name");
		if(t_name != null) t_name.text = friend.name;
		Text txt_online = GoHelper.Get<Text>(transform, "txt_online");
		if(txt_online != null) txt_online.text = TimeUtil.Timestamp2MialTime(friend.lastDateline);
		Toggle tog_btn = GoHelper.Get<Toggle>(transform, "tog_bg");
        if (tog_btn)
            tog_btn.onValueChanged.AddListener((isOn) =>
                {
                    // Each toggle change posts the row's on/off state paired with the friend's
                    // uid, so a listener of this notification can track which uids are selected.
                    AppFacade.Instance.SendNotification("VIEW_FRIEND_DEL_SELECT", new KeyValuePair<bool, int>(isOn, friend.uid));
                });
	}
}
