// Stands in for NGUI's tweeners (UITweener, TweenAlpha/Color/Position/Rotation/Scale): each Update advances and applies the value.
using UnityEngine;
using System.Collections.Generic;

public abstract class UITweener : MonoBehaviour {
	public enum Style {
		Once,
		Loop,
		PingPong
	}

	public Style style = Style.Once;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));
	public float delay = 0f;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted = false;
	float mDelayLeft = 0f;
	float mFactor = 0f;
	float mDirection = 1f;

	float amountPerDelta { get { return ((duration > 0f) ? 1f / duration : 1000f) * mDirection; } }

	void Update() {
		float delta = Time.unscaledDeltaTime; // real time: tweens run on while the game is paused or slowed
		if (!mStarted) {
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f) {
			mDelayLeft -= delta;
			if (mDelayLeft > 0f) return;
			delta = -mDelayLeft;
		}

		mFactor += amountPerDelta * delta;

		if (style == Style.Loop) {
			if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
		} else if (style == Style.PingPong) {
			if (mFactor > 1f) {
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mDirection = -mDirection;
			} else if (mFactor < 0f) {
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mDirection = -mDirection;
			}
		}

		if (style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f)) {
			mFactor = Mathf.Clamp01(mFactor);
			Sample();
			enabled = false;
			// NGUI sets UITweener.current to this tweener while onFinished runs; this stub does
			// not, so a callback cannot ask which tweener finished.
			EventDelegate.Execute(onFinished);
		} else {
			Sample();
		}
	}

	void OnDisable() { mStarted = false; }

	void Sample() {
		float val = Mathf.Clamp01(mFactor);
		if (animationCurve != null) val = animationCurve.Evaluate(val);
		OnUpdate(val);
	}

	/// <summary>
	/// Applies the tween's value for the given (curve-shaped) factor to its object.
	/// </summary>
	protected abstract void OnUpdate(float factor);

	public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

	public void Play() { Play(true); }

	/// <summary>
	/// Runs the tween on from where it stands, towards its end (forward) or its start.
	/// </summary>
	public void Play(bool forward) {
		mDirection = forward ? 1f : -1f;
		// NGUI's Play also runs one Update at once; here the tween first moves on the next Update.
		enabled = true;
	}

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	/// <summary>
	/// Puts the tween back at the start of its current direction; the delay runs again.
	/// </summary>
	public void ResetToBeginning() {
		mStarted = false;
		mFactor = (mDirection < 0f) ? 1f : 0f;
		Sample();
	}
}

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;

	UIRect mRect;
	float mValue = 1f;

	UIRect cachedRect {
		get {
			if (mRect == null) {
				mRect = GetComponent<UIRect>();
				if (mRect == null) mRect = GetComponentInChildren<UIRect>();
			}
			return mRect;
		}
	}

	public float value {
		get { return (cachedRect != null) ? cachedRect.alpha : mValue; }
		set {
			mValue = value;
			if (cachedRect != null) cachedRect.alpha = value;
		}
	}

	protected override void OnUpdate(float factor) { value = Mathf.Lerp(from, to, factor); }
}

public class TweenColor : UITweener {
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float factor) {
		// Only a UIWidget is tinted; NGUI's TweenColor also colours a renderer's material or a
		// light.
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.color = Color.Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) { transform.localPosition = from * (1f - factor) + to * factor; }
}

public class TweenRotation : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) { transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor); }
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor) { transform.localScale = from * (1f - factor) + to * factor; }
}
