/*
 * Base for enemy components: it holds type, category, spawn timeout range and scoring fields, and
 * finds the GameManager on Awake.
 */
using UnityEngine;

public abstract class BasicEnemyBehaviour : MonoBehaviour {

	public EnemyTypes myType;
	public EnemyCategory category;
	public float spawnTimeoutMin;
	public float spawnTimeoutMax;

	public BasicSpawn MySpawn { get; set; }
	protected GameManager gameManager;
	protected Transform myTransform;
	public int scoreForAllParts = 30;
	public int mainPartCount = 5;

	abstract public void Init( BasicSpawn spawn );
	abstract public void IncreaseDeadMainPart();
	abstract public int GetDeadMainPartCount();
	
	void Awake()
	{
		// If no object has the GameMaster tag, gameManager stays null, and EnemyDrone's Update
		// then does nothing.
		GameObject gmGo = GameObject.FindGameObjectWithTag("GameMaster");
		if(gmGo)
			gameManager = gmGo.GetComponent<GameManager>();
	}
}
