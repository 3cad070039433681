/// <summary>
/// The runtime state of one level: unlocks, completion, high score, rank progress and statistics.
/// </summary>
public class Level
{
	private LevelStats levelStats = new LevelStats();

	public Level(string name)
	{
		Name = name;
		// The first rank of a level needs 100 XP; each rank needs 1.5 times the previous one.
		XpNeeded = 100;
		XpModyfier = 1.5f;
	}

	public string Name { get; private set; }
	public bool Unlocked { get; set; }
	public bool Completed { get; set; }
	public int HighScore { get; set; }
	public int UnlockedWave { get; set; }
	public int UnlockedCutscene { get; set; }
	public int XpGained { get; set; }
	public int XpNeeded { get; set; }
	public float XpModyfier { get; private set; }
	public int RankGained { get; set; }

	/// <summary>
	/// The statistics totals; LevelPreferences saves and loads them.
	/// </summary>
	public LevelStats GetLevelStats()
	{
		return levelStats;
	}
}
