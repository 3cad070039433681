/*
 * Shows or hides its own NGUI object; ExecuteSkip flags GameMaster's scene as skipped, resets time
 * scale, then hides the button.
 */
using UnityEngine;
public class NGuiSkipButton : MonoBehaviour {

	private GameMaster gameMaster;

	// Use this for initialization
	void Start () 
	{
		gameMaster= GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
	
	}
	public void SetVisibility(bool v)
	{
		NGUITools.SetActive(gameObject, v);
	}
	public void ExecuteSkip()
	{
		gameMaster.SkippedScene=true;
		gameMaster.SlowMotionManager.ResetTimeScale();
		SetVisibility(false);    
	}
}
