using UnityEngine;

/// <summary>
/// The store screen.
/// </summary>
public class NGuiScreenStore : MonoBehaviour {
}
