using UnityEngine;

/// <summary>
/// Shows the pop-ups queued in PopUpManager that the scene allows, one at a time, each made from
/// its prefab under this object. The next one is shown once the previous one is destroyed.
/// </summary>
public class NGuiPopUpManager : MonoBehaviour
{
	public GameObject cloudSavePopUpPrefab;
	public GameObject giftPopUpPrefab;

	bool initialized;
	PopUp.Scenes scene;
	GameObject shown;

	public void Init(PopUp.Scenes scene)
	{
		this.scene = scene;
		initialized = true;
		ShowNext();
	}

	void Update()
	{
		if (initialized && shown == null)
			ShowNext();
	}

	void ShowNext()
	{
		PopUp popUp = PopUpManager.Instance.TakePopUp(scene);
		if (popUp == null)
			return;

		if (popUp.PopUpType == PopUp.Type.CloudSave) {
			shown = NGUITools.AddChild(gameObject, cloudSavePopUpPrefab);
			NGuiCloudSavePopUp cloudSavePopUp = shown.GetComponent<NGuiCloudSavePopUp>();
			cloudSavePopUp.Init();
			cloudSavePopUp.SetCloudSavePopUp((CloudSavePopUp)popUp);
		} else {
			shown = NGUITools.AddChild(gameObject, giftPopUpPrefab);
			shown.GetComponent<NGuiGiftPopUp>().SetGiftPopUp(popUp);
		}
	}
}
