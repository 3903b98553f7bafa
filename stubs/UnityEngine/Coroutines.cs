// Stand-in for UnityEngine's coroutines, Invoke timers, yield instructions, AsyncOperation and SceneManagement.SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal int kind;
		internal long frame;
		internal double until;
		internal Coroutine waitCo;
		internal AsyncOperation waitOp;

		internal Coroutine()
		{
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		int steps;

		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;

		internal AsyncOperation(string scene, bool immediate)
		{
			this.scene = scene;
			if (immediate)
			{
				steps = 3;
				progress = 0.9f;
			}
		}

		// Loading rises over three frames to 0.9, where it waits for allowSceneActivation.
		internal void Tick()
		{
			if (steps < 3)
			{
				steps++;
				progress = steps >= 3 ? 0.9f : steps * 0.3f;
			}
		}

		internal bool Ready => !isDone && steps >= 3 && allowSceneActivation;
	}

	internal static class Scheduler
	{
		const int Next = 0, Seconds = 1, EndOfFrame = 2, OtherCoroutine = 3, Operation = 4;

		sealed class Timer
		{
			public MonoBehaviour owner;
			public string name;
			public double time;
			public float rate;
			public bool cancelled;
		}

		static readonly List<Coroutine> running = new List<Coroutine>();
		static readonly List<Timer> timers = new List<Timer>();

		internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null)
			{
				return null;
			}
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = mb, routine = routine };
			co.stack.Push(routine);
			running.Add(co);
			Step(co);
			return co;
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			running.Remove(co);
		}

		// Runs the coroutine up to its next yield and records what it waits for.
		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(co);
					return;
				}
				if (co.done)
				{
					return;
				}
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0)
					{
						Finish(co);
						return;
					}
					continue;
				}
				object y = top.Current;
				co.frame = EngineHost.frames;
				if (y is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				if (y is Coroutine other)
				{
					if (other.done)
					{
						continue;
					}
					co.kind = OtherCoroutine;
					co.waitCo = other;
				}
				else if (y is AsyncOperation op)
				{
					if (op.isDone)
					{
						continue;
					}
					co.kind = Operation;
					co.waitOp = op;
				}
				else if (y is WaitForSeconds w)
				{
					co.kind = Seconds;
					co.until = EngineHost.time + w.seconds;
				}
				else if (y is WaitForEndOfFrame)
				{
					co.kind = EndOfFrame;
					if (EngineHost.endOfFramePhase)
					{
						co.frame++;
					}
				}
				else
				{
					// WaitForFixedUpdate, null and any other value resume on the next frame; Unity
					// resumes WaitForFixedUpdate after the next physics step.
					co.kind = Next;
				}
				return;
			}
		}

		internal static void Tick(bool endOfFrame)
		{
			long now = EngineHost.frames;
			foreach (Coroutine co in running.ToArray())
			{
				if (co.done || endOfFrame != (co.kind == EndOfFrame))
				{
					continue;
				}
				bool ready;
				switch (co.kind)
				{
					case EndOfFrame:
						ready = now >= co.frame;
						break;
					case Seconds:
						ready = now > co.frame && EngineHost.time >= co.until - 1e-9;
						break;
					case OtherCoroutine:
						ready = co.waitCo.done;
						break;
					case Operation:
						ready = co.waitOp.isDone;
						break;
					default:
						ready = now > co.frame;
						break;
				}
				if (ready)
				{
					Step(co);
				}
			}
			if (endOfFrame)
			{
				return;
			}
			foreach (Timer t in timers.ToArray())
			{
				if (t.cancelled || EngineHost.time < t.time - 1e-9)
				{
					continue;
				}
				if (t.rate > 0f)
				{
					t.time += t.rate;
				}
				else
				{
					t.cancelled = true;
					timers.Remove(t);
				}
				if (EngineHost.FindMethod(t.owner.GetType(), t.name, 0) == null)
				{
					Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.name + " couldn't be called.");
				}
				else
				{
					EngineHost.Send(t.owner, t.name);
				}
			}
		}

		internal static void Stop(MonoBehaviour mb, Coroutine which, IEnumerator routine)
		{
			foreach (Coroutine co in running.ToArray())
			{
				if (co.owner == (object)mb && ((which == null && routine == null) || co == which || co.routine == routine))
				{
					Finish(co);
				}
			}
		}

		internal static void StopAll(MonoBehaviour mb)
		{
			Stop(mb, null, null);
			CancelInvoke(mb, null);
		}

		internal static void AddInvoke(MonoBehaviour mb, string name, float delay, float rate)
		{
			timers.Add(new Timer { owner = mb, name = name, time = EngineHost.time + delay, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			for (int i = timers.Count - 1; i >= 0; i--)
			{
				Timer t = timers[i];
				if (t.owner == (object)mb && (name == null || t.name == name))
				{
					t.cancelled = true;
					timers.RemoveAt(i);
				}
			}
		}

		internal static bool IsInvoking(MonoBehaviour mb, string name) => timers.Exists(t => t.owner == (object)mb && t.name == name);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName) => Queue(sceneName, false);

		// Loads at the end of the current frame.
		public static void LoadScene(string sceneName) => Queue(sceneName, true);

		static AsyncOperation Queue(string sceneName, bool immediate)
		{
			if (!EngineHost.HasScene(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			AsyncOperation op = new AsyncOperation(sceneName, immediate);
			EngineHost.sceneOps.Add(op);
			return op;
		}
	}
}
