/// <summary>
/// The player's camera move sensitivity, read by CameraManager when a level starts.
/// </summary>
public class SensitivityManager {

	private static SensitivityManager instance;

	public static SensitivityManager Instance {
		get {
			if (instance == null)
				instance = new SensitivityManager();
			return instance;
		}
	}

	private float sensitivity = 0.5f;

	public float Sensitivity {
		get { return sensitivity; }
		set { sensitivity = value; }
	}
}
