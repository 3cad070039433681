/// <summary>
/// The runtime state of one mission: completion and progress. Its type and target come from the
/// attributes asset.
/// </summary>
public class Mission
{
	public MissionAttributes MissionAttributes { get; set; }
	public bool IsCompleted { get; set; }
	/// <summary>
	/// Counter towards the mission's target, saved as SL_Mission.intProgress.
	/// </summary>
	public int Progress { get; set; }

	public Mission(MissionAttributes missionAttributes)
	{
		MissionAttributes = missionAttributes;
	}

	public new MissionType GetType()
	{
		return MissionAttributes.missionType;
	}
}
