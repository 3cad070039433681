/// <summary>
/// Statistics totals of one level over all its runs.
/// </summary>
public class LevelStats
{
	public int ammoSpentTotal;
	public int headshotsTotal;
	public int hitsTotal;
	public int killsTotal;
	public int playCountTotal;

	public int DronesKillTotal { get; set; }
	public float LevelTimeTotal { get; set; }
	public int CoversTotal { get; set; }
	public int CombosTotal { get; set; }
	public bool PlayedAtFirstAttempt { get; set; }
	public int DeathsTotal { get; set; }
	public bool IntroSkippable { get; set; }
	public bool OutroSkippable { get; set; }

	/// <summary>
	/// Hits over ammo spent, e.g. 30 hits of 60 shots give 0.5; -1 when nothing was fired.
	/// </summary>
	public float GetAccuracyTotal()
	{
		if (ammoSpentTotal == 0)
			return -1f;

		return hitsTotal / (float)ammoSpentTotal;
	}
}
