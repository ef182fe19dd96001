// Plain stand-in for DOTween: Tween, Tweener, Sequence, DOTween (the running list, ticked on the
// engine's frame clock). Values move linearly over the real duration; callbacks run at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // The eases the game names; every tween here runs linearly.
    public enum Ease
    {
        InOutQuad = 7,
        InOutQuint = 16
    }

    public abstract class Tween
    {
        internal object m_Target;
        internal bool m_Relative;
        internal TweenCallback m_OnComplete;
        internal bool m_Active = true;
        internal bool m_Nested;
        internal bool m_Started;
        internal float m_CreatedAt = Time.realtimeSinceStartup;

        internal abstract float Duration { get; }

        internal virtual void Begin()
        {
        }

        internal abstract void Render(float local);

        // Moves to a time since the tween began; completes at the end.
        internal void Goto(float time)
        {
            if (!m_Active) return;
            if (m_Target is UnityEngine.Object o && o == null)
            {
                m_Active = false;
                return;
            }
            if (time < 0f) return;
            if (!m_Started)
            {
                m_Started = true;
                Begin();
            }
            float d = Duration;
            bool end = d <= 0f || time >= d;
            Render(end ? d : time);
            if (end && m_Active)
            {
                m_Active = false;
                DOTween.Safe(m_OnComplete);
            }
        }

        internal void KillTween(bool complete)
        {
            if (!m_Active) return;
            if (complete) Goto(Duration);
            m_Active = false;
        }
    }

    public sealed class Tweener : Tween
    {
        private readonly Func<Vector3> m_Get;
        private readonly Action<Vector3> m_Set;
        private readonly Vector3 m_EndValue;
        private readonly int m_Axis;
        private readonly float m_Duration;
        private Vector3 m_From;
        private Vector3 m_To;

        // axis: -1 all, 0 x, 1 y, 2 z.
        internal Tweener(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration, int axis)
        {
            m_Target = target;
            m_Get = getter;
            m_Set = setter;
            m_EndValue = endValue;
            m_Duration = duration;
            m_Axis = axis;
            DOTween.Add(this);
        }

        internal override float Duration
        {
            get { return m_Duration; }
        }

        internal override void Begin()
        {
            m_From = m_Get();
            Vector3 to = m_Relative ? m_From + m_EndValue : m_EndValue;
            if (m_Axis >= 0)
            {
                Vector3 v = m_From;
                if (m_Axis == 0) v.x = to.x;
                else if (m_Axis == 1) v.y = to.y;
                else v.z = to.z;
                to = v;
            }
            m_To = to;
        }

        internal override void Render(float local)
        {
            float p = m_Duration <= 0f ? 1f : Mathf.Clamp01(local / m_Duration);
            m_Set(m_From + (m_To - m_From) * p);
        }
    }

    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public float At;
            public Tween Tween;
        }

        // In order of position: tweens are only appended.
        private readonly List<Item> m_Items = new List<Item>();
        private float m_Duration;

        internal Sequence()
        {
            DOTween.Add(this);
        }

        internal override float Duration
        {
            get { return m_Duration; }
        }

        internal override void Render(float local)
        {
            foreach (Item item in m_Items.ToArray())
            {
                if (item.At > local) break;
                item.Tween.Goto(local - item.At);
            }
        }

        internal void AppendTween(Tween t)
        {
            if (t == null) return;
            DOTween.Adopt(t);
            m_Items.Add(new Item { At = m_Duration, Tween = t });
            m_Duration += t.Duration;
        }

        internal void AddInterval(float interval, bool prepend)
        {
            if (prepend)
            {
                foreach (Item item in m_Items) item.At += interval;
            }
            m_Duration += interval;
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> s_Running = new List<Tween>();
        private static bool s_Hooked;

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        // Kills the running tweens of that target; with complete they jump to the end first.
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in s_Running.ToArray())
            {
                if (t.m_Active && !t.m_Nested && targetOrId != null && ReferenceEquals(t.m_Target, targetOrId))
                {
                    t.KillTween(complete);
                    count++;
                }
            }
            return count;
        }

        internal static void Add(Tween t)
        {
            if (!s_Hooked)
            {
                s_Hooked = true;
                Engine.OnFrame += Tick;
            }
            s_Running.Add(t);
        }

        // A tween put into a sequence is played by the sequence.
        internal static void Adopt(Tween t)
        {
            t.m_Nested = true;
            s_Running.Remove(t);
        }

        private static void Tick()
        {
            float now = Time.time;
            foreach (Tween t in s_Running.ToArray())
            {
                if (t.m_Active && !t.m_Nested) t.Goto(Math.Max(0f, now - t.m_CreatedAt));
            }
            s_Running.RemoveAll(t => !t.m_Active || t.m_Nested);
        }

        internal static void Safe(TweenCallback callback)
        {
            if (callback == null) return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
