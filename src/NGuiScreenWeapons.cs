using UnityEngine;

/// <summary>
/// The weapons screen.
/// </summary>
public class NGuiScreenWeapons : MonoBehaviour {
}
