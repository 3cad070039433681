/*
 * Runs the in-game tutorial panel. SetTutorial stores the current step and picks its localized
 * text, SetActive(true) replays NGUI tweens to show the panel and highlights that step's HUD icon,
 * and SetActive(false) reverses the scale tween and clears IsShowingTutorial once it ends.
 * Highlighting a step fades and disables the other HUD buttons, re-enables only the target, and
 * toggles the player's right touch pad. Most Deactivate methods stop the pulse and restore the
 * buttons. Init must run first, because the aim step uses gameMaster.
 */
using UnityEngine;
using System.Collections;

public class NGuiInGameTutorial : MonoBehaviour {
	
	/// <summary>
	/// Label holding the step text; Activate hides it and ActiveTutorialText shows it again.
	/// </summary>
	public GameObject tutorialtext;
	
	public GameObject movementIcon;
	public GameObject shootIcon;
	public GameObject ammoIcon;
	public GameObject reloadIcon;
	public GameObject aimIcon;
	public GameObject changeWeaponIcon;
	public GameObject medkitIcon;
	public GameObject smallAirStrikeIcon;
	public GameObject heavyAirStrikeIcon;
	
	public NGuiCircleNotification nguiCircleNotification;
	
	/// <summary>
	/// True from Activate until AfterReverse has waited out the closing tween.
	/// </summary>
	public bool IsShowingTutorial 		{ get; private set ;}
	/// <summary>
	/// Chooses the text SetCinematicTutorial writes; None leaves the label unchanged.
	/// </summary>
	public CinematicTutorial.MessageType ActualText 	{ get; set;}
	/// <summary>
	/// Only reset to false in Init; nothing else in this class reads it.
	/// </summary>
	public bool KillReiming				{ get; set;}
	
	private GameMaster gameMaster;	
	private TutorialState tutorialState;
	
	/// <summary>
	/// Fetched lazily from the Player-tagged object by DisableAllButtons or EnableAllButtons, so
	/// one of them must run before controler is used.
	/// </summary>
	private MyThirdPersonControl controler;
	
	//INIT FUNCTION
	public void Init()
	{
		gameMaster = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
		IsShowingTutorial = KillReiming = false;
		ActualText = CinematicTutorial.MessageType.None;
		
		// On first start no step text is set here, and tutorialState keeps its default until
		// SetTutorial is called.
		if (!SaveLoad.data.firstStart)
		{
			SetTutorial(Tutorial.TutorialState);
		}
	}
	/// <summary>
	/// The stored state is also what Activate passes to SpecialEffects, so call this before
	/// SetActive(true); states without a case keep the previous text.
	/// </summary>
	public void SetTutorial(TutorialState tutStat)
	{
		tutorialState = tutStat;
		UILabel txt = tutorialtext.GetComponent<UILabel>();
		switch(tutorialState)
		{
					case TutorialState.moveTutorial: txt.text = Localization.Get("game_tutor_1"); break;
					case TutorialState._1_fireTutorial: txt.text = Localization.Get("game_tutor_2"); break;
					case TutorialState.reloadTutorial: txt.text = Localization.Get("game_tutor_3"); break;
					case TutorialState.aimTutorial: txt.text = Localization.Get("game_tutor_4"); break;
					case TutorialState._2_changeWeaponTutorial: txt.text = Localization.Get("game_tutor_5"); break;
					case TutorialState._3_droneTutorial: txt.text = Localization.Get("game_tutor_6"); break;
					case TutorialState._4_chooseTutorial: txt.text = Localization.Get("game_tutor_8"); break;
					case TutorialState._5_healthTutorial: txt.text = Localization.Get("game_tutor_9"); break;
					case TutorialState.smallAirStrikeTutorial: txt.text = Localization.Get("game_tutor_10"); break;
					case TutorialState.heavyAirStrikeTutorial: txt.text = Localization.Get("game_tutor_12"); break;
		}      
	}
	
	public void SetCinematicTutorial()
	{
		UILabel txt = tutorialtext.GetComponent<UILabel>();
		switch(ActualText)
		{
			case CinematicTutorial.MessageType.CoverSwitch: txt.text = Localization.Get("game_tutor_7a"); break; 
			case CinematicTutorial.MessageType.Cover: txt.text = Localization.Get("game_tutor_7b"); break; 
			case CinematicTutorial.MessageType.Switch: txt.text = Localization.Get("game_tutor_7c"); break; 
		}
	}
	
	public void SetActive(bool v)
	{
		if(v) Activate();
		else Deactivate();
	}
	
	public void ActiveTutorialText()
	{
		NGUITools.SetActive(tutorialtext,true);
	}
	private void Activate()
	{
		// Cancels a pending AfterReverse from an earlier Deactivate so it cannot clear
		// IsShowingTutorial after the panel is shown again; the string form is needed to stop a
		// coroutine started by name.
		StopCoroutine("AfterReverse");
		IsShowingTutorial = true;
		
		//MAIN ACTIVATION
		gameObject.GetComponent<TweenScale>().PlayForward();
		// NGUI's ResetToBeginning rewinds toward the end matching the current play direction, so
		// the first PlayForward makes sure a tween last played in reverse rewinds to its start.
		gameObject.GetComponent<TweenScale>().ResetToBeginning();
		gameObject.GetComponent<TweenScale>().PlayForward();
		
		//BCG EFFECT
		GameObject bcg = gameObject.transform.FindChild("InGameTutorial bcg").gameObject;
		bcg.GetComponent<TweenScale>().ResetToBeginning();
		bcg.GetComponent<TweenScale>().PlayForward();
		
		//SPIN EFFECT
		GameObject spinEffect = bcg.transform.FindChild("Glow").gameObject;
		spinEffect.GetComponent<TweenScale>().ResetToBeginning();
		spinEffect.GetComponent<TweenScale>().PlayForward();
		spinEffect.GetComponent<TweenAlpha>().ResetToBeginning();
		// Glow alpha is set before its alpha tween restarts.
		spinEffect.GetComponent<UIWidget>().alpha = 0.7f;
		spinEffect.GetComponent<TweenAlpha>().PlayForward();
		
		//TEXT
		NGUITools.SetActive(tutorialtext,false);
		
		NGUITools.SetActiveSelf(gameObject,true);
		
		//SPECIAL EFFECTS
		SpecialEffects(tutorialState);
	}
	/// <summary>
	/// The drone and choose steps have no case, so no icon is highlighted for them.
	/// </summary>
	private void SpecialEffects(TutorialState tutorialState)
	{
		switch(tutorialState)
		{
			case TutorialState.moveTutorial: ActivateMovementIconEffect(); break;
			case TutorialState._1_fireTutorial: ActivateShootIconEffect(); break;
			case TutorialState.reloadTutorial: ActivateReloadIconEffect(); break;
			case TutorialState.aimTutorial: 
											// The aim step also makes the aim button visible
											// through GameMaster before pulsing it.
											gameMaster.NGui.SetVisibilityAimButton(true);
											ActivateAimIconEffect(); break;
			case TutorialState._2_changeWeaponTutorial: ActivateChangeWeaponEffect(); break;
			case TutorialState._5_healthTutorial: ActivateMedkitIconEffect(); break;
			case TutorialState.smallAirStrikeTutorial: ActivateSmallAirstrikeIconEffect(); break;
			case TutorialState.heavyAirStrikeTutorial: ActivateHeavyAirstrikeIconEffect(); break;
		}
	}
	private void Deactivate()
	{
		gameObject.GetComponent<TweenScale>().PlayReverse();
		// Started by name so Activate can stop it.
		StartCoroutine("AfterReverse");
	}
	IEnumerator AfterReverse()
	{
		// WaitForSeconds is scaled by Time.timeScale, so slow motion lengthens the wait.
		yield return new WaitForSeconds(gameObject.GetComponent<TweenScale>().duration);
		IsShowingTutorial = false;
		StopCoroutine("AfterReverse");
	}
	/// <summary>
	/// Builds a ping-pong pulse from scale 1 to 1.3 over one second; the end tangent of 2 makes it
	/// accelerate into the peak.
	/// </summary>
	void ChangeTweenScale(TweenScale tweenScale)
	{
		AnimationCurve curve = new AnimationCurve();
		curve.AddKey(new Keyframe(0.0f, 0.0f, 0, 0));
		curve.AddKey(new Keyframe(1.0f, 1.0f, 2, 2));
	
		tweenScale.animationCurve = curve;
	
		tweenScale.duration = 1.0f;
		tweenScale.style = UITweener.Style.PingPong;
		tweenScale.from = new Vector3(1.0f,1.0f,1.0f);
		tweenScale.to = new Vector3(1.3f,1.3f,1.0f);
	}
	
	private void DisableAllButtons()
	{
		// The first call caches the controller; later calls reuse it.
		controler = controler ?? GameObject.FindGameObjectWithTag("Player").GetComponent<MyThirdPersonControl>();
		bool colliderOn = false;
		// Same forward, rewind, forward order as in Activate, so each fade restarts from its
		// start.
		movementIcon.GetComponent<TweenAlpha>().PlayForward();
		movementIcon.GetComponent<TweenAlpha>().ResetToBeginning();
		movementIcon.GetComponent<TweenAlpha>().PlayForward();
		
		shootIcon.GetComponent<TweenAlpha>().PlayForward();
		shootIcon.GetComponent<TweenAlpha>().ResetToBeginning();
		shootIcon.GetComponent<TweenAlpha>().PlayForward();
		// Shoot, reload, aim and weapon-switch colliders are turned off so taps are ignored;
		// movement, ammo and heavy airstrike only fade.
		shootIcon.transform.FindChild("ShootIcon").GetComponent<BoxCollider>().enabled = colliderOn;
		
		reloadIcon.GetComponent<TweenAlpha>().PlayForward();
		reloadIcon.GetComponent<TweenAlpha>().ResetToBeginning();
		reloadIcon.GetComponent<TweenAlpha>().PlayForward();
		reloadIcon.transform.FindChild("ReloadCoverButton").GetComponent<BoxCollider>().enabled = colliderOn;
		
		ammoIcon.GetComponent<TweenAlpha>().PlayForward();
		ammoIcon.GetComponent<TweenAlpha>().ResetToBeginning();
		ammoIcon.GetComponent<TweenAlpha>().PlayForward();
		
		aimIcon.GetComponent<TweenAlpha>().PlayForward();
		aimIcon.GetComponent<TweenAlpha>().ResetToBeginning();
		aimIcon.GetComponent<TweenAlpha>().PlayForward();
		aimIcon.transform.FindChild("AimButton").GetComponent<BoxCollider>().enabled = colliderOn;
		
		changeWeaponIcon.GetComponent<TweenAlpha>().PlayForward();
		changeWeaponIcon.GetComponent<TweenAlpha>().ResetToBeginning();
		changeWeaponIcon.GetComponent<TweenAlpha>().PlayForward();
		changeWeaponIcon.transform.FindChild("WeaponSwitcherButtonPrerended").GetComponent<BoxCollider>().enabled = colliderOn;
		
		// medkitIcon and smallAirStrikeIcon are not touched here.
		heavyAirStrikeIcon.GetComponent<TweenAlpha>().PlayForward();
		heavyAirStrikeIcon.GetComponent<TweenAlpha>().ResetToBeginning();
		heavyAirStrikeIcon.GetComponent<TweenAlpha>().PlayForward();
	}
	/// <summary>
	/// Reverses the fades and turns the same four colliders back on; heavyAirStrikeIcon's fade is
	/// not reversed, so it stays faded.
	/// </summary>
	private void EnableAllButtons()
	{
		bool colliderOn = true;
		movementIcon.GetComponent<TweenAlpha>().PlayReverse();

		shootIcon.GetComponent<TweenAlpha>().PlayReverse();
		shootIcon.transform.FindChild("ShootIcon").GetComponent<BoxCollider>().enabled = colliderOn;
		controler = controler ?? GameObject.FindGameObjectWithTag("Player").GetComponent<MyThirdPersonControl>();
		reloadIcon.GetComponent<TweenAlpha>().PlayReverse();
		reloadIcon.transform.FindChild("ReloadCoverButton").GetComponent<BoxCollider>().enabled = colliderOn;
		
		ammoIcon.GetComponent<TweenAlpha>().PlayReverse();
		
		aimIcon.GetComponent<TweenAlpha>().PlayReverse();
		aimIcon.transform.FindChild("AimButton").GetComponent<BoxCollider>().enabled = colliderOn;
		
		changeWeaponIcon.GetComponent<TweenAlpha>().PlayReverse();
		changeWeaponIcon.transform.FindChild("WeaponSwitcherButtonPrerended").GetComponent<BoxCollider>().enabled = colliderOn;
	}
	
	/// <summary>
	/// Disabling the TweenAlpha freezes the fade DisableAllButtons just restarted, so the target
	/// stays visible; the null check covers a child without a BoxCollider, but a missing child
	/// still throws.
	/// </summary>
	private void EnableButton(GameObject button, string childName)
	{
		button.GetComponent<TweenAlpha>().enabled = false;
		BoxCollider buttonCollider = button.transform.FindChild(childName).GetComponent<BoxCollider>();
		if(buttonCollider != null )
			buttonCollider.enabled = true;
	}
	
	public void ActivateMovementIconEffect()
	{
		// The pulse is started with Play here; later steps enable the TweenScale component
		// instead, which also starts an NGUI tween.
		movementIcon.GetComponent<TweenScale>().Play();
		nguiCircleNotification.ActivateCircleNotification(movementIcon.transform);
		
		DisableAllButtons();
		// Movement does not change the touch pad setting.
		EnableButton(movementIcon, "InnerMovementIcon");
		}
	public void DeactivateMovementIconEffect()
	{
		// Switching to Once makes PlayReverse shrink the icon back and stop, instead of continuing
		// the ping-pong.
		movementIcon.GetComponent<TweenScale>().style = UITweener.Style.Once;
		movementIcon.GetComponent<TweenScale>().PlayReverse();
		nguiCircleNotification.DeactivateCircleNotification();
		
		EnableAllButtons();
	}
	
	public void ActivateShootIconEffect()
	{
		shootIcon.GetComponent<TweenScale>().Play();
		nguiCircleNotification.ActivateCircleNotification(shootIcon.transform);
		
		DisableAllButtons();
		EnableButton(shootIcon, "ShootIcon");
		// Only the shoot step turns the right touch pad on; the other highlighted steps turn it
		// off.
		controler.IsRightTouchPadEnabled = true;	
	}
	public void DeactivateShootIconEffect()
	{
		shootIcon.GetComponent<TweenScale>().style = UITweener.Style.Once;
		shootIcon.GetComponent<TweenScale>().PlayReverse();
		nguiCircleNotification.DeactivateCircleNotification();
		EnableAllButtons();
	}
	
	
	public void ActivateReloadIconEffect()
	{
		reloadIcon.GetComponent<TweenScale>().Play();
		nguiCircleNotification.ActivateCircleNotification(reloadIcon.transform);
		
		DisableAllButtons();
		EnableButton(reloadIcon, "ReloadCoverButton");
		controler.IsRightTouchPadEnabled = false;
	}
	/// <summary>
	/// Unlike the other Deactivate methods, this leaves the buttons faded and disabled and the
	/// touch pad off until EnableAllButtons runs elsewhere.
	/// </summary>
	public void DeactivateReloadIconEffect()
	{
		reloadIcon.GetComponent<TweenScale>().style = UITweener.Style.Once;
		reloadIcon.GetComponent<TweenScale>().PlayReverse();
		nguiCircleNotification.DeactivateCircleNotification();
	}
	public void ActivateAimIconEffect()
	{
		// Enabling the TweenScale component starts the pulse; Play is not called.
		aimIcon.GetComponent<TweenScale>().enabled = true;
		nguiCircleNotification.ActivateCircleNotification(aimIcon.transform);
		
		DisableAllButtons();
		EnableButton(aimIcon, "AimButton");
		controler.IsRightTouchPadEnabled = false;
	}
	public void DeactivateAimIconEffect()
	{
		aimIcon.GetComponent<TweenScale>().style = UITweener.Style.Once;
		aimIcon.GetComponent<TweenScale>().PlayReverse();
		nguiCircleNotification.DeactivateCircleNotification();
		
		EnableAllButtons();
		controler.IsRightTouchPadEnabled = true;
	}
	
	public void ActivateChangeWeaponEffect()
	{
		changeWeaponIcon.GetComponent<TweenScale>().enabled = true;
		nguiCircleNotification.ActivateCircleNotification(changeWeaponIcon.transform);
		
		DisableAllButtons();
		EnableButton(changeWeaponIcon, "WeaponSwitcherButtonPrerended");	
		controler.IsRightTouchPadEnabled = false;
	}
	public void DeactivateChangeWeaponEffect()
	{
		changeWeaponIcon.GetComponent<TweenScale>().style = UITweener.Style.Once;
		changeWeaponIcon.GetComponent<TweenScale>().PlayReverse();
		nguiCircleNotification.DeactivateCircleNotification();
		EnableAllButtons();
		controler.IsRightTouchPadEnabled = true;
	}
	
	//_3
	public void DroneTutorialEnd()
	{
		DisableAllButtons();
	}
	//_5
	public void MedkitTutorialStart()
	{
		EnableAllButtons();
	}
	
	//Medkit Tut - 5
	public void ActivateMedkitIconEffect()
	{
		medkitIcon.GetComponent<TweenScale>().enabled = true;
		nguiCircleNotification.ActivateCircleNotification(medkitIcon.transform);
		
		DisableAllButtons();
		// The three support icons each enable a child named SupportButtonEffects.
		EnableButton(medkitIcon, "SupportButtonEffects");
		controler.IsRightTouchPadEnabled = false;
	}
	public void DeactivateMedkitIconEffect()
	{
		medkitIcon.GetComponent<TweenScale>().style = UITweener.Style.Once;
		medkitIcon.GetComponent<TweenScale>().PlayReverse();
		nguiCircleNotification.DeactivateCircleNotification();
		
		EnableAllButtons();
		controler.IsRightTouchPadEnabled = true;
	}
	//Small Air Strike Tut - 10
	public void ActivateSmallAirstrikeIconEffect()
	{
		smallAirStrikeIcon.GetComponent<TweenScale>().enabled = true;
		nguiCircleNotification.ActivateCircleNotification(smallAirStrikeIcon.transform);
		
		DisableAllButtons();
		EnableButton(smallAirStrikeIcon, "SupportButtonEffects");	
		controler.IsRightTouchPadEnabled = false;
	}
	public void DeactivateSmallAirstrikeIconEffect()
	{
		smallAirStrikeIcon.GetComponent<TweenScale>().style = UITweener.Style.Once;
		smallAirStrikeIcon.GetComponent<TweenScale>().PlayReverse();
		nguiCircleNotification.DeactivateCircleNotification();
		
		EnableAllButtons();	
		controler.IsRightTouchPadEnabled = true;
	}
	
	//Heavy Air Strike Tut - 12
	public void ActivateHeavyAirstrikeIconEffect()
	{
		heavyAirStrikeIcon.GetComponent<TweenScale>().enabled = true;
		nguiCircleNotification.ActivateCircleNotification(heavyAirStrikeIcon.transform);
		
		DisableAllButtons();
		EnableButton(heavyAirStrikeIcon, "SupportButtonEffects");	
		controler.IsRightTouchPadEnabled = false;
	}
	public void DeactivateHeavyAirstrikeIconEffect()
	{
		heavyAirStrikeIcon.GetComponent<TweenScale>().style = UITweener.Style.Once;
		heavyAirStrikeIcon.GetComponent<TweenScale>().PlayReverse();
		nguiCircleNotification.DeactivateCircleNotification();
		
		EnableAllButtons();	
		controler.IsRightTouchPadEnabled = true;

	}
	

}
