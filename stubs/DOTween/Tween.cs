// Stand-in for DOTween (DG.Tweening) core: Tween, Tweener, Sequence and the DOTween manager, stepped every frame from EngineHost.AfterUpdate in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
	public delegate void TweenCallback();

	public enum LoopType
	{
		Restart,
		Yoyo,
		Incremental
	}

	public enum RotateMode
	{
		Fast,
		FastBeyond360,
		WorldAxisAdd,
		LocalAxisAdd
	}

	public abstract class Tween
	{
		internal object target;
		internal float duration, delay;
		// Time is summed in double so a tween of n frames ends on frame n despite float rounding.
		internal double delayElapsed, elapsed;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Ease ease = Ease.OutQuad;
		internal bool isRelative, autoKill = true, playing = true, active = true, started, completed;
		internal TweenCallback onComplete, onKill;
		internal Sequence owner;

		internal float LoopsDuration
		{
			get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
		}

		// Length taken inside a Sequence (an endless nested tween counts one loop).
		internal float Span
		{
			get { return delay + (loops < 0 ? duration : duration * loops); }
		}

		// Renders the tween at time t after its delay, over all loops.
		internal abstract void Goto(float t, bool forward);

		internal virtual void Rewind()
		{
			if (started)
			{
				Goto(0, false);
			}
		}

		// Position inside the current loop for time t (mirrored on a Yoyo's way back).
		internal float Position(float t, out int loop)
		{
			loop = 0;
			if (duration <= 0)
			{
				return 0;
			}
			loop = (int)(t / duration);
			float pos = t - loop * duration;
			if (loops >= 0 && loop >= loops)
			{
				loop = loops - 1;
				pos = duration;
			}
			else if (pos <= 0 && loop > 0)
			{
				loop--;
				pos = duration;
			}
			if (loopType == LoopType.Yoyo && (loop & 1) == 1)
			{
				pos = duration - pos;
			}
			return pos;
		}

		internal void Advance(float dt)
		{
			if (delayElapsed < delay)
			{
				delayElapsed += dt;
				if (delayElapsed < delay)
				{
					return;
				}
				dt = (float)(delayElapsed - delay);
			}
			elapsed += dt;
			bool done = elapsed >= LoopsDuration - 1e-6;
			if (done)
			{
				elapsed = LoopsDuration;
			}
			Goto((float)elapsed, true);
			if (done && active)
			{
				completed = true;
				playing = false;
				DOTween.Call(onComplete);
				if (autoKill && active)
				{
					DoKill();
				}
			}
		}

		internal void Kill(bool complete)
		{
			if (!active || owner != null)
			{
				return;
			}
			if (complete && !completed)
			{
				delayElapsed = delay;
				elapsed = loops < 0 ? duration : LoopsDuration;
				DOTween.Safe(this, () => Goto((float)elapsed, true));
				completed = true;
				DOTween.Call(onComplete);
			}
			if (active)
			{
				DoKill();
			}
		}

		internal virtual void DoKill()
		{
			active = false;
			playing = false;
			DOTween.Call(onKill);
		}

		internal void Restart()
		{
			if (!active || owner != null)
			{
				return;
			}
			DOTween.Safe(this, Rewind);
			elapsed = 0;
			delayElapsed = 0;
			completed = false;
			playing = true;
		}
	}

	public abstract class Tweener : Tween
	{
		internal abstract void Startup();
		internal abstract void MakeFrom();
		internal abstract void Restartup();
	}

	// A tween of one value of type T between the start read from its getter and its end value.
	internal sealed class Core<T> : Tweener
	{
		readonly DOGetter<T> getter;
		readonly DOSetter<T> setter;
		readonly Func<T, T, float, T> lerp;
		readonly Func<T, T, T> add;
		readonly T given;
		internal Func<T, T, T> adjustEnd;
		T origin, from, to;
		bool isFrom;

		internal Core(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
		{
			this.getter = getter;
			this.setter = setter;
			given = endValue;
			this.duration = duration;
			this.lerp = lerp;
			this.add = add;
		}

		internal override void Startup()
		{
			started = true;
			origin = getter();
			Restartup();
		}

		internal override void Restartup()
		{
			T other = isRelative ? add(origin, given) : given;
			from = isFrom ? other : origin;
			to = isFrom ? origin : other;
			if (adjustEnd != null)
			{
				to = adjustEnd(from, to);
			}
		}

		// From(): the target jumps to the given value now and tweens back to where it was.
		internal override void MakeFrom()
		{
			isFrom = true;
			if (!started)
			{
				Startup();
			}
			else
			{
				Restartup();
			}
			setter(from);
		}

		internal override void Goto(float t, bool forward)
		{
			if (!started)
			{
				Startup();
			}
			float f;
			if (duration <= 0)
			{
				// A zero-length tween is complete at any time: rewinding it keeps its end value (a Yoyo
				// sequence of zero-length fades blinks).
				f = 1;
			}
			else
			{
				float pos = Position(t, out int loop);
				f = Eases.Evaluate(ease, pos / duration) + (loopType == LoopType.Incremental ? loop : 0);
			}
			setter(lerp(from, to, f));
		}
	}

	public sealed class Sequence : Tween
	{
		sealed class Item
		{
			public float at;
			public Tween tween;
			public TweenCallback callback;
			public bool done;
		}

		readonly List<Item> items = new List<Item>();
		internal float cursor, joinAt;
		float last, pos;
		int loop;

		internal Sequence()
		{
			// Goto never reads a Sequence's ease, so SetEase on a Sequence has no effect here.
			// DOTween eases the whole Sequence timeline with it.
			ease = Ease.Linear;
		}

		internal void Insert(float at, Tween t, TweenCallback callback)
		{
			float end = at;
			if (t != null)
			{
				t.owner = this;
				end += t.Span;
			}
			items.Add(new Item { at = at, tween = t, callback = callback });
			duration = Math.Max(duration, end);
			cursor = Math.Max(cursor, end);
		}

		internal void Interval(float interval)
		{
			cursor += interval;
			duration = Math.Max(duration, cursor);
		}

		internal override void Goto(float t, bool forward)
		{
			if (t < last)
			{
				Rewind();
			}
			started = true;
			if (duration <= 0)
			{
				Pass(0);
			}
			else
			{
				while (active)
				{
					float target = t - loop * duration;
					if (target <= duration || (loops >= 0 && loop >= loops - 1))
					{
						Pass(Math.Min(target, duration));
						break;
					}
					Pass(duration);
					loop++;
					pos = 0;
					foreach (Item it in items)
					{
						it.done = false;
					}
					if (loopType != LoopType.Yoyo)
					{
						RewindItems();
					}
				}
			}
			last = t;
		}

		// Moves the timeline of the current loop to position b, rendering the steps it reaches.
		void Pass(float b)
		{
			pos = b;
			if (loopType == LoopType.Yoyo && (loop & 1) == 1)
			{
				float p = duration - b;
				for (int i = items.Count - 1; i >= 0 && active; i--)
				{
					Item it = items[i];
					if (it.done || (it.tween != null && p > it.at + it.tween.Span))
					{
						continue;
					}
					if (it.tween == null)
					{
						it.done = p <= it.at;
						continue;
					}
					float local = Math.Max(p - it.at, 0);
					Render(it.tween, local, false);
					it.done = local <= 0;
				}
				return;
			}
			for (int i = 0; i < items.Count && active; i++)
			{
				Item it = items[i];
				if (it.done || b < it.at)
				{
					continue;
				}
				if (it.tween == null)
				{
					it.done = true;
					DOTween.Call(it.callback);
					continue;
				}
				float local = Math.Min(b - it.at, it.tween.Span);
				Render(it.tween, local, true);
				if (local >= it.tween.Span)
				{
					it.done = true;
					DOTween.Call(it.tween.onComplete);
				}
			}
		}

		static void Render(Tween t, float local, bool forward)
		{
			float lt = local - t.delay;
			if (lt >= 0)
			{
				t.Goto(lt, forward);
			}
			else if (!forward && t.started)
			{
				t.Goto(0, false);
			}
		}

		void RewindItems()
		{
			for (int i = items.Count - 1; i >= 0; i--)
			{
				items[i].done = false;
				if (items[i].tween != null)
				{
					items[i].tween.Rewind();
				}
			}
		}

		internal override void Rewind()
		{
			RewindItems();
			loop = 0;
			pos = 0;
			last = 0;
		}

		internal override void DoKill()
		{
			base.DoKill();
			foreach (Item it in items)
			{
				if (it.tween != null && it.tween.active)
				{
					it.tween.active = false;
					if (it.tween is Sequence s)
					{
						s.DoKill();
					}
				}
			}
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static bool hooked;

		internal static T Add<T>(T t) where T : Tween
		{
			if (!hooked)
			{
				hooked = true;
				EngineHost.AfterUpdate += Update;
			}
			tweens.Add(t);
			return t;
		}

		static void Update()
		{
			float dt = Time.deltaTime;
			foreach (Tween t in tweens.ToArray())
			{
				if (!t.active || !t.playing || t.owner != null)
				{
					continue;
				}
				// Like the library's safe mode: a tween whose target object was destroyed just dies.
				if (t.target is UnityEngine.Object o && o == null)
				{
					t.active = false;
					continue;
				}
				Safe(t, () => t.Advance(dt));
			}
			tweens.RemoveAll(t => !t.active || t.owner != null);
		}

		internal static void Safe(Tween t, Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				t.active = false;
				Debug.LogError("[DOTween] tween killed: " + e.GetType().Name + ": " + e.Message);
			}
		}

		internal static void Call(TweenCallback callback)
		{
			if (callback == null)
			{
				return;
			}
			try
			{
				callback();
			}
			catch (Exception e)
			{
				Debug.LogError("[DOTween] callback: " + e.GetType().Name + ": " + e.Message);
			}
		}

		static float LerpF(float a, float b, float f)
		{
			return a + (b - a) * f;
		}

		internal static Vector3 LerpV(Vector3 a, Vector3 b, float f)
		{
			return new Vector3(LerpF(a.x, b.x, f), LerpF(a.y, b.y, f), LerpF(a.z, b.z, f));
		}

		internal static Vector3 AddV(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Add(new Core<float>(getter, setter, endValue, duration, LerpF, (a, b) => a + b));
		}

		public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return Add(new Core<int>(getter, setter, endValue, duration, (a, b, f) => (int)Math.Round(a + (b - a) * (double)f), (a, b) => a + b));
		}

		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return Add(new Core<Vector3>(getter, setter, endValue, duration, LerpV, AddV));
		}

		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return Add(new Core<Color>(getter, setter, endValue, duration,
				(a, b, f) => new Color(LerpF(a.r, b.r, f), LerpF(a.g, b.g, f), LerpF(a.b, b.b, f), LerpF(a.a, b.a, f)),
				(a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a)));
		}

		internal static Core<Vector3> ToV(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return Add(new Core<Vector3>(getter, setter, endValue, duration, LerpV, AddV));
		}

		public static Sequence Sequence()
		{
			return Add(new Sequence());
		}

		public static int Kill(object target, bool complete = false)
		{
			int count = 0;
			foreach (Tween t in tweens.ToArray())
			{
				if (t.active && t.owner == null && t.target != null && ReferenceEquals(t.target, target))
				{
					t.Kill(complete);
					count++;
				}
			}
			return count;
		}
	}
}
