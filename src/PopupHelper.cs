/*
 * Open and close animations of popup contents: Popup grows the node from nothing to full size,
 * Fade shrinks it away. The callback always runs at the end, at once when there is no node.
 */
using UnityEngine;
using DG.Tweening;

public class PopupHelper
{
    const float Duration = 0.2f;

    public static void Popup(Transform node, TweenCallback callback = null)
    {
        if (node == null)
        {
            Call(callback);
            return;
        }
        node.localScale = Vector3.zero;
        node.DOScale(Vector3.one, Duration).SetEase(Ease.InOutQuad).OnComplete(() =>
        {
            Call(callback);
        });
    }

    public static void Fade(Transform node, TweenCallback callback = null)
    {
        if (node == null)
        {
            Call(callback);
            return;
        }
        node.DOScale(Vector3.zero, Duration).SetEase(Ease.InOutQuad).OnComplete(() =>
        {
            // Full size again for the next time the node shows without a Popup.
            node.localScale = Vector3.one;
            Call(callback);
        });
    }

    static void Call(TweenCallback callback)
    {
        if (callback != null)
        {
            callback();
        }
    }
}
