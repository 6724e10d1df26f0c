// Stand-in for DOTween (DG.Tweening), the tweening library: float tweens that move linearly from
// their start to their end over the duration, stepped each frame by one hidden behaviour.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal float _elapsed;
        internal float _duration;
        internal bool _unscaled;
        internal bool _playing = true;
        internal Action _onUpdate;
        internal Action _onComplete;
        internal Action<float> _step = t => { };

        internal void Update(float deltaTime)
        {
            _elapsed += deltaTime;
            float t = _duration <= 0 ? 1 : Mathf.Clamp01(_elapsed / _duration);
            _step(t);
            _onUpdate?.Invoke();
            if (t >= 1)
            {
                _playing = false;
                _onComplete?.Invoke();
            }
        }
    }

    public class Tweener : Tween
    {
    }

    public static class DOTween
    {
        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) =>
            To(setter, getter(), endValue, duration);

        public static Tweener To(Action<float> setter, float startValue, float endValue, float duration)
        {
            var tween = new Tweener { _duration = duration, _step = t => setter(Mathf.Lerp(startValue, endValue, t)) };
            return TweenRunner.Add(tween);
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, Action callback, bool ignoreTimeScale = true) =>
            TweenRunner.Add(new Tween { _duration = delay, _unscaled = ignoreTimeScale, _onComplete = callback });
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// Safe on a tween that is still null.
        /// </summary>
        public static void Kill(this Tween t)
        {
            if (t != null)
                t._playing = false;
        }

        public static bool IsPlaying(this Tween t) => t._playing;
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// True: the tween runs on unscaled time, so it goes on while the game is paused.
        /// </summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t._unscaled = isIndependentUpdate;
            return t;
        }

        public static T OnUpdate<T>(this T t, Action action) where T : Tween
        {
            t._onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, Action action) where T : Tween
        {
            t._onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration);
    }

    internal class TweenRunner : MonoBehaviour
    {
        static TweenRunner _runner;
        readonly List<Tween> _tweens = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            if (_runner == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                _runner = go.AddComponent<TweenRunner>();
            }
            _runner._tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            foreach (var tween in _tweens.ToArray())
                if (tween._playing)
                    tween.Update(tween._unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
            _tweens.RemoveAll(t => !t._playing);
        }
    }
}
