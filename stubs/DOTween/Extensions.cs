// Stand-in for DOTween's extension methods (DG.Tweening): tween settings, controls, Sequence building and the Transform/Graphic/CanvasGroup shortcuts.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loopType = loopType;
			return t.SetLoops(loops);
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		public static T SetRelative<T>(this T t) where T : Tween
		{
			return t.SetRelative(true);
		}

		public static T SetRelative<T>(this T t, bool isRelative) where T : Tween
		{
			t.isRelative = isRelative;
			// The change takes effect even on a tween that has already started, by recomputing its
			// start and end. DOTween ignores SetRelative once the tween has started.
			if (t.started && t is Tweener tweener)
			{
				tweener.Restartup();
			}
			return t;
		}

		public static T SetAutoKill<T>(this T t, bool autoKill) where T : Tween
		{
			t.autoKill = autoKill;
			return t;
		}

		public static T SetTarget<T>(this T t, object target) where T : Tween
		{
			t.target = target;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onKill = action;
			return t;
		}

		public static T From<T>(this T t) where T : Tweener
		{
			t.MakeFrom();
			return t;
		}

		public static Sequence Append(this Sequence s, Tween t)
		{
			s.joinAt = s.cursor;
			s.Insert(s.cursor, t, null);
			return s;
		}

		public static Sequence Join(this Sequence s, Tween t)
		{
			s.Insert(s.joinAt, t, null);
			return s;
		}

		// A negative interval moves the next step's start back.
		public static Sequence AppendInterval(this Sequence s, float interval)
		{
			s.Interval(interval);
			return s;
		}

		public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
		{
			s.Insert(s.cursor, null, callback);
			return s;
		}
	}

	public static class TweenExtensions
	{
		public static void Kill(this Tween t, bool complete = false)
		{
			t.Kill(complete);
		}

		public static T Pause<T>(this T t) where T : Tween
		{
			t.playing = false;
			return t;
		}

		public static T Play<T>(this T t) where T : Tween
		{
			if (t.active && !t.completed)
			{
				t.playing = true;
			}
			return t;
		}

		public static void Restart(this Tween t)
		{
			t.Restart();
		}
	}

	public static class ShortcutExtensions
	{
		/// <summary>
		/// The fixed seed makes every run shake the same way. DOTween draws its shake offsets from
		/// Unity's random generator.
		/// </summary>
		static readonly System.Random shakeRandom = new System.Random(7);

		static Tweener F(object target, DOGetter<float> getter, DOSetter<float> setter, float end, float duration)
		{
			return DOTween.To(getter, setter, end, duration).SetTarget(target);
		}

		static Tweener V(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 end, float duration)
		{
			return DOTween.To(getter, setter, end, duration).SetTarget(target);
		}

		static float Get(Vector3 v, int axis)
		{
			return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		}

		static Vector3 With(Vector3 v, int axis, float value)
		{
			return new Vector3(axis == 0 ? value : v.x, axis == 1 ? value : v.y, axis == 2 ? value : v.z);
		}

		// A float tween of one axis of a Vector3 property, keeping the other two.
		static Tweener Axis(Transform t, Func<Vector3> get, Action<Vector3> set, int axis, float end, float duration)
		{
			return F(t, () => Get(get(), axis), x => set(With(get(), axis, x)), end, duration);
		}

		public static Tweener DOMove(this Transform t, Vector3 end, float duration)
		{
			return V(t, () => t.position, v => t.position = v, end, duration);
		}

		public static Tweener DOMoveX(this Transform t, float end, float duration)
		{
			return Axis(t, () => t.position, v => t.position = v, 0, end, duration);
		}

		public static Tweener DOMoveY(this Transform t, float end, float duration)
		{
			return Axis(t, () => t.position, v => t.position = v, 1, end, duration);
		}

		public static Tweener DOMoveZ(this Transform t, float end, float duration)
		{
			return Axis(t, () => t.position, v => t.position = v, 2, end, duration);
		}

		public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration)
		{
			return V(t, () => t.localPosition, v => t.localPosition = v, end, duration);
		}

		public static Tweener DOLocalMoveX(this Transform t, float end, float duration)
		{
			return Axis(t, () => t.localPosition, v => t.localPosition = v, 0, end, duration);
		}

		public static Tweener DOLocalMoveY(this Transform t, float end, float duration)
		{
			return Axis(t, () => t.localPosition, v => t.localPosition = v, 1, end, duration);
		}

		public static Tweener DOLocalMoveZ(this Transform t, float end, float duration)
		{
			return Axis(t, () => t.localPosition, v => t.localPosition = v, 2, end, duration);
		}

		static float Wrap(float delta)
		{
			delta %= 360f;
			return delta > 180f ? delta - 360f : delta < -180f ? delta + 360f : delta;
		}

		static Tweener Rotate(Transform t, bool local, Vector3 end, float duration, RotateMode mode)
		{
			if (mode == RotateMode.LocalAxisAdd)
			{
				// Tweens the added angles from zero and turns the object by each step's change
				// around its own axes.
				Vector3 applied = Vector3.zero;
				return V(t, () => applied = Vector3.zero, v =>
				{
					t.Rotate(new Vector3(v.x - applied.x, v.y - applied.y, v.z - applied.z));
					applied = v;
				}, end, duration);
			}
			if (mode == RotateMode.WorldAxisAdd)
			{
				Quaternion start = Quaternion.identity;
				return V(t, () =>
				{
					start = t.rotation;
					return Vector3.zero;
				}, v => t.rotation = Quaternion.Euler(v) * start, end, duration);
			}
			Core<Vector3> tween = DOTween.ToV(() => local ? t.localEulerAngles : t.eulerAngles, v =>
			{
				if (local)
				{
					t.localEulerAngles = v;
				}
				else
				{
					t.eulerAngles = v;
				}
			}, end, duration);
			if (mode == RotateMode.Fast)
			{
				tween.adjustEnd = (a, b) => new Vector3(a.x + Wrap(b.x - a.x), a.y + Wrap(b.y - a.y), a.z + Wrap(b.z - a.z));
			}
			return tween.SetTarget(t);
		}

		public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(t, false, end, duration, mode);
		}

		public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(t, true, end, duration, mode);
		}

		public static Tweener DOScale(this Transform t, Vector3 end, float duration)
		{
			return V(t, () => t.localScale, v => t.localScale = v, end, duration);
		}

		public static Tweener DOScale(this Transform t, float end, float duration)
		{
			return t.DOScale(new Vector3(end, end, end), duration);
		}

		public static Tweener DOScaleX(this Transform t, float end, float duration)
		{
			return Axis(t, () => t.localScale, v => t.localScale = v, 0, end, duration);
		}

		public static Tweener DOScaleY(this Transform t, float end, float duration)
		{
			return Axis(t, () => t.localScale, v => t.localScale = v, 1, end, duration);
		}

		public static Tweener DOScaleZ(this Transform t, float end, float duration)
		{
			return Axis(t, () => t.localScale, v => t.localScale = v, 2, end, duration);
		}

		// Shakes the local position through vibrato*duration random offsets (in the X/Y plane), each
		// turned about 180 degrees (give or take randomness) from the last, shrinking to zero when
		// fadeOut; it ends at the start position.
		public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
		{
			Vector3 origin = Vector3.zero;
			int n = Math.Max(2, (int)(vibrato * duration));
			Vector3[] points = new Vector3[n + 1];
			return F(t, () =>
			{
				origin = t.localPosition;
				double angle = shakeRandom.NextDouble() * 360;
				for (int i = 1; i < n; i++)
				{
					float size = strength * (fadeOut ? 1 - (float)i / n : 1);
					angle += 180 + (shakeRandom.NextDouble() * 2 - 1) * randomness;
					double rad = angle * Math.PI / 180;
					points[i] = new Vector3((float)Math.Cos(rad) * size, (float)Math.Sin(rad) * size, 0);
				}
				return 0f;
			}, p =>
			{
				float x = Math.Clamp(p, 0f, 1f) * n;
				int i = Math.Min((int)x, n - 1);
				Vector3 v = DOTween.AddV(origin, DOTween.LerpV(points[i], points[i + 1], x - i));
				if (snapping)
				{
					v = new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
				}
				t.localPosition = v;
			}, 1f, duration);
		}

		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.Kill(target, complete);
		}

		public static Tweener DOFade(this Graphic g, float end, float duration)
		{
			return F(g, () => g.color.a, a =>
			{
				Color c = g.color;
				c.a = a;
				g.color = c;
			}, end, duration);
		}

		public static Tweener DOFade(this CanvasGroup g, float end, float duration)
		{
			return F(g, () => g.alpha, a => g.alpha = a, end, duration);
		}
	}
}
