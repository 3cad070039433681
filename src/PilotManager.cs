using UnityEngine;

/// <summary>
/// The pilot shown in the base camp (NGuiScreens.pilotManager).
/// </summary>
public class PilotManager : MonoBehaviour {
}
