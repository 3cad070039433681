using UnityEngine;

/// <summary>
/// Plays music-side voice clips. It holds no clips of its own, so the first use creates it on its own
/// object, kept between levels; one placed in a scene becomes the Instance in Awake.
/// </summary>
public class MusicManager : MonoBehaviour {

	private static MusicManager instance;

	public static MusicManager Instance {
		get {
			if (instance == null)
				instance = new GameObject("MusicManager").AddComponent<MusicManager>();
			return instance;
		}
	}

	/// <summary>
	/// Plays the voice clips; slow motion leaves its pitch alone.
	/// </summary>
	public AudioSource VoiceAudioSource { get; private set; }

	private void Awake() {
		instance = this;
		VoiceAudioSource = gameObject.AddComponent<AudioSource>();
		DontDestroyOnLoad(gameObject);
	}

	public void PlayVoiceClip(AudioClip c) {
		VoiceAudioSource.clip = c;
		VoiceAudioSource.Play();
	}
}
