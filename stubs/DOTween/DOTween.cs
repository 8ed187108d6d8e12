// Stand-in for DOTween: tweens move their value as the frames run; manual-update tweens move only
// through DOTween.ManualUpdate.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum UpdateType { Normal, Late, Fixed, Manual }
    public enum Ease { Unset, Linear, OutQuad, InOutElastic }

    public class Tween
    {
        public bool active = true;
        public bool playedOnce;
        public float position;
        internal float m_Duration, m_Delay, m_Elapsed;
        internal UpdateType m_UpdateType = UpdateType.Normal;
        internal bool m_IgnoreTimeScale;
        internal Ease m_Ease = Ease.OutQuad;
        internal bool m_Complete;
        internal Action m_OnStart;
        internal Action<float> m_Apply;

        /// <summary> Moves the tween on by _DeltaTime and answers the time it did not use. </summary>
        internal virtual float Advance(float _DeltaTime)
        {
            if (m_Complete) return _DeltaTime;
            m_Elapsed += _DeltaTime;
            if (m_Elapsed < m_Delay) return 0f;
            if (!playedOnce) { playedOnce = true; m_OnStart?.Invoke(); }
            float l_Time = m_Elapsed - m_Delay;
            position = Mathf.Min(l_Time, m_Duration);
            m_Apply?.Invoke(Evaluate(m_Duration <= 0f ? 1f : position / m_Duration));
            if (l_Time < m_Duration) return 0f;
            m_Complete = true;
            active = false;
            return l_Time - m_Duration;
        }

        float Evaluate(float _T)
        {
            switch (m_Ease)
            {
                case Ease.Linear: return _T;
                case Ease.InOutElastic:
                    if (_T <= 0f || _T >= 1f) return _T;
                    float l_C = 2f * Mathf.PI / 4.5f;
                    return _T < 0.5f ? -(Mathf.Pow(2f, 20f * _T - 10f) * Mathf.Sin((20f * _T - 11.125f) * l_C)) / 2f
                                     : Mathf.Pow(2f, -20f * _T + 10f) * Mathf.Sin((20f * _T - 11.125f) * l_C) / 2f + 1f;
                default: return 1f - (1f - _T) * (1f - _T);
            }
        }
    }

    public class Tweener : Tween { }

    public class Sequence : Tween
    {
        internal readonly List<Tween> m_Tweens = new List<Tween>();

        internal override float Advance(float _DeltaTime)
        {
            // A sequence's own delay is never read, so SetDelay on a Sequence has no effect in
            // this stub, unlike DOTween, which delays the sequence's start.
            if (m_Complete) return _DeltaTime;
            if (!playedOnce) playedOnce = true;
            float l_Left = _DeltaTime;
            foreach (Tween l_Tween in m_Tweens)
            {
                if (l_Tween.m_Complete) continue;
                l_Left = l_Tween.Advance(l_Left);
                if (!l_Tween.m_Complete) break;
            }
            position += _DeltaTime - l_Left;
            if (m_Tweens.All(_T => _T.m_Complete)) { m_Complete = true; active = false; }
            return m_Complete ? l_Left : 0f;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();

        static DOTween() { Engine.AddFrameUpdater(() => Update(UpdateType.Normal, Time.deltaTime, Time.unscaledDeltaTime)); }

        internal static T Add<T>(T _Tween) where T : Tween { s_Tweens.Add(_Tween); return _Tween; }
        internal static void Remove(Tween _Tween) { s_Tweens.Remove(_Tween); }

        public static Sequence Sequence() => Add(new Sequence());
        public static void ManualUpdate(float _DeltaTime, float _UnscaledDeltaTime) { Update(UpdateType.Manual, _DeltaTime, _UnscaledDeltaTime); }
        /// <summary>
        /// Returns nothing and has no complete option in this stub, whereas DOTween's KillAll
        /// returns the number of tweens killed.
        /// </summary>
        public static void KillAll() { foreach (Tween l_Tween in s_Tweens) l_Tween.active = false; s_Tweens.Clear(); }

        static void Update(UpdateType _Type, float _DeltaTime, float _UnscaledDeltaTime)
        {
            // All non-manual tweens advance here with the per-frame delta, unlike DOTween, which
            // steps Fixed tweens in FixedUpdate and Late tweens in LateUpdate.
            foreach (Tween l_Tween in s_Tweens.Where(_T => (_T.m_UpdateType == UpdateType.Manual) == (_Type == UpdateType.Manual)).ToList())
            {
                l_Tween.Advance(l_Tween.m_IgnoreTimeScale ? _UnscaledDeltaTime : _DeltaTime);
                if (l_Tween.m_Complete) s_Tweens.Remove(l_Tween);
            }
        }
    }

    public static class TweenExtensions
    {
        public static bool IsComplete(this Tween _Tween) => _Tween.m_Complete;
        public static int CompletedLoops(this Tween _Tween) => _Tween.m_Complete ? 1 : 0;
    }

    public static class TweenSettingsExtensions
    {
        public static T SetUpdate<T>(this T _Tween, UpdateType _Type, bool _IsIndependentUpdate = false) where T : Tween
        {
            _Tween.m_UpdateType = _Type;
            _Tween.m_IgnoreTimeScale = _IsIndependentUpdate;
            return _Tween;
        }
        public static T SetDelay<T>(this T _Tween, float _Delay) where T : Tween { _Tween.m_Delay = _Delay; return _Tween; }
        public static T SetEase<T>(this T _Tween, Ease _Ease) where T : Tween { _Tween.m_Ease = _Ease; return _Tween; }

        /// <summary> The appended tween now plays inside the sequence, after the ones before it. </summary>
        public static Sequence Append(this Sequence _Sequence, Tween _Tween)
        {
            DOTween.Remove(_Tween);
            _Sequence.m_Tweens.Add(_Tween);
            _Sequence.m_Duration += _Tween.m_Delay + _Tween.m_Duration;
            return _Sequence;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform _Transform, Vector3 _End, float _Duration)
        {
            Vector3 l_Start = Vector3.zero;
            Tweener l_Tween = new Tweener { m_Duration = _Duration };
            l_Tween.m_OnStart = () => l_Start = _Transform.localPosition;
            l_Tween.m_Apply = _T => { if (_Transform) _Transform.localPosition = Vector3.Lerp(l_Start, _End, _T); };
            return DOTween.Add(l_Tween);
        }

        public static Tweener DOMoveX(this Transform _Transform, float _End, float _Duration)
        {
            float l_Start = 0f;
            Tweener l_Tween = new Tweener { m_Duration = _Duration };
            l_Tween.m_OnStart = () => l_Start = _Transform.position.x;
            l_Tween.m_Apply = _T =>
            {
                if (!_Transform) return;
                Vector3 l_Position = _Transform.position;
                l_Position.x = l_Start + (_End - l_Start) * _T;
                _Transform.position = l_Position;
            };
            return DOTween.Add(l_Tween);
        }
    }
}
