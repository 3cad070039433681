/*
 * Places a pulsing circle effect over a given UI sprite and replays the scale and alpha tweens on
 * its children on a repeating real-time timer. ActivateCircleNotification caches the transforms
 * and tween arrays on its first call. It then moves the object to the sprite's position, summed up
 * to the NGUI_Game root, resets the children, shows the object and restarts the repeat coroutine.
 * SetColor tints the active child sprites, and DeactivateCircleNotification hides the object.
 */
using UnityEngine;
using System.Collections;

public class NGuiCircleNotification : MonoBehaviour {
	
	public Color blueColor;
	public Color redColor;
	
	public float repeatEvery=3;
	
	public enum CircleColor{Blue, Red};
	TweenScale[] tweenScales;
	TweenAlpha[] tweenAlphas;

	Transform nguiGameTrans;
	Transform myTransform;	
	
	public float Delay{get;set;}
	
	/// <summary>
	/// Puts each direct child back at three times unit scale and fully transparent, which is the
	/// look the tweens start from.
	/// </summary>
	void Reset(){	
		foreach(Transform t in myTransform){
			t.localScale=Vector3.one*3;
			t.GetComponent<UISprite>().alpha=0;
		}
	}
	
	public void ActivateCircleNotification(Transform position){//position of a sprite ( only need 2D position)
		if(myTransform==null)myTransform=transform;	
		if(nguiGameTrans==null)nguiGameTrans=GameObject.Find ("NGUI_Game").transform;
		
		gameObject.transform.localPosition=GetPosition(position, position.localPosition);
		
		if(tweenScales==null)tweenScales=gameObject.GetComponentsInChildren<TweenScale>(true);
		if(tweenAlphas==null)tweenAlphas=gameObject.GetComponentsInChildren<TweenAlpha>(true);
		
		Reset();		
		NGUITools.SetActive(gameObject, true);
		
		// Stops the loop from any earlier activation, so only one repeat loop runs at a time.
		StopAllCoroutines();
		
		StartCoroutine(RepeatCircleNotification());
	}
	
	/// <summary>
	/// Adds each parent's localPosition while walking up until the parent is NGUI_Game. For
	/// example, a sprite at (10,0) under a panel at (100,50) that sits directly under NGUI_Game
	/// gives (110,50). Parent rotation and scale are not applied.
	/// </summary>
	Vector3 GetPosition(Transform trans, Vector3 position){
		if(trans.parent==nguiGameTrans){
			return position;
		}
		
		position+=trans.parent.localPosition;		
		
		return GetPosition(trans.parent, position);
	}
	
	public void DeactivateCircleNotification(){
		NGUITools.SetActive(gameObject, false);
	}
	
	public void SetColor(CircleColor color){
		
		Color waveColor=blueColor;
		switch(color){			
		case CircleColor.Blue:
			waveColor=blueColor;			
			break;
		case CircleColor.Red:
			waveColor=redColor;			
			break;
		}
		UISprite[] uiSprite =gameObject.GetComponentsInChildren<UISprite>();
		for(int i=0; i<uiSprite.Length; i++)
		{
			uiSprite[i].color=waveColor;
		}
	}
	
	
	/// <summary>
	/// Waits Delay real seconds once, then every repeatEvery seconds restarts each scale tween and
	/// the alpha tween at the same index. This expects at least as many alpha tweens as scale
	/// tweens.
	/// </summary>
	IEnumerator RepeatCircleNotification(){
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(Delay));
		while(true){
			yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(repeatEvery));
			for(int i=0;i<tweenScales.Length;i++){
				tweenScales[i].ResetToBeginning();
				tweenScales[i].Play();
				
				tweenAlphas[i].ResetToBeginning();
				tweenAlphas[i].Play();
			}
		
			yield return new WaitForEndOfFrame();
			
		}
	
	}
}
