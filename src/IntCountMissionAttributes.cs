/// <summary>
/// Missions with a number to reach (kills, seconds, headshots...): count.
/// </summary>
public class IntCountMissionAttributes : MissionAttributes {
	public int count;

	public IntCountMissionAttributes (MissionType type) : base (type) {}
}
