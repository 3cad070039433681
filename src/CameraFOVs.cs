/// <summary>
/// Camera view levels. Each value is the level's base field of view in degrees; FpsCamera subtracts
/// that level's offset from it. The aim levels narrow the view by their magnification.
/// </summary>
public enum CameraFOVs {
	normal = 60,
	aim0x = 45,
	aim2x = 39,
	aim4x = 26,
	aim6x = 22,
	aim8x = 20,
	aimSnipe = 18,
	cutscene = 35
}
