// Stands in for NGUI's input and layout components (UICamera, UIGrid, UIPlayTween, UIPopupList, UIInput).
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every enabled UI camera is in list; the flags say which input it takes.
/// </summary>
public class UICamera : MonoBehaviour {
	public static BetterList<UICamera> list = new BetterList<UICamera>();

	public bool useMouse = true;
	public bool useTouch = true;
	public bool useKeyboard = true;
	public bool useController = true;
	public bool allowMultiTouch = true;

	void OnEnable() { list.Add(this); }

	void OnDisable() { list.Remove(this); }
}

/// <summary>
/// Lays its active children out in one row of cells.
/// </summary>
public class UIGrid : MonoBehaviour {
	public float cellWidth = 200f;

	public void Reposition() {
		int x = 0;
		Transform myTrans = transform;
		for (int i = 0; i < myTrans.childCount; ++i) {
			Transform t = myTrans.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			t.localPosition = new Vector3(cellWidth * x++, 0f, t.localPosition.z);
		}
	}
}

/// <summary>
/// Plays the tweeners of tweenTarget (its own object when unset).
/// </summary>
public class UIPlayTween : MonoBehaviour {
	public GameObject tweenTarget;

	public void Play(bool forward) {
		GameObject go = (tweenTarget != null) ? tweenTarget : gameObject;
		foreach (UITweener tw in go.GetComponents<UITweener>()) {
			if (forward) tw.PlayForward();
			else tw.PlayReverse();
		}
	}
}

/// <summary>
/// Setting a new value runs onChange, with current set to this list meanwhile.
/// </summary>
public class UIPopupList : MonoBehaviour {
	public static UIPopupList current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mSelectedItem;

	public string value {
		get { return mSelectedItem; }
		set {
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			UIPopupList old = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = old;
		}
	}
}

/// <summary>
/// A text field; only required as a component (UIInputOnGUI), nothing takes keyboard input here.
/// </summary>
public class UIInput : MonoBehaviour {
}
