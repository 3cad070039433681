	/*
	 * Shows letterbox bars for cutscenes by sliding a top and a bottom line between y = ±500 and y
	 * = ±360 with TweenPosition. Starting hides the in-game GUI and any notification or kills
	 * combo. Ending slides the bars out, and 2.5 s later switches the panel off and restores the
	 * previous GUI visibility once the tutorial is done.
	 */
	using UnityEngine;
	using System.Collections;
public class NGuiCinematicPanel : MonoBehaviour {

	public GameObject topLine;
	public GameObject bottomLine;

	public NGuiGameManager nGuiGameManager;

	public bool IsActive { get; private set; }

	public void Activate() {
		
		NGUITools.SetActive(gameObject, true);
		StartCinematic(true);
	}

	public void Deactivate() {

		EndCinematic(true);

		// BUG with action not hiding
		if (gameObject.activeSelf) {
			// Coroutines cannot start on an inactive object, which is why the delayed hide is
			// scheduled only when the panel is active.
			StartCoroutine(HidePanel(2.5f));
		}
	}

	IEnumerator HidePanel(float delay) {
		yield return new WaitForSeconds(delay);
		NGUITools.SetActive(gameObject, false);
		
		IsActive 			= false;

		// While the tutorial is still running, the GUI stays hidden after the cinematic.
		if (Tutorial.TutorialState == TutorialState.done) {
			nGuiGameManager.SetPreviousVisibilityGui();
		}
	}

	public void StartCinematic(bool tweened) {

		HideGUI();

		IsActive 			= true;

		TweenPosition tpTop = topLine.GetComponent<TweenPosition>();
		TweenPosition tpBot = bottomLine.GetComponent<TweenPosition>();

		// EndCinematic reuses the same two tweens with from and to swapped, so each start rewrites
		// both ends and resets before playing.
		if (tweened) {

			tpTop.enabled 	= true;
			tpTop.from 		= new Vector3( 0.0f, 500.0f, 0.0f);
			tpTop.to 		= new Vector3( 0.0f, 360.0f, 0.0f);
			tpTop.ResetToBeginning();
			tpTop.PlayForward();

			tpBot.enabled 	= true;
			tpBot.from 		= new Vector3( 0.0f, -500.0f, 0.0f);
			tpBot.to 		= new Vector3( 0.0f, -360.0f, 0.0f);
			tpBot.ResetToBeginning();
			tpBot.PlayForward();

		// Setting on initial positions
		} else {

			tpTop.enabled 	= false;
			topLine.transform.localPosition = new Vector3(0.0f, 360.0f, 0.0f);

			tpBot.enabled 	= false;
			bottomLine.transform.localPosition = new Vector3(0.0f, -360.0f, 0.0f);
		}
	}

	// Hide all GUI elements which lays under TOP and BOTTOM line
	void HideGUI() {

		nGuiGameManager.SetVisibilityGui(false);

		// Only one overlay is closed per call: the kills combo is checked only when no
		// notification is showing.
		if (nGuiGameManager.nguiInGameNotification.IsShowingNotification) {

			nGuiGameManager.nguiInGameNotification.Deactivate();

		} else if (nGuiGameManager.nGuiKillsCombo.IsShowingKillsCombo) {
			
			nGuiGameManager.nGuiKillsCombo.Deactivate();
		}
	}

	public void EndCinematic(bool tweened) {

		IsActive 	= false;

		TweenPosition tpTop = topLine.GetComponent<TweenPosition>();
		TweenPosition tpBot = bottomLine.GetComponent<TweenPosition>();

		if (tweened) {

			tpTop.enabled 	= true;
			tpTop.to 		= new Vector3( 0.0f, 500.0f, 0.0f);
			tpTop.from 		= new Vector3( 0.0f, 360.0f, 0.0f);
			tpTop.ResetToBeginning();
			tpTop.PlayForward();

			tpBot.enabled 	= true;
			tpBot.to 		= new Vector3( 0.0f, -500.0f, 0.0f);
			tpBot.from 		= new Vector3( 0.0f, -360.0f, 0.0f);
			tpBot.ResetToBeginning();
			tpBot.PlayForward();

		// Setting on final positions
		} else {

			tpTop.enabled 	= false;
			topLine.transform.localPosition = new Vector3(0.0f, 500.0f, 0.0f);

			tpBot.enabled 	= false;
			bottomLine.transform.localPosition = new Vector3(0.0f, -500.0f, 0.0f);
		}
	}
}
