/// <summary>
/// Tutorial messages shown during a cinematic.
/// </summary>
public static class CinematicTutorial {

	public enum MessageType {
		None,
		CoverSwitch,
		Cover,
		Switch
	}
}
