/// <summary>
/// Finish without using the given support.
/// </summary>
public class DontUseSupportMissionAttributes : MissionAttributes {
	public SupportType type;

	public DontUseSupportMissionAttributes (MissionType type) : base (type) {}
}
