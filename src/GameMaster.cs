using UnityEngine;

/// <summary>
/// The component on the object tagged "GameMaster": the game state of GameManager plus the level's
/// main parts (player, in-game GUI, slow motion) and whether the running cinematic was skipped.
/// </summary>
public class GameMaster : GameManager {

	private PlayerBehaviour playerBehaviour;
	private NGuiGameManager nGui;

	/// <summary>
	/// Set when the player skips the running cinematic.
	/// </summary>
	public bool SkippedScene { get; set; }

	/// <summary>
	/// The SlowMotionManager on this object.
	/// </summary>
	public SlowMotionManager SlowMotionManager {
		get { return GetComponent<SlowMotionManager>(); }
	}

	/// <summary>
	/// The PlayerBehaviour on the object tagged "Player", found on first use.
	/// </summary>
	public PlayerBehaviour PlayerBehaviour {
		get {
			if (playerBehaviour == null)
				playerBehaviour = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBehaviour>();
			return playerBehaviour;
		}
	}

	/// <summary>
	/// The in-game GUI on the object named "NGUI_Game", found on first use.
	/// </summary>
	public NGuiGameManager NGui {
		get {
			if (nGui == null)
				nGui = GameObject.Find("NGUI_Game").GetComponent<NGuiGameManager>();
			return nGui;
		}
	}
}
