/*
 * An empty behaviour that only makes Unity require a UIInput component on its object.
 */
using UnityEngine;

[RequireComponent(typeof(UIInput))]
public class UIInputOnGUI : MonoBehaviour
{
}
