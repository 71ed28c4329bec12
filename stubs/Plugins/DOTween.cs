// Stand-in for DOTween (DG.Tweening): not the real library; only what src/ calls. Tweens move their value each
// frame of the engine stand-in (Host.Frame), on scaled time or, after SetUpdate(true), unscaled time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
	public delegate void TweenCallback();

	// OutQuad is the default ease.
	public enum Ease { OutQuad, Linear, OutSine, OutBack }

	public enum RotateMode { FastBeyond360 }

	public abstract class Tween
	{
		internal object target;
		internal float duration, elapsed;
		internal bool unscaled, started, killed;
		internal Ease ease;
		internal TweenCallback onComplete;
		internal abstract void Begin();
		internal abstract void Apply(float t);
	}

	public abstract class Tweener : Tween
	{
		internal abstract void SwapToFrom();
	}

	sealed class ValueTweener<T> : Tweener
	{
		readonly DOGetter<T> get;
		readonly DOSetter<T> set;
		readonly Func<T, T, float, T> lerp;
		T from, to;
		bool fromSet;

		internal ValueTweener(object target, DOGetter<T> get, DOSetter<T> set, T endValue, float duration, Func<T, T, float, T> lerp)
		{
			this.target = target; this.get = get; this.set = set; to = endValue; this.duration = duration; this.lerp = lerp;
		}

		// The start value is read when the tween first runs, unless From() gave it.
		internal override void Begin() { if (!fromSet) from = get(); }
		internal override void Apply(float t) { set(lerp(from, to, t)); }
		// From(): the given value is applied at once and the tween runs back to the current value.
		internal override void SwapToFrom() { from = to; to = get(); fromSet = true; set(from); }
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static int frame;

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) => Add(null, getter, setter, endValue, duration, Lerp);
		public static Tweener To(DOGetter<double> getter, DOSetter<double> setter, double endValue, float duration) => Add(null, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
		public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) => Add(null, getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * (double)t));
		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) => Add(null, getter, setter, endValue, duration, Lerp);

		// Kills the tweens of that target; returns how many.
		public static int Kill(object targetOrId)
		{
			int n = 0;
			// Only the tween's target is compared here. DOTween also matches ids given with SetId,
			// which this stub does not offer. Tweens made through DOTween.To carry a null target,
			// so they are only ever matched by a null argument.
			foreach (Tween t in tweens) if (!t.killed && Equals(t.target, targetOrId)) { t.killed = true; n++; }
			return n;
		}

		internal static float Lerp(float a, float b, float t) => a + (b - a) * t;
		internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;

		internal static Tweener Add<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
		{
			if (Time.frameCount < frame) tweens.Clear(); // the clock went back: Host.Reset made a new world
			frame = Time.frameCount;
			Host.Frame -= Tick; // Host.Reset drops the handlers, so hook again each time
			Host.Frame += Tick;
			var tween = new ValueTweener<T>(target, getter, setter, endValue, duration, lerp);
			tweens.Add(tween);
			return tween;
		}

		static void Tick()
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (t.killed) continue;
				if (t.target is UnityEngine.Object o && o == null) { t.killed = true; continue; } // target destroyed
				try
				{
					if (!t.started) { t.started = true; t.Begin(); }
					t.elapsed += t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
					float r = t.duration > 0 ? Math.Min(t.elapsed / t.duration, 1f) : 1f;
					t.Apply(Eval(t.ease, r));
					if (r < 1) continue;
					t.killed = true;
					if (t.onComplete != null) t.onComplete();
				}
				catch (Exception ex) { t.killed = true; Debug.LogException(ex); }
			}
			tweens.RemoveAll(t => t.killed);
		}

		static float Eval(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
				case Ease.OutBack: t -= 1; return t * t * (2.70158f * t + 1.70158f) + 1;
				default: return t * (2 - t);
			}
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
			DOTween.Add(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration, DOTween.Lerp);
		public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
			DOTween.Add(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration, DOTween.Lerp);

		public static Tweener DOScale(this Transform target, float endValue, float duration) => target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
			DOTween.Add(target, () => target.localScale, v => target.localScale = v, endValue, duration, DOTween.Lerp);

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
			DOTween.Add(target, () => target.position, v => target.position = v, endValue, duration, DOTween.Lerp);
		public static Tweener DOMoveY(this Transform target, float endValue, float duration) =>
			DOTween.Add(target, () => target.position.y, y => { Vector3 p = target.position; p.y = y; target.position = p; }, endValue, duration, DOTween.Lerp);

		// src/ passes snapping false only.
		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
			DOTween.Add(target, () => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration, DOTween.Lerp);
		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
			DOTween.Add(target, () => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration, DOTween.Lerp);

		// src/ rotates with FastBeyond360 only: the Euler angles run straight to endValue, past 360 if so.
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode) =>
			DOTween.Add(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, DOTween.Lerp);
	}

	public static class TweenSettingsExtensions
	{
		public static T From<T>(this T t) where T : Tweener { t.SwapToFrom(); return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
	}
}
