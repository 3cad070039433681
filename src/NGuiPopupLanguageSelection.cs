using UnityEngine;

/// <summary>
/// Class to handle language popup in the options menu.
/// </summary>
[RequireComponent(typeof(UIPopupList))]
public class NGuiPopupLanguageSelection : MonoBehaviour {

	/// <summary>
	/// The popup list.
	/// </summary>
	private UIPopupList mList;

	/// <summary>
	/// Called by Unity.
	/// </summary>
	void Start() {
		mList = GetComponent<UIPopupList>();
		// A saved language without a case leaves the popup's own initial value.
		switch (SaveLoad.data.language) {
		case SystemLanguage.English:
			mList.value = "ENGLISH";
			break;
		case SystemLanguage.German:
			mList.value = "DEUTSCH";
			break;
		case SystemLanguage.Spanish:
			mList.value = "ESPAÑOL";
			break;
		case SystemLanguage.Russian:
			mList.value = "русский";
			break;
		case SystemLanguage.Chinese:
			mList.value = "简体中文";
			break;
		case SystemLanguage.Japanese:
			mList.value = "日本語";
			break;
		}
		// The labels set above must match the strings compared in OnChange, or a selection changes
		// nothing.
		EventDelegate.Add(mList.onChange, OnChange);
	}

	/// <summary>
	/// Raises the change event.
	/// Changes language accroding to selection and save in SaveLoad.data.
	/// </summary>
	void OnChange() {
		// Localization takes the English language name while the save keeps the SystemLanguage
		// value; an unlisted value changes neither.
		switch(UIPopupList.current.value) {
		case ("ENGLISH"):
			Localization.language = "English";
			SaveLoad.data.language = SystemLanguage.English;
			break;
		case ("DEUTSCH"):
			Localization.language = "German";
			SaveLoad.data.language = SystemLanguage.German;
			break;
		case ("ESPAÑOL"):
			Localization.language = "Spanish";
			SaveLoad.data.language = SystemLanguage.Spanish;
			break;
		case ("русский"):
			Localization.language = "Russian";
			SaveLoad.data.language = SystemLanguage.Russian;
			break;
		case ("简体中文"):
			Localization.language = "Chinese";
			SaveLoad.data.language = SystemLanguage.Chinese;
			break;
		case ("日本語"):
			Localization.language = "Japanese";
			SaveLoad.data.language = SystemLanguage.Japanese;
			break;
		}
	}
}
