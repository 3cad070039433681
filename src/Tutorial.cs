/*
 * Holds the tutorial progress as static state, which is read from and written to SaveLoad.data.
 */
using UnityEngine;

public class Tutorial {
	
	static bool initialized;
	static TutorialState tutorialState;

	static bool isCompleted;

	static Tutorial _current = null;
	public static Tutorial Current {
		// Init creates the instance only while the application is playing, so outside play mode
		// Current returns null.
		get { Init(); return _current; }
	}

	static void Init() {
		
		if (!initialized) {

			if (!Application.isPlaying)
				return;

			_current 		= new Tutorial();
			initialized 	= true;

			tutorialState 	= TutorialState.introTutorial;
		}
	}

	public static TutorialState TutorialState { 
		get {
			return tutorialState; 
		}
		set {
			tutorialState = value;
		}
	}

	public void LoadData() {

		Init();

		// On the first start the state resets to introTutorial and the flag is cleared; later
		// starts take the saved state.
		if (!SaveLoad.data.tutorialFirstStart) {
			tutorialState = SaveLoad.data.tutorialState;

			if (tutorialState == TutorialState.done) {
				isCompleted = true;
			}

		} else {
			tutorialState = TutorialState.introTutorial;
			SaveLoad.data.tutorialFirstStart = false;
		}
	}

	public TutorialState GetTutorialState() {
		return tutorialState;
	}

	public void SaveData(bool hardSave = false) {

		SaveLoad.data.tutorialState = tutorialState;
	}

	public void DebugLog() {
		Functions.Tom("***TUTORIAL: " + tutorialState + " ***");
	}
}
