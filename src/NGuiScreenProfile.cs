using UnityEngine;

/// <summary>
/// The profile screen.
/// </summary>
public class NGuiScreenProfile : MonoBehaviour {
}
