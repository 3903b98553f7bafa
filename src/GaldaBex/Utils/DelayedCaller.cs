using System;
using System.Collections.Generic;
using UnityEngine;

namespace GaldaBex.Utils
{
	/// <summary>
	/// Calls a callback after a delay in game time. Calls may belong to an owner, to be cancelled
	/// together with KillOf; KillEvery cancels every call but those scheduled to survive it. A
	/// cancelled call never runs, even when it was due in the same frame.
	/// </summary>
	public static class DelayedCaller
	{
		private class Call
		{
			public object owner;
			public double dueTime;
			public Action callback;
			public bool ignoreTimeScale;
			public bool surviveKillEvery;
			public bool cancelled;
		}

		private static List<Call> calls = new List<Call>();
		private static DelayedCallerRunner runner;
		private static double gameTime;
		private static double realTime;

		/// <summary>
		/// With ignoreTimeScale the delay runs in unscaled time, also while the game is paused; with
		/// surviveKillEvery the call is left alone by KillEvery.
		/// </summary>
		public static void DelayedCall(float delay, Action callback, bool ignoreTimeScale = false, bool surviveKillEvery = false)
		{
			Add(null, delay, callback, ignoreTimeScale, surviveKillEvery);
		}

		public static void DelayedCall(object owner, float delay, Action callback)
		{
			Add(owner, delay, callback, false, false);
		}

		public static void KillOf(object owner)
		{
			foreach (Call call in calls)
			{
				if (call.owner != null && ReferenceEquals(call.owner, owner))
				{
					call.cancelled = true;
				}
			}
			calls.RemoveAll(call => call.cancelled);
		}

		public static void KillEvery()
		{
			foreach (Call call in calls)
			{
				if (!call.surviveKillEvery)
				{
					call.cancelled = true;
				}
			}
			calls.RemoveAll(call => call.cancelled);
		}

		private static void Add(object owner, float delay, Action callback, bool ignoreTimeScale, bool surviveKillEvery)
		{
			if (runner == null)
			{
				GameObject go = new GameObject("DelayedCaller");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<DelayedCallerRunner>();
			}

			Call call = new Call();
			call.owner = owner;
			call.dueTime = (ignoreTimeScale ? realTime : gameTime) + delay;
			call.callback = callback;
			call.ignoreTimeScale = ignoreTimeScale;
			call.surviveKillEvery = surviveKillEvery;
			calls.Add(call);
		}

		/// <summary>
		/// Runs the calls that are due, earliest first and in the order they were made when due at
		/// the same time. Calls made by a callback wait for a later frame.
		/// </summary>
		internal static void Advance(float deltaTime, float unscaledDeltaTime)
		{
			gameTime += deltaTime;
			realTime += unscaledDeltaTime;

			List<Call> dueCalls = new List<Call>();
			foreach (Call call in calls)
			{
				// A small tolerance keeps sums of frame times from missing an exact due time.
				if (call.dueTime <= (call.ignoreTimeScale ? realTime : gameTime) + 0.0001)
				{
					dueCalls.Add(call);
				}
			}
			dueCalls.Sort((a, b) => a.dueTime == b.dueTime ? calls.IndexOf(a).CompareTo(calls.IndexOf(b)) : a.dueTime.CompareTo(b.dueTime));

			foreach (Call call in dueCalls)
			{
				if (call.cancelled)
				{
					continue;
				}
				call.cancelled = true;
				calls.Remove(call);
				call.callback();
			}
		}
	}

	/// <summary>
	/// Hidden object that drives DelayedCaller every frame; it lives across scene loads.
	/// </summary>
	internal class DelayedCallerRunner : MonoBehaviour
	{
		void Update()
		{
			DelayedCaller.Advance(Time.deltaTime, Time.unscaledDeltaTime);
		}
	}
}
