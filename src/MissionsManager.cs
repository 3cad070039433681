using UnityEngine;

/// <summary>
/// Marks the match's mission tracking on the GameMaster object, where PlayerPreferences.Init finds
/// it; the missions themselves live in MissionsPreferences.
/// </summary>
public class MissionsManager : MonoBehaviour {
}
