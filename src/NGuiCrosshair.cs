/*
 * Builds the on-screen crosshair for the current weapon by instantiating a prefab and spreading
 * its segments according to an inaccuracy value. ChangeCrosshair picks a type from the RPG flag,
 * the player's OnlyMg flag and the weapon category. A type change runs CreateCrosshair, then
 * SaveOriginalPositions, then refills the per-segment direction list; asking for the current type
 * again rebuilds nothing. SetInaccurancy later moves each segment from its saved position along
 * its direction, so the segment, position and direction lists must stay matched by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class NGuiCrosshair : MonoBehaviour {
	
	public Transform[]crosshairs;//all three types of crosshairs
	
	List<Vector3> directionTypeCross; //which crossshair changes..up, down, left..
	List<Vector3> originalPositions;//orignal positions of those crosshairs..
	
	Transform crosshairSegmentParent;
	Transform[]crosshairSegments;
	
	UISprite[]crosshairSegmentsSprites;
	
	public GameObject staticDot;
	
	/// <summary>
	/// Every value except None is used as an index into crosshairs, so that array must be ordered
	/// Normal, Shotgun, GrenadeLauncher, RocketLauncher.
	/// </summary>
	enum CrosshairType{None=-1, Normal, Shotgun, GrenadeLauncher, RocketLauncher};
	
	CrosshairType crosshairType;
	PlayerBehaviour playerBehaviour;
	
	void Start(){
		originalPositions=new List<Vector3>();
		directionTypeCross=new List<Vector3>();
		
		// None differs from every buildable type, so the first ChangeCrosshair call always builds
		// a crosshair.
		crosshairType=CrosshairType.None;
	}
	
	public void SetInaccurancy(float incaccurancy){
		if(crosshairSegments!=null){
			for(int i=0; i<crosshairSegments.Length;i++){
				// Each segment is pulled in 8 units along its direction, then pushed out 14 units
				// per unit of inaccuracy. With direction (1,0,0) and inaccuracy 0.5 it ends 1 unit
				// right of its original spot (-8 + 7). A zero direction keeps the segment fixed.
				// Going through Vector2 sets z to 0.
				Vector2 newPos=originalPositions[i]+directionTypeCross[i]*-8+directionTypeCross[i]*14*incaccurancy;
				crosshairSegments[i].localPosition=newPos;
			}
		}
	}
	
	public void SetVisibility(bool visibility){	
		NGUITools.SetActive(gameObject, visibility);
	}
	
	public void SetVisibilitySegments(bool visibility){		
		// The parent exists only after CreateCrosshair, which fills the segment and sprite arrays
		// at the same time.
		if(crosshairSegmentParent!=null){
			for(int i=0; i<crosshairSegments.Length;i++){				
				crosshairSegmentsSprites[i].enabled=visibility;
			}
		}
	}
	
	public void ChangeCrosshair(WeaponCategory weaponCat, bool usingRPG){//change cross depending on weapon			
		// The player is looked up on every call; if the PlayerBehaviour component is missing, the
		// choice falls through to the weapon category.
		playerBehaviour=GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBehaviour>();		
		NGUITools.SetActive(staticDot, true);
		
		// The rocket launcher gets three zero directions, so inaccuracy never moves its segments.
		// This assumes its prefab has three children, and the static dot stays visible.
		if(usingRPG){
			if(crosshairType!=CrosshairType.RocketLauncher){				
				CreateCrosshair(CrosshairType.RocketLauncher);
				SaveOriginalPositions();
				directionTypeCross.Clear();
				directionTypeCross.Add(Vector3.zero);
				directionTypeCross.Add(Vector3.zero);
				directionTypeCross.Add(Vector3.zero);
			}
		}else if(playerBehaviour!=null && playerBehaviour.OnlyMg){// We need to show only minigun cross-hair
			ChangeToNormalCrossHair();			
		}else{
			switch(weaponCat){
			case WeaponCategory.shotgun:
				if(crosshairType!=CrosshairType.Shotgun){					
					CreateCrosshair(CrosshairType.Shotgun);
					SaveOriginalPositions();
					directionTypeCross.Clear();
					directionTypeCross.Add(new Vector3(-1,0,0));
					directionTypeCross.Add(new Vector3(0,1,0));
					directionTypeCross.Add(new Vector3(1,0,0));
					directionTypeCross.Add(new Vector3(0,-1,0));
					
				}
				// Only the shotgun and grenade branches hide the centre dot that was switched on
				// above.
				NGUITools.SetActive(staticDot, false);
				break;
			case WeaponCategory.grenade:
				if(crosshairType!=CrosshairType.GrenadeLauncher){
					CreateCrosshair(CrosshairType.GrenadeLauncher);
					SaveOriginalPositions();
					directionTypeCross.Clear();
					// The single zero direction matches a one-segment grenade prefab that does not
					// spread.
					directionTypeCross.Add(Vector3.zero);					
				}
				NGUITools.SetActive(staticDot, false);
				break;
			default:				
				ChangeToNormalCrossHair();
				break;
			}
		}
	}
	
	private void ChangeToNormalCrossHair(){
		if(crosshairType!=CrosshairType.Normal){
			CreateCrosshair(CrosshairType.Normal);
			SaveOriginalPositions();
			directionTypeCross.Clear();
			directionTypeCross.Add(new Vector3(-1,0,0));
			directionTypeCross.Add(new Vector3(0,1,0));
			directionTypeCross.Add(new Vector3(1,0,0));
			directionTypeCross.Add(new Vector3(0,-1,0));	
			
		}	
	}
	
	/// <summary>
	/// Destroys the previous crosshair instance and instantiates the prefab for the new type under
	/// this object at unit scale and zero local position. It then caches the direct children and
	/// their UISprite components in child order.
	/// </summary>
	void CreateCrosshair(CrosshairType crosshairT){
		crosshairType=crosshairT;
		if(crosshairSegmentParent!=null){
			Destroy(crosshairSegmentParent.gameObject);
		}
		
		crosshairSegmentParent =(Transform)Instantiate(crosshairs[(int)crosshairT]);
		crosshairSegmentParent.parent = transform;
		
		crosshairSegmentParent.transform.localScale = Vector3.one;
		crosshairSegmentParent.transform.localPosition = Vector3.zero;
		
		crosshairSegments=new Transform[crosshairSegmentParent.childCount];
		for(int i=0;i<crosshairSegmentParent.childCount;i++){
			crosshairSegments[i] = crosshairSegmentParent.GetChild(i);
		}
		
		crosshairSegmentsSprites=new UISprite[crosshairSegmentParent.childCount];
		for(int i=0;i<crosshairSegmentParent.childCount;i++){
			crosshairSegmentsSprites[i] = crosshairSegments[i].GetComponent<UISprite>();
		}		
	}
	
	/// <summary>
	/// Keeps the prefab layout so that SetInaccurancy always offsets from it and never from
	/// positions it has already moved.
	/// </summary>
	void SaveOriginalPositions(){
		originalPositions.Clear();
		for(int i=0; i<crosshairSegments.Length;i++){
			originalPositions.Add(crosshairSegments[i].localPosition);
		}
	}
	
	/// <summary>
	/// Turns the crosshair 120 degrees about z from its current angle, so repeated calls keep
	/// rotating it. The instantiated prefab root needs a TweenRotation.
	/// </summary>
	public void RocketLauncherCrosshairEffect(){
		TweenRotation tweenRotation = crosshairSegmentParent.GetComponent<TweenRotation>();
		tweenRotation.from=crosshairSegmentParent.localEulerAngles;
		tweenRotation.ResetToBeginning();
		tweenRotation.to=tweenRotation.from+new Vector3(0,0,120);
		tweenRotation.PlayForward();
	}
}
