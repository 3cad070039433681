/// <summary>
/// Serializable player settings: music and sound volume, move sensitivity, one toggle.
/// </summary>
[System.Serializable]
public struct SL_Options
{
	public float musicVolume;
	public float soundVolume;
	public float moveSensitivity;
	public bool everyplayEnabled;
}
