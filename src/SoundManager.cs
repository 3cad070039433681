using UnityEngine;

/// <summary>
/// Plays the interface sounds. A scene component, as it holds the clips set in the scene; Awake makes
/// it the Instance.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioClip popUp;
	public AudioClip click01;
	public AudioClip levelUp;
	public AudioClip missionComplete;

	private AudioSource source;

	public static SoundManager Instance { get; private set; }

	private void Awake() {
		Instance = this;
		source = gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Plays the clip on the sound manager's source, repeating it when loop is set.
	/// </summary>
	public static void Play(AudioClip clip, bool loop) {
		AudioSource s = Instance.source;
		s.clip = clip;
		s.loop = loop;
		s.Play();
	}
}
