// Stand-in for the Unity engine: MonoBehaviour, coroutines and their yield instructions, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool awoken, live, started;

		/// <summary>Runs the routine up to its first yield now; null on an inactive object, as Unity refuses it there.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartRoutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		/// <summary>Starts the method of that name (public or not), with the value if it takes a parameter.</summary>
		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo method = EngineHost.FindMethod(GetType(), methodName);
			if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType) || !gameObject.activeInHierarchy)
				return null;
			return EngineHost.StartRoutine(this, (IEnumerator)EngineHost.Call(this, method, value), methodName);
		}

		public void StopCoroutine(string methodName) { EngineHost.StopRoutines(this, methodName); }
		public void StopAllCoroutines() { EngineHost.StopRoutines(this, null); }

		public static void print(object message) { Console.WriteLine(message); }
	}

	public class YieldInstruction {
	}

	/// <summary>Resumes the coroutine once this many seconds of scaled time have passed.</summary>
	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Resumes the coroutine after LateUpdate of the frame.</summary>
	public sealed class WaitForEndOfFrame : YieldInstruction {
	}

	/// <summary>A running coroutine; yielding it waits until it has finished.</summary>
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done, stopped;
		internal Coroutine() { }
	}

	/// <summary>An operation that ends on its own, on the frame after it began; coroutines yielding it wait until isDone.</summary>
	public class AsyncOperation : YieldInstruction {
		readonly int m_readyFrame = Time.frameCount + 1;

		public bool isDone { get { return Time.frameCount >= m_readyFrame; } }
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public class ScriptableObject : Object {
	}
}
