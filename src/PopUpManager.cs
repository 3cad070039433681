using System.Collections.Generic;

/// <summary>
/// Queue of the pop-ups to show; NGuiPopUpManager takes them in the scenes that allow them.
/// </summary>
public class PopUpManager
{
	static PopUpManager instance;

	public static PopUpManager Instance {
		get {
			if (instance == null)
				instance = new PopUpManager();
			return instance;
		}
	}

	readonly List<PopUp> popUps = new List<PopUp>();

	public void AddPopUp(PopUp popUp)
	{
		popUps.Add(popUp);
	}

	/// <summary>
	/// Queues a gift pop-up showing the amount, e.g. "10,000", in the base camp.
	/// </summary>
	public void AddGiftPopUp(Currency currency, int amount)
	{
		AddPopUp(new PopUp(amount.GetCurrencyFormat(), currency == Currency.bucks ? PopUp.Type.BucksGift : PopUp.Type.OMGift, PopUp.Scenes.BaseCamp));
	}

	/// <summary>
	/// Removes and returns the first queued pop-up enabled in the scene, or null when there is none.
	/// </summary>
	public PopUp TakePopUp(PopUp.Scenes scene)
	{
		for (int i = 0; i < popUps.Count; i++) {
			if ((popUps[i].EnabledScenes & scene) != 0) {
				PopUp popUp = popUps[i];
				popUps.RemoveAt(i);
				return popUp;
			}
		}
		return null;
	}
}
