/*
 * Computes game-wide statistics by summing or averaging the per-level stats held in the scene's
 * LevelPreferences, plus one value kept directly in SaveLoad.data. A single lazily created
 * instance is reached through GS, and on the first read of any level-based total it finds the
 * object tagged GameSettings and caches its LevelPreferences component. Nothing is stored here:
 * each getter walks LevelPreferences.Levels again on every read, so a result reflects the Level
 * objects as they are at that moment.
 */
using UnityEngine;

public class GlobalStatistics{
	
	private LevelPreferences levelPreferences;

	private static GlobalStatistics statistics;
	/// <summary>
	/// The private constructor leaves GS as the only way to obtain an instance.
	/// </summary>
	private GlobalStatistics() {}

	public static GlobalStatistics GS
	{
		get{
			if(statistics == null)
			{
				statistics = new GlobalStatistics();
			}
			return statistics;
		}
	}
	
	/// <summary>
	/// The cached reference is looked up again whenever Unity's overloaded == reports it missing or
	/// destroyed, for example after a scene change; if no active object carries the GameSettings
	/// tag, the lookup ends in an exception.
	/// </summary>
	private LevelPreferences LevelPreferences{
		get{
			if(levelPreferences == null){
				levelPreferences = GameObject.FindGameObjectWithTag("GameSettings").GetComponent<LevelPreferences>();
			}
			return levelPreferences;
		}
		set{}
	}
		
	public int DeathsTotal{
		get{
			int value = 0;
			for(int i = 0; i < LevelPreferences.Levels.Count; i++){
				value += LevelPreferences.Levels[i].GetLevelStats().DeathsTotal;
			}
			return value;
		}
	}
	
	public float AccuracyTotal {
		get{
			float value = 0;
			int count = 0;
			for(int i = 0; i < LevelPreferences.Levels.Count; i++){
				float levelAccu = LevelPreferences.Levels[i].GetLevelStats().GetAccuracyTotal();
				// Levels reporting -1 or less have no accuracy yet and are left out of the average
				// rather than pulling it down; e.g. 0.5, -1 and 0.7 give 1.2 / 2 = 0.6.
				if (levelAccu > -1)
				{
					value += levelAccu;
					count++;
				}
			}
			// With no level reporting accuracy, count stays 0 and 0 is returned instead of
			// dividing by zero.
			return count > 0 ? (value / count) : 0f;
		}
	}

	public int HeadshotsTotal {
		get{
			int value = 0;
			for(int i = 0; i < LevelPreferences.Levels.Count; i++){
				value += LevelPreferences.Levels[i].GetLevelStats().headshotsTotal;
			}
			return value;
		}
	}

	public int HitsTotal {
		get{
			int value = 0;
			for(int i = 0; i < LevelPreferences.Levels.Count; i++){
				value += LevelPreferences.Levels[i].GetLevelStats().hitsTotal;
			}
			return value;
		}
	}

	public int KillsTotal {
		get{
			int value = 0;
			for(int i = 0; i < LevelPreferences.Levels.Count; i++){
				value += LevelPreferences.Levels[i].GetLevelStats().killsTotal;
			}
			return value;
		}
	}

	public int DronesKillTotal {
		get{
			int value = 0;
			for(int i = 0; i < LevelPreferences.Levels.Count; i++){
				value += LevelPreferences.Levels[i].GetLevelStats().DronesKillTotal;
			}
			return value;
		}
	}
	
	public int AmmoSpentTotal {
		get{
			int value = 0;
			for(int i = 0; i < LevelPreferences.Levels.Count; i++){
				value += LevelPreferences.Levels[i].GetLevelStats().ammoSpentTotal;
			}
			return value;
		}
	}
		
	public float LevelsTimeTotal {
		get{
			float value = 0;
			for(int i = 0; i < LevelPreferences.Levels.Count; i++)
			{
				value += LevelPreferences.Levels[i].GetLevelStats().LevelTimeTotal;
			}
			return value;
		}
	}

	/// <summary>
	/// Unlike the other totals, this reads and writes the save data directly rather than summing
	/// over levels.
	/// </summary>
	public float MenuTimeTotal {
		get{
			return SaveLoad.data.menuTimeTotal;
		}
		set{
			SaveLoad.data.menuTimeTotal  = value;
		}
	}
	
	public int CoversTotal {
		get {
			int value = 0;
			for(int i = 0; i < LevelPreferences.Levels.Count; i++){
				value += LevelPreferences.Levels[i].GetLevelStats().CoversTotal;
			}
			return value;
		}
	}
	
	public int CombosTotal {
		get {
			int value = 0;
			for(int i = 0; i < LevelPreferences.Levels.Count; i++){
				value += LevelPreferences.Levels[i].GetLevelStats().CombosTotal;
			}
			return value;
		}
	}

}
