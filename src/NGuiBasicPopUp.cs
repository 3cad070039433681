using UnityEngine;

/// <summary>
/// Class to handle basic popup behavior.
/// </summary>
public class NGuiBasicPopUp : MonoBehaviour {
    /// <summary>
    /// Reference to tween alpha of background.
    /// </summary>
    private TweenAlpha background_ta;
    /// <summary>
    /// Reference to tween alpha of gray fader.
    /// </summary>
    private TweenAlpha grayFader_ta;
    /// <summary>
    /// NGui touch controller reference.
    /// </summary>
    private NGuiTouchController nguiTouchController;

    /// <summary>
    /// Transform reference for this element.
    /// </summary>
    protected Transform myTransform;

    /// <summary>
    /// Initializes
    /// </summary>
    protected void Init() {
        myTransform = this.transform;
        // The children Background and GrayFader must exist, or Find returns null and this line
        // throws.
        background_ta = myTransform.Find("Background").gameObject.GetComponent<TweenAlpha>();
        grayFader_ta = myTransform.Find("GrayFader").gameObject.GetComponent<TweenAlpha>();
        // Needs an object tagged NGui that carries an NGuiLoader.
        nguiTouchController = GameObject.FindGameObjectWithTag("NGui").GetComponent<NGuiLoader>().nGuiTouchController;
    }

    /// <summary>
    /// Sets the basic popup.
    /// </summary>
    protected void SetBasicPopUp() {
        Activate();
    }

    /// <summary>
    /// Activate this instance.
    /// </summary>
    private void Activate() {
        NGUITools.SetActive(gameObject, true);
        // Touches stay blocked while the popup is open; AfterBasicDeactivate is what allows them
        // again.
        nguiTouchController.AllowInputTouches(false);
        ActivateVisualEffects();
        SoundManager.Play(SoundManager.Instance.popUp, false);
    }

    /// <summary>
    /// Activates the visual effects.
    /// </summary>
    private void ActivateVisualEffects() {
        // Clears callbacks left from an earlier close, so the fade-in finishing does not run them
        // and destroy the popup.
        background_ta.onFinished.Clear();
        background_ta.PlayForward();
        // Reset between the two PlayForward calls restarts the fade from its start alpha even if
        // it was mid-tween.
        background_ta.ResetToBeginning();
        background_ta.PlayForward();
        grayFader_ta.PlayForward();
        grayFader_ta.ResetToBeginning();
        grayFader_ta.PlayForward();
    }

    /// <summary>
    /// Deactivate this instance.
    /// </summary>
    protected void Deactivate() {
        // In these tutorial states touches are not blocked for the fade-out time.
        if (ShopTutorialManager.Instance.State != ShopTutorialManager.ShopTutorialState.WaitingForWeaponUpgrade &&
            ShopTutorialManager.Instance.State != ShopTutorialManager.ShopTutorialState.NotStarted &&
            ShopTutorialManager.Instance.State != ShopTutorialManager.ShopTutorialState.AfterSlumCell2) {
            nguiTouchController.DisableTouchesForTime(background_ta.duration);
        }
        DeactivateVisualEffects();
    }

    /// <summary>
    /// Deactivates the visual effects.
    /// </summary>
    private void DeactivateVisualEffects() {
        background_ta.PlayReverse();
        // Hung on the background tween, so the popup is destroyed when its reverse fade finishes.
        AddAfterDeactivate(AfterBasicDeactivate);
        grayFader_ta.PlayReverse();
    }

    /// <summary>
    /// Works to do after deactivated.
    /// </summary>
    private void AfterBasicDeactivate() {
        // Touches stay blocked while the tutorial waits for a weapon upgrade.
        if (ShopTutorialManager.Instance.State != ShopTutorialManager.ShopTutorialState.WaitingForWeaponUpgrade)
            nguiTouchController.AllowInputTouches(true);
        Destroy(gameObject);
    }

    /// <summary>
    /// Adds a callback after deactivated.
    /// </summary>
    /// <param name="del">EventDelegate to add as callback.</param>
    protected void AddAfterDeactivate(EventDelegate.Callback del) { 
        background_ta.AddOnFinished(del);
    }
}
