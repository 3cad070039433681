	/*
	 * Shows a bullet count as text in the "Bullets" child label; Init must run before
	 * SetBulletsCount.
	 */
	using UnityEngine;
public class NGuiBulletsCount : MonoBehaviour {
	
	UILabel bullets;

	public void Init() {

		bullets = transform.Find("Bullets").GetComponent<UILabel>();
	}

	public void SetBulletsCount(int count) {

		bullets.text = count.ToString();
	}
}
