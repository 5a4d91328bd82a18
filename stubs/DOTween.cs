// 替身：DOTween 的最小可运行替代。补间每帧按 deltaTime 与缓动推进，结束时调用 OnComplete，
// 目标被销毁后静默停止；由 EngineHost 的帧循环驱动
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad }

    public delegate void TweenCallback();

    public class Tween
    {
        static readonly List<Tween> running = new();
        readonly UnityEngine.Object target;
        readonly float duration;
        readonly Action<float> apply;
        float elapsed;
        bool killed;
        Ease ease = Ease.OutQuad;
        TweenCallback onComplete;

        internal Tween(UnityEngine.Object target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            running.Add(this);
        }

        public Tween SetEase(Ease value) { ease = value; return this; }
        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }
        public void Kill() => killed = true;

        internal static void StepAll(float dt)
        {
            foreach (Tween t in running.ToArray())
            {
                if (t.killed || !t.target) { running.Remove(t); continue; }
                t.elapsed += dt;
                float p = t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration);
                t.apply(t.ease == Ease.Linear ? p : 1 - (1 - p) * (1 - p));
                if (p < 1) continue;
                running.Remove(t);
                t.onComplete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform transform, Vector3 endValue, float duration)
        {
            Vector3 start = transform.position;
            return new Tween(transform, duration, p => transform.position = Vector3.LerpUnclamped(start, endValue, p));
        }

        // 每跳一段 jumpPower 高的弧线
        public static Tween DOJump(this Transform transform, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 start = transform.position;
            return new Tween(transform, duration, p =>
            {
                float u = p * numJumps % 1f;
                transform.position = Vector3.LerpUnclamped(start, endValue, p) + Vector3.up * (jumpPower * 4 * u * (1 - u));
            });
        }

        public static Tween DOFillAmount(this Image image, float endValue, float duration)
        {
            float start = image.fillAmount;
            return new Tween(image, duration, p => image.fillAmount = start + (endValue - start) * p);
        }
    }
}
