/*
 * Displays a kill-combo banner with scale animations, a combo label and a currency reward, and
 * hides it after showingTime seconds. Init caches the child objects by path and must run before
 * any other call. ShowKillsCombo keeps the largest combo seen and replays the banner; ActivateText
 * shows the label and reward and fills them from the stored combo. ChangeCombo replaces the combo
 * outright, updates the text and restarts the hide timer while the object is active. Deactivate
 * reverses the background tween, after which AfterDeactivate hides everything and forgets the
 * combo, so the next banner compares against nothing.
 */
using UnityEngine;
using System.Collections;

public class NGuiKillsCombo : MonoBehaviour {
	
	GameObject background;
	GameObject foreground;
	GameObject glow;
	GameObject comboText;
	GameObject comboTextLbl;
	GameObject name;
	GameObject reward;
	GameObject bucksReward;
	
	Transform myTransform;
	
	KillsComboGameNotification killsCombo;
	
	public float showingTime = 5;
	
	public void Init(){
		myTransform=transform;
		background=myTransform.Find("Background").gameObject;
		foreground=myTransform.Find("Background/Foreground").gameObject;
		glow=myTransform.Find("Background/Foreground/Glow").gameObject;
		comboText=myTransform.Find("Background/ComboText").gameObject;
		reward=myTransform.Find("Background/Reward").gameObject;
		bucksReward=myTransform.Find("Background/Reward/BucksReward").gameObject;
		comboTextLbl=myTransform.Find("Background/ComboText/ComboTextLbl").gameObject;
		
		IsShowingKillsCombo=IsMaximized=false;
	}

	public bool IsShowingKillsCombo {get;private set;}
	public bool IsMaximized {get; private set;}
	
	/// <summary>
	/// Activate runs even when the incoming combo is smaller. The banner replays and its hide timer
	/// starts again, but the text keeps the larger combo.
	/// </summary>
	public void ShowKillsCombo(KillsComboGameNotification killsCombo){
		//if first or incomming bigger then display
		if(this.killsCombo==null || this.killsCombo.ComboValue<killsCombo.ComboValue)
			this.killsCombo=killsCombo;
		Activate();
	}
	
	private void Activate() {
		NGUITools.SetActive(gameObject, true);
		// An earlier HideKillsCombo timer is stopped, so the replayed banner stays the full showingTime.
		StopAllCoroutines();
		IsShowingKillsCombo=IsMaximized=true;
		TweenScale tweenBackgroundScale = background.GetComponent<TweenScale>();
		// Drops an AfterDeactivate callback left by an earlier Deactivate, so a banner shown again
		// is not hidden when its forward tween ends. The PlayForward before ResetToBeginning makes
		// the reset rewind to the start.
		tweenBackgroundScale.onFinished.Clear();
		tweenBackgroundScale.PlayForward();
		
		
		tweenBackgroundScale.ResetToBeginning();
		tweenBackgroundScale.PlayForward();
		
		
		foreground.GetComponent<TweenScale>().ResetToBeginning();
		foreground.GetComponent<TweenScale>().PlayForward();
		
		glow.GetComponent<TweenScale>().ResetToBeginning();
		glow.GetComponent<TweenScale>().PlayForward();
		
		StartCoroutine(HideKillsCombo());
	}
	
	void SetText(){
		bucksReward.GetComponent<UILabel>().text=killsCombo.Reward.GetCurrencyFormat();
		
		// A StrComboValue of exactly "MAX" gets its own localized line; any other value fills {0}
		// of kill_combo.
		if(killsCombo.StrComboValue=="MAX")
			comboTextLbl.GetComponent<UILabel>().text=Localization.Get("kill_combo_max");
		else
			comboTextLbl.GetComponent<UILabel>().text=string.Format(Localization.Get("kill_combo"),killsCombo.StrComboValue);
	}
	
	IEnumerator HideKillsCombo(){
		// Unlike the real-time waits in the other popups, WaitForSeconds runs on scaled time, so a
		// lowered Time.timeScale stretches this wait.
		yield return new WaitForSeconds(showingTime);
		Deactivate();
	}
	
	public void Deactivate() {
		background.GetComponent<TweenScale>().PlayReverse();
		background.GetComponent<TweenScale>().AddOnFinished(AfterDeactivate);
		// IsMaximized turns false at once, but IsShowingKillsCombo stays true until the reverse
		// tween ends.
		IsMaximized=false;
	}
	
	public void ActivateText(){
		NGUITools.SetActive(comboText, true);
		NGUITools.SetActive(reward, true);
		SetText();
	}
	
	void AfterDeactivate(){
		NGUITools.SetActive(gameObject, false);
		NGUITools.SetActive(comboText, false);
		NGUITools.SetActive(reward, false);
		IsShowingKillsCombo=false;
		killsCombo=null;
	}

	public void ChangeCombo(KillsComboGameNotification killsCombo){
	
		this.killsCombo=killsCombo;
		
		SetText();
		
		// This animates the TweenScale on this object itself, not the one on the background that
		// Activate uses.
		TweenScale tweenScale = gameObject.GetComponent<TweenScale>();
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();
		
		StopAllCoroutines();
		
		// StartCoroutine cannot start on an inactive object, so the hide timer restarts only while
		// the banner is shown.
		if(NGUITools.GetActive(gameObject))
			StartCoroutine(HideKillsCombo());
	}
}
