using UnityEngine;

/// <summary>
/// The base camp's main menu screen.
/// </summary>
public class NGuiMainMenuManager : MonoBehaviour {
}
