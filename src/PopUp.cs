/// <summary>
/// A pop-up waiting in PopUpManager until a scene it is enabled in shows it (NGuiPopUpManager).
/// </summary>
public class PopUp
{
	public enum Type
	{
		BucksGift,
		OMGift,
		CloudSave
	}

	/// <summary>
	/// Flags: a pop-up may be enabled in several scenes.
	/// </summary>
	[System.Flags]
	public enum Scenes
	{
		BaseCamp = 1
	}

	/// <param name="text">Text shown in the pop-up.</param>
	public PopUp(string text, Type popUpType, Scenes enabledScenes)
	{
		Text = text;
		PopUpType = popUpType;
		EnabledScenes = enabledScenes;
	}

	public string Text { get; private set; }
	public Type PopUpType { get; private set; }
	public Scenes EnabledScenes { get; private set; }
}
