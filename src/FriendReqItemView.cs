/*
 * Fills one incoming friend-request row from an invitation. The flag, avatar, level and name come
 * from the inviter's profile; the last-seen time comes from the invitation itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class FriendReqItemView : MonoBehaviour
{
	public void InitView(FriendInfoInvitation friend)
	{
		Image flag = GoHelper.Get<Image>(transform, "img_flag");
		if(flag != null) flag.sprite = PathUtil.GetFlag(StringUtil.GetFlagName(friend.inviterProfile.country));
		Image img_head = GoHelper.Get<Image>(transform, "img_head");
        if (img_head != null) 
        {
            Debug.Log(friend.inviterProfile.avatar);
            img_head.sprite = PathUtil.GetAvatar(friend.inviterProfile.avatar);
        }
		Text t_lv = GoHelper.Get<Text>(transform, "txt_lv");
		if(t_lv != null) t_lv.text = "LV." + friend.inviterProfile.level;
		Text t_name = GoHelper.Get<Text>(transform, "txt_name");
		if(t_name != null) t_name.text = friend.inviterProfile.name;
		Text txt_online = GoHelper.Get<Text>(transform, "txt_online");
		if(txt_online != null) txt_online.text = TimeUtil.Timestamp2MialTime(friend.lastDateline);

		Button btn_talk = GoHelper.Get<Button>(transform, "but_talk");
        // Clicking posts the whole invitation, which FriendReqMediator answers with accept.
        btn_talk.onClick.AddListener(() =>
            {
                AppFacade.Instance.SendNotification("VIEW_FRIEND_REQ_SEND_REQ", friend);
            });
	}
}
