/*
 * Sits on an animated prefab (sticker animations). When the animation has played, a fixed time
 * after the object is enabled, it runs CallBack and removes the object.
 */
using UnityEngine;

public class AnimationUtil : MonoBehaviour
{
    const float Duration = 2f;

    public AnimationEndCallBack CallBack;

    float m_time;

    void OnEnable()
    {
        m_time = 0f;
    }

    void Update()
    {
        m_time += Time.deltaTime;
        if (m_time < Duration)
        {
            return;
        }
        enabled = false;
        if (CallBack != null)
        {
            CallBack();
        }
        Destroy(gameObject);
    }
}
