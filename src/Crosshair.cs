/// <summary>
/// The crosshair a weapon shows.
/// </summary>
[System.Serializable]
public class Crosshair {
	public CrosshairType type;
}
