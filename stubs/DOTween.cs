// Plain stand-in for DOTween (DG.Tweening), so that the game's scripts run here; not the real library.
// A sequence's steps run one after another in frame time, ticked by DOTween's own object in the scene.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
    public delegate void TweenCallback();

    // one step: m_Begin when it starts, then m_Update with t from 0 to 1 over m_Duration seconds
    public class Tween {
        internal float m_Duration;
        internal Action m_Begin;
        internal Action<float> m_Update;
    }

    public class Sequence {
        private readonly List<Tween> m_Steps = new List<Tween>();
        private int m_Current = -1;
        private float m_Time;

        public Sequence Append(Tween tween) {
            m_Steps.Add(tween);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback) {
            return Append(new Tween { m_Begin = () => callback() });
        }

        public Sequence Play() {
            DOTween.Runner().m_Playing.Add(this);
            return this;
        }

        // true when every step has run
        internal bool Tick(float deltaTime) {
            m_Time += deltaTime;
            for (int i = Math.Max(m_Current, 0); i < m_Steps.Count; i++) {
                var step = m_Steps[i];
                if (i > m_Current) {
                    m_Current = i;
                    if (step.m_Begin != null) step.m_Begin();
                }
                float t = step.m_Duration > 0f ? Math.Min(1f, m_Time / step.m_Duration) : 1f;
                if (step.m_Update != null) step.m_Update(t);
                if (t < 1f) return false;
                m_Time -= step.m_Duration;
            }
            return true;
        }
    }

    public static class DOTween {
        private static DOTweenComponent s_Runner;

        public static Sequence Sequence() {
            return new Sequence();
        }

        internal static DOTweenComponent Runner() {
            if (s_Runner == null) s_Runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            return s_Runner;
        }
    }

    internal class DOTweenComponent : MonoBehaviour {
        internal readonly List<Sequence> m_Playing = new List<Sequence>();

        private void Update() {
            foreach (var sequence in m_Playing.ToArray())
                if (sequence.Tick(Time.deltaTime)) m_Playing.Remove(sequence);
        }
    }

    public static class ShortcutExtensions {
        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration) {
            float from = 0f;
            return new Tween {
                m_Duration = duration,
                m_Begin = () => from = target.color.a,
                m_Update = t => {
                    var color = target.color;
                    color.a = from + (endValue - from) * t;
                    target.color = color;
                }
            };
        }
    }
}
