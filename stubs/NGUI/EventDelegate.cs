// Stands in for NGUI's EventDelegate: a callback kept in lists (onFinished, onChange) and run in order.
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Kept as target and method, as NGUI serializes it, so a copy made by Instantiate calls the
/// method on the copied component.
/// </summary>
[System.Serializable]
public class EventDelegate {
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] System.Reflection.MethodInfo mMethod;
	[System.NonSerialized] Callback mCachedCallback;

	public EventDelegate(Callback call) {
		mCachedCallback = call;
		mTarget = call.Target as MonoBehaviour;
		mMethod = call.Method;
	}

	public void Execute() {
		if (mCachedCallback == null && mTarget != null)
			mCachedCallback = (Callback)System.Delegate.CreateDelegate(typeof(Callback), mTarget, mMethod);
		if (mCachedCallback != null) mCachedCallback();
	}

	/// <summary>
	/// Runs every delegate of the list in order; a callback may change the list while it runs.
	/// </summary>
	public static void Execute(List<EventDelegate> list) {
		if (list == null) return;
		for (int i = 0; i < list.Count; ++i) {
			EventDelegate del = list[i];
			if (del != null) del.Execute();
		}
	}

	/// <summary>
	/// Adds the callback unless the list already holds it.
	/// </summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback) {
		if (list == null) return null;
		foreach (EventDelegate del in list)
			if (del != null && del.Matches(callback)) return del;
		EventDelegate ed = new EventDelegate(callback);
		list.Add(ed);
		return ed;
	}

	bool Matches(Callback callback) {
		return (mCachedCallback != null) ? mCachedCallback == callback :
			(object)mTarget == callback.Target && mMethod == callback.Method;
	}
}
