using UnityEngine;

/// <summary>
/// The main bar of the base camp screens.
/// </summary>
public class NGuiMainBarManager : MonoBehaviour {
}
