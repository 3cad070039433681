using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class to control scroll view scroll position pointers via NGui.
/// </summary>
public class NGuiScrollViewPointers : MonoBehaviour {

	/// <summary>
	/// Pointers grid reference.
	/// </summary>
	public UIGrid grid;
	/// <summary>
	/// Scroll view pointer prefab reference.
	/// </summary>
	public GameObject scrollViewPointerPrefab;

	/// <summary>
	/// List of pointers.
	/// </summary>
	private List<GameObject> pointers;
	/// <summary>
	/// List of PlayUitweens corresponding to the pointers in <see cref="pointers"/> at the same index.
	/// </summary>
	private List<UIPlayTween> pointersPlayTween;
	/// <summary>
	/// Stores the current index.
	/// -1 if not set or reset.
	/// </summary>
	private int currentIndex = -1;

	/// <summary>
	/// Initialize scroll view pointers with the given count.
	/// Will <see cref="Clear"/> any existing pointers.
	/// </summary>
	/// <param name="pointersCount">Count of pointers to initialize.</param>
	public void Init(int pointersCount) {
		// Reset because the old index points into pointers that Clear is about to destroy.
		currentIndex = -1;
		Clear();
		// The lists are created on the first Init only; before that Clear does nothing.
		if (pointers == null) {
			pointers = new List<GameObject>();
			pointersPlayTween = new List<UIPlayTween>();
		}
		for(int i=0; i<pointersCount; i++) {
			pointers.Add(NGUITools.AddChild(grid.gameObject, scrollViewPointerPrefab));
			// The local scale is fixed at 0.58; the Vector2 becomes a Vector3 with z set to 0.
			pointers[pointers.Count-1].transform.localScale = new Vector2(.58f, .58f);
			// Kept at the same index as pointers; a prefab without UIPlayTween leaves a null entry
			// here.
			pointersPlayTween.Add(pointers[pointers.Count-1].GetComponent<UIPlayTween>());
		}
		// Lays out the new children in the grid.
		grid.Reposition();
	}

	/// <summary>
	/// Destroys any existing pointer and clears the list. 
	/// </summary>
	public void Clear() {
		if (pointers != null) {
			for(int i=0; i<pointers.Count; i++) {
				NGUITools.Destroy(pointers[i]);
			}
			pointers.Clear();
			pointersPlayTween.Clear();
		}
	}

	/// <summary>
	/// Gets or sets the index of the current pointer.
	/// Trying to set an index out of bounds is ignored.
	/// </summary>
	/// <value>Index of the current pointer.</value>
	public int CurrentIndex {
		get {
			return currentIndex;
		}
		set {
			if (currentIndex != value) {
				// The previous pointer plays back only when its index is valid, which also skips
				// -1.
				if (pointers.Count > currentIndex && currentIndex > -1)
					pointersPlayTween[currentIndex].Play(false);
				// An out-of-range value leaves currentIndex as it was, though the previous pointer
				// has already been played back.
				if (value > -1 && pointers.Count > value) {
					pointersPlayTween[value].Play(true);
					currentIndex = value;
				}
			}
		}
	}

	/// <summary>
	/// Gets the count of existing pointers.
	/// </summary>
	/// <value>The count of pointers.</value>
	public int Count {
		get {
			if (pointers != null)
				return pointers.Count;
			return 0;
		}
	}

	/// <summary>
	/// Starts the tween in.
	/// </summary>
	/// <param name="delay">Delay of tween in seconds.</param>
	/// <param name="duration">Duration of tween in seconds.</param>
	public void StartTweenIn(float delay, float duration=.4f) {
		// Needs a TweenPosition on this object; in and out share it, out playing the same tween in
		// reverse.
		GetComponent<TweenPosition>().delay = delay;
		GetComponent<TweenPosition>().duration = duration;
		GetComponent<TweenPosition>().PlayForward();
	}
	
	/// <summary>
	/// Starts the tween out.
	/// </summary>
	/// <param name="delay">Delay of tween in seconds.</param>
	/// <param name="duration">Duration of tween in seconds.</param>
	public void StartTweenOut(float delay, float duration=.4f) {
		GetComponent<TweenPosition>().delay = delay;
		GetComponent<TweenPosition>().duration = duration;
		GetComponent<TweenPosition>().PlayReverse();
	}
}
