/// <summary>
/// Pop-up for a mission of the current level that was just completed.
/// </summary>
public class MissionInGameNotification : InGameNotification {

	public MissionInGameNotification(MissionType missionType) : base(Type.Mission) {
		MissionType = missionType;
	}

	public MissionType MissionType { get; private set; }
}
