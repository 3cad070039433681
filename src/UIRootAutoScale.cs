using UnityEngine;

/// <summary>
/// Marks the UIRoot of the base camp screens (NGuiScreens.UIRootAutoScale).
/// </summary>
public class UIRootAutoScale : MonoBehaviour {
}
