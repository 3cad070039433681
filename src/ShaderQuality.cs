using UnityEngine;

/// <summary>
/// This example illustrates how Unity's quality settings can be modified by scripts at runtime.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/Examples/Shader Quality")]
public class ShaderQuality : MonoBehaviour
{
	int mCurrent = 600;

	void Update ()
	{
		// Quality level 0 gives LOD 100 and level 5 gives 600. Starting at 600 means level 5 never
		// writes globalMaximumLOD.
		int newValue = (QualitySettings.GetQualityLevel() + 1) * 100;

		if (mCurrent != newValue)
		{
			mCurrent = newValue;
			Shader.globalMaximumLOD = mCurrent;
		}
	}
}
