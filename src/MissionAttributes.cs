using UnityEngine;

/// <summary>
/// The attributes of one mission, referenced from LevelSettings.missionAtts in the inspector.
/// </summary>
public class MissionAttributes : ScriptableObject
{
	public MissionType missionType = MissionType.none;
	/// <summary>
	/// The mission must be done within one run: the progress of a not completed one is cleared.
	/// </summary>
	public bool justOnce;

	public MissionAttributes(MissionType type) { missionType = type; }
}
