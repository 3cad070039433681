/*
 * Shows one in-game popup for an achievement, a completed mission or a rank-up, with an icon, a
 * text line, an optional rank number, a glow and a scale animation. Init must run first; it caches
 * the preference components from the GameSettings object and the tweens and widgets under this
 * object. ShowNotification fills the content by type and starts the animation with the icon and
 * text hidden. ActiveNotificationIconText then reveals the icon, shows the text after a short
 * delay and starts a real-time timer that shrinks and hides the popup. Deactivate ends a popup
 * early, and SpeedUpInTheEnd shortens the timings of later popups and mutes their sounds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class NGuiInGameNotification : MonoBehaviour {
	
	public GameObject notificationIcon;
	public GameObject notificationText;
	public GameObject notificationRank;
	
	MissionsPreferences missionsPreferences;
	ArmorPreferences armorPreferences;
	WeaponPreferences weaponPreferences;
	
	/// <summary>
	/// Cleared by SpeedUpInTheEnd and set back to true only by Init.
	/// </summary>
	bool playSound = true;
	/// <summary>
	/// Real seconds between the icon appearing and the text appearing.
	/// </summary>
	float notificationTextDelay = 0.3f;
	/// <summary>
	/// Real seconds the popup stays before its scale tween reverses.
	/// </summary>
	float disappearIconText = 2.3f;
	
	Transform myTransform;
	GameObject notification;
	TweenScale notificationTweenScale;
	TweenScale notificationBcgTweenScale;
	
	TweenScale glowTweenScale;
	TweenAlpha glowTweenAlpha;
	
	UISprite notificationIconSprite;
	UILabel notificationRankLabel;
	UILabel notificationTextLabel;
	UIWidget glowWidget;
		
	GamePreferences gamePreferences;
	
	
	
	public void Init(){	
		myTransform=transform;
		IsShowingNotification=false;
		
		GameObject gameSettings= GameObject.FindWithTag("GameSettings");
		missionsPreferences=gameSettings.GetComponent<MissionsPreferences>();
		armorPreferences=gameSettings.GetComponent<ArmorPreferences>();
		weaponPreferences=gameSettings.GetComponent<WeaponPreferences>();
		
		
		notification=gameObject;
		notificationTweenScale= myTransform.GetComponent<TweenScale>();
		// The child names must match the prefab. If "Notification bcg" or its Glow child is
		// missing, Find returns null and the GetComponent call throws.
		notificationBcgTweenScale= myTransform.Find("Notification bcg").GetComponent<TweenScale>();
		glowTweenScale=myTransform.Find("Notification bcg/Glow").GetComponent<TweenScale>();
		glowTweenAlpha=myTransform.Find("Notification bcg/Glow").GetComponent<TweenAlpha>();
		
		notificationIconSprite=notificationIcon.GetComponent<UISprite>();
		notificationRankLabel=notificationRank.GetComponent<UILabel>();
		notificationTextLabel=notificationText.GetComponent<UILabel>();	
		
		glowWidget = myTransform.Find ("Notification bcg/Glow").GetComponent<UIWidget>();
		
		gamePreferences = (GameObject.FindWithTag("GameSettings")).GetComponent<GamePreferences>();
		
		playSound = true;
	}
	
	
	/// <summary>
	/// Stays true from ShowNotification until DisappearIconText or AfterDeactivate hides the popup.
	/// </summary>
	public bool IsShowingNotification{private set;get;}
	
	public void ShowNotification(InGameNotification inGameNotification){
		IsShowingNotification=true;
		switch(inGameNotification.NotificationType){
		case InGameNotification.Type.Achievemet:
			// An achievement only hides the rank; the icon and text keep whatever they already
			// show.
			NGUITools.SetActive(notificationRank, false);
			break;
		case InGameNotification.Type.Mission:
			SetMissionsText(inGameNotification);
			notificationIconSprite.spriteName="starGold";
			notificationIconSprite.color=Color.white;
			notificationIconSprite.MakePixelPerfect();
			NGUITools.SetActive(notificationRank, false);
			if (playSound) SoundManager.Play(SoundManager.Instance.missionComplete,false);
			break;
		case InGameNotification.Type.Rank:
			notificationTextLabel.text = Localization.Get ("level_up");
			notificationIconSprite.spriteName="rankIcon";
			// Unity Color takes 0–1 floats, so the byte values are divided by 255.
			notificationIconSprite.color=new Color(0,101/255.0f,172/255.0f);
			notificationIconSprite.MakePixelPerfect();			
			// A Rank notification must be a RankInGameNotification, or this cast throws.
			notificationRankLabel.text=((RankInGameNotification)inGameNotification).Rank.ToString();
			NGUITools.SetActive(notificationRank, true);
			if (playSound) SoundManager.Play(SoundManager.Instance.levelUp,false);
			break;
		}
		StartNotification();
	}
	
	/// <summary>
	/// Uses the localization key "miss_fin_" plus the enum name, so Headshots gives
	/// "miss_fin_Headshots". It fills the key's placeholders from the current level's mission
	/// attributes, cast to the subtype each case expects. Types not listed get the key's text with
	/// no formatting.
	/// </summary>
	void SetMissionsText(InGameNotification inGameNotification){
		MissionType missionType=((MissionInGameNotification)inGameNotification).MissionType;
		string str = "miss_fin_"+missionType;
		switch (missionType){
		case MissionType.KillTheDrone:
			MissionAttributes missionAttributes =missionsPreferences.GetCurrentLevelMissionAttributes(missionType);
			string strDrone = Localization.Get("drone_name_"+((KillTheDroneMissionAttributes)missionAttributes).type);
			notificationTextLabel.text=String.Format(Localization.Get(str),strDrone);
			break;
		case MissionType.UpgradedArmor:
			missionAttributes =missionsPreferences.GetCurrentLevelMissionAttributes(missionType);
			notificationTextLabel.text=String.Format(Localization.Get(str),armorPreferences.GetArmorName(((UpgradedArmorMissionAttributes)missionAttributes).type));
			break;
		case MissionType.KillDrones:
		case MissionType.KillCombo:
		case MissionType.MoreKillCombos:
		case MissionType.Headshots:
		case MissionType.LevelTimeMore:
		case MissionType.UseMoreGuns:
		case MissionType.KillEnemiesWithGasCan:
		case MissionType.KillEnemiesWithGrenade:
		case MissionType.KillEnemiesWithNuke:
		case MissionType.LevelTime:
		case MissionType.Accuracy:
		case MissionType.AmmoSpent:
		case MissionType.BucksPerLevel:	
		case MissionType.LevelKills:
			missionAttributes =missionsPreferences.GetCurrentLevelMissionAttributes(missionType);
			// For these count-based missions, {0} is the required count.
			notificationTextLabel.text=String.Format(Localization.Get(str),((IntCountMissionAttributes)missionAttributes).count);
			break;
		case MissionType.SelectCoverDifficulty:
			missionAttributes =missionsPreferences.GetCurrentLevelMissionAttributes(missionType);
			notificationTextLabel.text=String.Format(Localization.Get(str),Localization.Get(((CoverDifficultyMissionAttributes)missionAttributes).type.ToString()));
			break;
		case MissionType.DontUseSupport:		
			missionAttributes =missionsPreferences.GetCurrentLevelMissionAttributes(missionType);
			string strItem =Localization.Get("item_"+((DontUseSupportMissionAttributes)missionAttributes).type);
			notificationTextLabel.text=String.Format(Localization.Get(str),strItem);
			break;
		case MissionType.KillEnemiesWithWeaponCategory:
			missionAttributes =missionsPreferences.GetCurrentLevelMissionAttributes(missionType);
			string strWeaponCategory=Localization.Get("weaponCategory_"+((KillEnemiesWithWeaponCategoryMissionAttributes)missionAttributes).weaponCategory);
			// {0} is the kill count and {1} the localized weapon category name.
			notificationTextLabel.text=String.Format(Localization.Get(str),((KillEnemiesWithWeaponCategoryMissionAttributes)missionAttributes).count,strWeaponCategory);
			break;
		case MissionType.KillEnemiesWithSpeficitGun:
			missionAttributes =missionsPreferences.GetCurrentLevelMissionAttributes(missionType);
			string strWeaponName=weaponPreferences.GetWeaponName(((KillEnemiesWithSpeficitGunMissionAttributes)missionAttributes).weapon);
			notificationTextLabel.text=String.Format(Localization.Get(str),((KillEnemiesWithSpeficitGunMissionAttributes)missionAttributes).count,strWeaponName);
			break;
		default:
			notificationTextLabel.text=Localization.Get(str);
			break;
		}
	}
	
	///active sprite and text (NGuiInGameNotification prefab)
	public void ActiveNotificationIconText(){	
		// Starts two separate real-time coroutines: one shows the text after
		// notificationTextDelay, and the other hides the popup after disappearIconText plus the
		// reverse tween time.
		NGUITools.SetActiveSelf(notificationIcon, true);
		StartCoroutine( NotificationTextDelay() );
		StartCoroutine( DisappearIconText() );
	}
	
	IEnumerator NotificationTextDelay(){
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(notificationTextDelay));
		NGUITools.SetActive(notificationText, true);
	}
	
	///animation for notification (icon, text...)
	void StartNotification() {
		NGUITools.SetActiveSelf(notification, true);		
		// Removes an AfterDeactivate callback left by an earlier Deactivate, so the new popup is
		// not hidden when its forward play ends.
		notificationTweenScale.onFinished.Clear();
		// Playing forward first sets the direction, so ResetToBeginning rewinds to the start even
		// if the tween was last reversed.
		notificationTweenScale.PlayForward();
		notificationTweenScale.ResetToBeginning();
		notificationTweenScale.PlayForward();
		
		notificationBcgTweenScale.ResetToBeginning();
		notificationBcgTweenScale.PlayForward();
		
		glowTweenScale.ResetToBeginning();
		glowTweenScale.PlayForward();
		glowTweenAlpha.ResetToBeginning();
		// Overrides the start alpha that the reset sampled, so the glow fades from 0.7.
		glowWidget.alpha=0.7f;
		glowTweenAlpha.PlayForward();
		
		// The icon and text stay hidden until ActiveNotificationIconText runs.
		NGUITools.SetActiveSelf(notificationIcon, false);
		NGUITools.SetActive(notificationText, false);
	}
	
	IEnumerator DisappearIconText(){
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(disappearIconText));
		notificationTweenScale.PlayReverse();
		// Waits the length of the reverse tween (duration plus delay) in real time, so the shrink
		// finishes before the object is hidden.
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(notificationTweenScale.duration+notificationTweenScale.delay));
		IsShowingNotification=false;
		NGUITools.SetActive(notification, false);
	}
	
	//we use this whzen two notification are active, so we don't get ugly and long time notfication
	public void SpeedUpInTheEnd(){
		// These values are not restored by Init or by any other method here, so they stay in
		// effect for every later popup.
		notificationTweenScale.duration=0.5f;
		notificationBcgTweenScale.duration=0.3f;
		glowTweenScale.duration=0.3f;
		
		notificationTextDelay=0.2f;
		disappearIconText=1.1f;
		
		playSound=false;
	}
	
	public float TimeOfAnimation{
		// For example, with a glow duration of 0.4, a glow delay of 0 and a scale duration of 0.5,
		// the default fields give 0.4 + 0 + 0.3 + 2.3 + 0.5 = 3.5 s.
		get{return glowTweenScale.duration+glowTweenScale.delay+notificationTextDelay+disappearIconText+notificationTweenScale.duration;}
	}
	
	public void Deactivate(){//kill animation if it's needed
		notificationTweenScale.PlayReverse();
		// The callback is cleared again by the next StartNotification.
		notificationTweenScale.AddOnFinished(AfterDeactivate);
	}
	
	void AfterDeactivate(){
		IsShowingNotification=false;
		NGUITools.SetActive(notification, false);
	}
}
