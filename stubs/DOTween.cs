// Stand-in for DOTween, the tweening library: moves, scales and turns of a Transform over time, eases and
// sequences, played each frame from a hidden MonoBehaviour kept across scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only three eases exist here; DOTween itself offers many more.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad }

    /// <summary>
    /// Drives the axes of a Transform value that 'mask' marks from their value at the first play to 'to'.
    /// </summary>
    public class Tween
    {
        internal Transform target;
        internal Func<Vector3> get;
        internal Action<Vector3> set;
        internal Vector3 from, to, mask;
        internal float duration, elapsed;
        internal bool started, snapping;
        /// <summary>
        /// Left unset, the ease is Linear here, while DOTween's default ease is OutQuad.
        /// </summary>
        Ease ease;

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        // Plays dt seconds; returns the time left over once finished, a negative number before that.
        internal virtual float play(float dt)
        {
            if (target != null && target.gameObject.destroyed) return 0;
            if (!started) { started = true; if (get != null) from = get(); }
            elapsed += dt;
            float t = duration > 0 ? Math.Min(1, elapsed / duration) : 1;
            if (elapsed >= duration - 1e-4f) t = 1;
            if (set != null)
            {
                float k = ease == Ease.InQuad ? t * t : ease == Ease.OutQuad ? t * (2 - t) : t;
                Vector3 now = get(), v = from + (to - from) * k;
                if (snapping) v = new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
                set(new Vector3(mask.x > 0 ? v.x : now.x, mask.y > 0 ? v.y : now.y, mask.z > 0 ? v.z : now.z));
            }
            return t < 1 ? -1 : Math.Max(0, elapsed - duration);
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();

        public Sequence Append(Tween t)
        {
            DOTween.playing.Remove(t);
            parts.Add(t);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            parts.Add(new Tween { duration = interval });
            return this;
        }

        internal override float play(float dt)
        {
            while (parts.Count > 0)
            {
                float left = parts[0].play(dt);
                if (left < 0) return left;
                parts.RemoveAt(0);
                dt = left;
            }
            return dt;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> playing = new List<Tween>();
        static GameObject player;

        public static Sequence Sequence()
        {
            return add(new Sequence());
        }

        internal static T add<T>(T t) where T : Tween
        {
            if (player == null)
            {
                player = new GameObject("[DOTween]");
                player.AddComponent<TweenPlayer>();
                UnityEngine.Object.DontDestroyOnLoad(player);
            }
            playing.Add(t);
            return t;
        }
    }

    class TweenPlayer : MonoBehaviour
    {
        void Update()
        {
            foreach (Tween t in DOTween.playing.ToArray())
            {
                if (DOTween.playing.Contains(t) && t.play(Time.deltaTime) >= 0) DOTween.playing.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        static Tween move(Transform t, bool local, Vector3 to, Vector3 mask, float duration)
        {
            if (local) return DOTween.add(new Tween { target = t, get = () => t.localPosition, set = v => t.localPosition = v, to = to, mask = mask, duration = duration });
            return DOTween.add(new Tween { target = t, get = () => t.position, set = v => t.position = v, to = to, mask = mask, duration = duration });
        }

        public static Tween DOMove(this Transform t, Vector3 to, float duration) { return move(t, false, to, Vector3.one, duration); }

        public static Tween DOMoveX(this Transform t, float to, float duration) { return move(t, false, new Vector3(to, 0, 0), new Vector3(1, 0, 0), duration); }

        public static Tween DOMoveY(this Transform t, float to, float duration) { return move(t, false, new Vector3(0, to, 0), new Vector3(0, 1, 0), duration); }

        public static Tween DOLocalMoveX(this Transform t, float to, float duration, bool snapping = false)
        {
            Tween tween = move(t, true, new Vector3(to, 0, 0), new Vector3(1, 0, 0), duration);
            tween.snapping = snapping;
            return tween;
        }

        public static Tween DOLocalMoveY(this Transform t, float to, float duration) { return move(t, true, new Vector3(0, to, 0), new Vector3(0, 1, 0), duration); }

        public static Tween DOScale(this Transform t, Vector3 to, float duration)
        {
            return DOTween.add(new Tween { target = t, get = () => t.localScale, set = v => t.localScale = v, to = to, mask = Vector3.one, duration = duration });
        }

        public static Tween DORotate(this Transform t, Vector3 to, float duration)
        {
            return DOTween.add(new Tween { target = t, get = () => t.rotation.eulerAngles, set = v => t.rotation = Quaternion.Euler(v.x, v.y, v.z), to = to, mask = Vector3.one, duration = duration });
        }
    }
}
