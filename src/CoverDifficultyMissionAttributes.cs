/// <summary>
/// Select the given cover difficulty.
/// </summary>
public class CoverDifficultyMissionAttributes : MissionAttributes {
	public CoverDifficulty type;

	public CoverDifficultyMissionAttributes (MissionType type) : base (type) {}
}
