/*
 * Fades a background sprite with a TweenAlpha and reports progress through IsFading. Init must run
 * first: it finds the Background and Background/TimeOut children and registers AfterFade as the
 * finish callback, which clears the flag.
 */
using UnityEngine;

public class NGuiFader : MonoBehaviour {
    private GameObject timeOut; private TweenAlpha tweenAlpha;
    public bool IsFading { get; private set; }

    public void Init() {
        this.IsFading = false;
        this.timeOut = this.transform.Find("Background/TimeOut").gameObject;

        this.tweenAlpha = this.transform.Find("Background").GetComponent<TweenAlpha>();
        this.tweenAlpha.AddOnFinished(this.AfterFade);
    }

    public void Fade(float from, float to, float duration, float delay) {
        // Activates this object first so that a hidden fader can run its tween.
        NGUITools.SetActive(this.gameObject, true);

        this.IsFading = true;
        this.tweenAlpha.from = from;
        this.tweenAlpha.to = to;
        this.tweenAlpha.duration = duration;
        this.tweenAlpha.delay = delay;
        // Applies the start alpha at once, without waiting for the tween's first update.
        this.tweenAlpha.GetComponent<UISprite>().alpha = from;
        this.tweenAlpha.ResetToBeginning();
        this.tweenAlpha.PlayForward();
    }

    public void ShowTimeOut(bool active) {
        NGUITools.SetActive(this.timeOut, active);
    }

    private void AfterFade() {
        this.IsFading = false;
    }
}
