using UnityEngine;

/// <summary>
/// The war map screen.
/// </summary>
public class NGuiScreenWarmap : MonoBehaviour {
}
