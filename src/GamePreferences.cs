using UnityEngine;

/// <summary>
/// Game-wide settings component on the GameSettings object.
/// </summary>
public class GamePreferences : MonoBehaviour {
}
