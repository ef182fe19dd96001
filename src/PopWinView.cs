/*
 * Shows the round winner as a popup. PopWinViewData carries the winner and a callback. Active
 * fills in the avatar, name and title, then waits 1.2 seconds, moves the panel up over 0.5
 * seconds, hides it, and calls the callback one second later. If the data, winner or callback is
 * missing, nothing is filled in or animated and the callback never runs.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public delegate void PopWinViewCallback();

public class PopWinViewData
{
    public AllMovePlayer WinPlayer { get; set; }
    public PopWinViewCallback Callback { get; set; }
}

//游戏结算界面，头像滑出，踢出
public class PopWinView : UIView
{
    /// <summary>
    /// A message popup that hides other UI, loaded from the "UIResultPopWin" game UI path.
    /// </summary>
    public PopWinView()
        : base(UIType.PopMsg, UIMode.HideOther, UICollider.None)
	{
        uiPath = PathUtil.GetGameUIPath("UIResultPopWin");
	}

    Image m_avatar;
    Text m_name;
    Image m_title;

    public override void Awake( GameObject go )
	{
        base.Awake(go);

        m_avatar = GoHelper.Get<Image>(transform, "img_avatar");

        m_name = GoHelper.Get<Text>(transform, "txt_name");
        m_title = GoHelper.Get<Image>(transform, "img_title");
	}

    public override void Active()
    {
        base.Active();

        PopWinViewData tempData = this.data as PopWinViewData;
        AllMovePlayer winPlayer = null;
        PopWinViewCallback callback = null;

        if (tempData != null)
        {
            winPlayer = tempData.WinPlayer;
            callback = tempData.Callback;
        }

        if (winPlayer == null || callback == null)
        {
            return;
        }

        //数据
        if (m_avatar != null)
        {
            m_avatar.sprite = PathUtil.GetAvatar(winPlayer.profile.avatar);
        }

        if (m_name != null)
        {
            m_name.text = winPlayer.profile.name;
        }

        if (m_title != null)
        {
            bool hasTitle = winPlayer.profile.title != 0;
            m_title.gameObject.SetActive(hasTitle);
            if (hasTitle)
            {
                var imgName = Singleton<NativeCache>.Instance.GetImgName(winPlayer.profile.title);
                m_title.sprite = PathUtil.GetImage(imgName);
            }
        }

        //动画
        var sequence = DOTween.Sequence();
        // Prepending to an empty sequence gives a 1.2 second pause before the move.
        sequence.PrependInterval(1.2f);
        sequence.Append(
           transform.DOMoveY(1, 0.5f).SetRelative(true).SetEase(Ease.InOutQuad)
        );
        sequence.OnComplete(() =>
        {
            // Hide runs right after the move, while this separate one-second sequence keeps
            // running and calls the callback after the panel is hidden.
            var inSeq = DOTween.Sequence();
            inSeq.AppendInterval(1.0f);
            inSeq.OnComplete(() => 
            {
                callback();

                // Clears the captured locals so this closure keeps no reference to the winner or
                // the callback.
                winPlayer = null;
                callback = null;
            });
           
            Hide();
        });
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Hide()
    {
        base.Hide();
    }
}
