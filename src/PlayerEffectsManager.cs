using UnityEngine;

/// <summary>
/// The player's effects, on the player or a child; the mouth source plays the player's voice.
/// </summary>
public class PlayerEffectsManager : MonoBehaviour {

	public AudioSource mouthAudioSource;

	public AudioSource MouthAudioSource {
		get { return mouthAudioSource; }
	}
}
