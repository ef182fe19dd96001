/*
 * Sits on a particle effect and removes it once it has played, a fixed time after it is enabled.
 */
using UnityEngine;

public class ParticleAutoDestroyHelper : MonoBehaviour
{
    const float Duration = 3f;

    float m_time;

    void OnEnable()
    {
        m_time = 0f;
    }

    void Update()
    {
        m_time += Time.deltaTime;
        if (m_time >= Duration)
        {
            Destroy(gameObject);
        }
    }
}
