using UnityEngine;

/// <summary>
/// NGUI pop-up of a gift: its amount and the icon of its currency.
/// </summary>
public class NGuiGiftPopUp : NGuiBasicPopUp
{
	public void SetGiftPopUp(PopUp popUp)
	{
		Init();
		SetBasicPopUp();
		myTransform.Find("Background/Foreground/Amount").GetComponent<UILabel>().text = popUp.Text;
		NGUITools.SetActive(myTransform.Find("Background/Foreground/Bucks").gameObject, popUp.PopUpType == PopUp.Type.BucksGift);
		NGUITools.SetActive(myTransform.Find("Background/Foreground/OMs").gameObject, popUp.PopUpType == PopUp.Type.OMGift);
	}

	/// <summary>
	/// Closes the pop-up (its button); it is destroyed after the fade.
	/// </summary>
	public void Close()
	{
		Deactivate();
		SoundManager.Play(SoundManager.Instance.click01, false);
	}
}
