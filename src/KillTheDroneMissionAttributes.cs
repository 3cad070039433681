/// <summary>
/// Kill the drone of the given type.
/// </summary>
public class KillTheDroneMissionAttributes : MissionAttributes {
	public EnemyType type;

	public KillTheDroneMissionAttributes (MissionType type) : base (type) {}
}
