/*
 * Base for pop-up windows that fade a "Background" child in and out with a TweenAlpha and block
 * NGUI touch input while shown. Subclasses call Init once, then Activate to show and Deactivate to
 * hide. Hiding completes only when the reverse fade ends: input is re-enabled, the object is
 * switched off and IsActive becomes false.
 */
using UnityEngine;

public class NGuiBasicWindow : MonoBehaviour {

	public bool IsActive { get; private set; }

	TweenAlpha background_ta;
	TweenAlpha grayFader_ta;

	NGuiTouchController nguiTouchController;

	protected Transform myTransform;

	// PROTECTED

	protected void Init() {

		myTransform			= transform;

		background_ta		= myTransform
			.Find("Background").gameObject
			.GetComponent<TweenAlpha>();

		nguiTouchController = GameObject.FindGameObjectWithTag("NGui")
			.GetComponent<NGuiLoader>().nGuiTouchController;
	}

	protected void Activate() {
		
		IsActive 	= true;

		NGUITools.SetActive(gameObject, true);

		// BLOCK INPUT FOR NGUI
		nguiTouchController.AllowInputTouches(false);

		ActivateVisualEffects();

		SoundManager.Play(SoundManager.Instance.popUp, false);
	}

	void ActivateVisualEffects() {

		// Clearing the callbacks keeps an AfterBasicDeactivate left by an earlier Deactivate from
		// hiding the window when this fade-in ends.
		background_ta.onFinished.Clear();
		background_ta.PlayForward();
		background_ta.ResetToBeginning();
		background_ta.PlayForward();
	}

	protected void Deactivate() {
		
		// ALLOW INPUT FOR NGUI AFTER TIME
		nguiTouchController.DisableTouchesForTime( 
			background_ta.duration );

		DeactivateVisualEffects();
	}

	void DeactivateVisualEffects() {
		
		background_ta.PlayReverse();

		AddAfterDeactivate(AfterBasicDeactivate);
	}

	void AfterBasicDeactivate() {
		
		// ALLOW INPUT FOR NGUI
		nguiTouchController.AllowInputTouches(true);

		NGUITools.SetActive(gameObject, false);

		IsActive 	= false;
	}
	
	protected void AddAfterDeactivate(EventDelegate.Callback del) {
		background_ta.AddOnFinished(del);
	}
}
