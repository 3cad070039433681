using UnityEngine;

/// <summary>
/// The weapon slots screen.
/// </summary>
public class NGuiScreenSlots : MonoBehaviour {
}
