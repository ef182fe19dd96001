/*
 * Holds the request and response shapes for the hall server's friend routes, plus a FriendProxy
 * that caches friends, pending invitations, recommendations and search results. Each Send method
 * builds a request and sends it through NetHelper to the hall server under a route name. In the
 * callback it updates the cached lists, posts a notification that a mediator turns into a redraw
 * or tip, or both. Mediators read the cached lists directly, so a list drawn right after a send
 * still holds the previous data until the reply arrives.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class FriendVo // 好友资料
{

}

#region 好友列表
[System.Serializable]
public class FriendInfoReq // 请求好友列表数据
{

}

[System.Serializable]
public class FriendInfoRes
{
    public FriendInfoResult result { get; set; }
}

public class FriendInfoResult
{
    public List<BriefUserInfoVo> friends { get; set; }
    public List<FriendInfoInvitation> invitation { get; set; }
}

[System.Serializable]
public class FriendInfoInvitation
{
    /// <summary>
    /// Profile of the user who sent the invitation; request rows take flag, avatar, level and name
    /// from it.
    /// </summary>
    public BriefUserInfoVo inviterProfile { get; set; }
    /// <summary>
    /// Invitation id, sent back in FriendResReqReq and used by DeleteInvitationItem to drop the
    /// answered entry.
    /// </summary>
    public int id { get; set; }
    public int inviterUid { get; set; }
    public int inviteeUid { get; set; }
    public int dateline { get; set; }
    public int lastDateline { get; set; }
    public string status { get; set; } //邀请状态
}
#endregion


#region 好友邀请
[System.Serializable]
public class FriendInviteReq
{
    public int uid { get; set; }
}


[System.Serializable]
public class FriendInviteRes
{

}
#endregion

#region 好友请求处理
[System.Serializable]
public class FriendResReqReq
{
    public int id { get; set; }
    public string answer { get; set; }
}

[System.Serializable]
public class FriendResReqRes
{
    public int uid { get; set; }
}
#endregion

#region 删除好友
[System.Serializable]
public class FriendDelReq
{
    /// <summary>
    /// Several uids joined into one comma-separated string by SendDel.
    /// </summary>
    public string uids { get; set; }
}

[System.Serializable]
public class FriendDelRes
{

}
#endregion

#region 推荐好友
[System.Serializable]
public class FriendRecommendReq // 请求好友数据
{
}

[System.Serializable]
public class FriendRecommendRes
{
    public List<BriefUserInfoVo> result { get; set; }
}
#endregion

#region 查找好友
[System.Serializable]
public class FriendSearchReq // 请求好友数据
{
    /// <summary>
    /// FriendAddMediator sets "uid" when the query looks numeric and "name" otherwise.
    /// </summary>
    public string type { get; set; } //uid/name;type 查询类型
    public string value { get; set; } //查询条件
}

[System.Serializable]
public class FriendSearchRes
{
    public List<BriefUserInfoVo> result { get; set; }
}
#endregion



public class FriendProxy : Proxy
{
    public static string NAME = "FriendProxy";

    public FriendProxy() : base(NAME)
    {
        // Lists start empty so views can iterate them before any server reply.
        Friends = new List<BriefUserInfoVo>();
        Invitations = new List<FriendInfoInvitation>();
        Recommends = new List<BriefUserInfoVo>();
        SearchUsers = new List<BriefUserInfoVo>();
    }

    public List<BriefUserInfoVo> Friends
    {
        get;
        set;
    }
    public List<FriendInfoInvitation> Invitations
    {
        get;
        set;
    }
    public List<BriefUserInfoVo> Recommends
    {
        get;
        set;
    }
    public List<BriefUserInfoVo> SearchUsers
    {
        get;
        set;
    }

    public void DelFriends(int uid)
    {
        // Changes only the local cache; no request is sent.
        for(int i = 0; i < Friends.Count; i++)
        {
            if(Friends[i].uid == uid)
            {
                Debug.Log("DelFriends uid" + uid);
                Friends.Remove(Friends[i]);
            }
        }
    }

    public void DeleteDelRecommendItem(int uid)
    {
        for(int i = 0; i < Recommends.Count; i++)
        {
            if(Recommends[i].uid == uid)
            {
                Recommends.Remove(Recommends[i]);
            }
        }
    }

    public void DeleteInvitationItem(int id)
    {
        for(int i = 0; i < Invitations.Count; i++)
        {
            if(Invitations[i].id == id)
            {
                Invitations.Remove(Invitations[i]);
            }
        }
    }

    public void DelSearchUser(int uid)
    {
        for(int i = 0; i < SearchUsers.Count; i++)
        {
            if(SearchUsers[i].uid == uid)
            {
                SearchUsers.Remove(SearchUsers[i]);
            }
        }
    }

    public void OnRecv(FriendInfoRes res)
    {
        // A missing field in the reply keeps the previous list; a present one replaces the cached
        // list object itself.
        if(res.result.friends != null)
        {
            Friends = res.result.friends;            
        }

        if(res.result.invitation != null)
        {
            Invitations = res.result.invitation;
            Debug.Log("-------------- Invitations count" + Invitations.Count);
        }
    }

    public void SendInfo()
    {
        FriendInfoReq req = new FriendInfoReq();
        NetHelper.Instance.Send<FriendInfoRes>(enServerType.Hall, "friendInfo", req, (FriendInfoRes res) =>
            {
                OnRecv(res);
                // Posted after OnRecv, so any listener reads the updated lists.
                AppFacade.Instance.SendNotification("VIEW_SOCIAL_UPDATE_FRIEND_LIST");
            });
    }

    public void SendInvite(BriefUserInfoVo friend)
    {
        FriendInviteReq req = new FriendInviteReq();
        req.uid = friend.uid;
        NetHelper.Instance.Send<FriendInviteRes>(enServerType.Hall, "friendInvite", req, (FriendInviteRes res) =>
            {
                // The invited user is passed back so the add mediator can name them in the success
                // tip.
                AppFacade.Instance.SendNotification("VIEW_FRIEND_ADD_SEND_ADD_RES", friend);
            });
    }

    public void SendAccept(int uid)
    {
        FriendResReqReq req = new FriendResReqReq();
        // The value goes into the invitation id field with the answer fixed to accept; the reply
        // triggers a full friend-info refresh.
        req.id = uid;
        req.answer = "accept";
        NetHelper.Instance.Send<FriendResReqRes>(enServerType.Hall, "friendRespondRequest", req, (FriendResReqRes res) =>
            {   
                SendInfo();
            });
    }

    public void SendResReq(FriendInfoInvitation friend, string answer)
    {
        FriendResReqReq req = new FriendResReqReq();
        req.id = friend.id;
        req.answer = answer;
        NetHelper.Instance.Send<FriendResReqRes>(enServerType.Hall, "friendRespondRequest", req, (FriendResReqRes res) =>
            {   
                // The friend list is re-requested, then the invitation is passed on so the request
                // mediator can drop it and show a tip.
                SendInfo();

                AppFacade.Instance.SendNotification("VIEW_FRIEND_REQ_SEND_REQ_RES", friend);
            });
    }

    public void SendDel(List<string> uids)
    {
        FriendDelReq req = new FriendDelReq();
        // For example, uids ["12","34"] are sent as "12,34".
        req.uids = string.Join(",", uids.ToArray());
        NetHelper.Instance.Send<FriendDelRes>(enServerType.Hall, "friendDelete", req, (FriendDelRes res) =>
        {
            AppFacade.Instance.SendNotification("VIEW_FRIEND_DEL_SEND_DEL_RES");
        });
    }

    public void SendRecommend()
    {
        FriendRecommendReq req = new FriendRecommendReq();
        NetHelper.Instance.Send<FriendRecommendRes>(enServerType.Hall, "friendRecommend", req, (FriendRecommendRes res) =>
            {
                // A null result leaves the old recommendations in place. No notification is
                // posted, so the new list appears the next time a view is drawn from Recommends.
                if (res.result != null)
                {
                    Recommends = res.result;
                    Debug.Log("-------- SendRecommend count:" + Recommends.Count);
                }
            });
    }

    public void SendSearch(string type, string value)
    {
        Debug.LogFormat("type = {0}, value = {1}", type, value);
        FriendSearchReq req = new FriendSearchReq();
        req.type = type;
        req.value = value;
        NetHelper.Instance.Send<FriendSearchRes>(enServerType.Hall, "friendSearch", req, (FriendSearchRes res) =>
            {
                // The reply list replaces SearchUsers before the notification, so the add mediator
                // draws the new results.
                SearchUsers = res.result;
                AppFacade.Instance.SendNotification("VIEW_FRIEND_ADD_SEND_SEARCH_RES");
            });
    }

}
