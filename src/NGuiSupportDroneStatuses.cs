using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Parent of the buff icons (NGuiSupportDroneStatus), laid out in a row in child order. When an icon
/// goes, the ones after it slide up to close the gap.
/// </summary>
public class NGuiSupportDroneStatuses : MonoBehaviour {

	private const float MOVE_TIME = 0.3f;

	/// <summary>
	/// Each icon after the removed one tweens to the place of the icon before it.
	/// </summary>
	public void SetTweenForRemovingSupport(GameObject go) {
		Transform myTransform = transform;
		List<Vector3> places = new List<Vector3>();
		int removedIndex = -1;

		for (int i = 0; i < myTransform.childCount; i++) {
			Transform child = myTransform.GetChild(i);
			if (child.gameObject == go)
				removedIndex = i;
			places.Add(PlaceOf(child));
		}

		if (removedIndex < 0)
			return;

		for (int i = removedIndex + 1; i < myTransform.childCount; i++) {
			MoveTo(myTransform.GetChild(i).gameObject, places[i - 1]);
		}
	}

	/// <summary>
	/// An icon still sliding counts as being at the end of its slide.
	/// </summary>
	private Vector3 PlaceOf(Transform icon) {
		TweenPosition tween = icon.GetComponent<TweenPosition>();
		if (tween != null && tween.enabled)
			return tween.to;
		return icon.localPosition;
	}

	private void MoveTo(GameObject icon, Vector3 place) {
		TweenPosition tween = icon.GetComponent<TweenPosition>();
		if (tween == null)
			tween = icon.AddComponent<TweenPosition>();

		tween.from = icon.transform.localPosition;
		tween.to = place;
		tween.duration = MOVE_TIME;
		tween.style = UITweener.Style.Once;
		tween.ResetToBeginning();
		tween.PlayForward();
	}
}
