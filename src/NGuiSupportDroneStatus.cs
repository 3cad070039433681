/*
 * Drives one HUD icon for an active support buff. Each frame it fills its sprite with the buff's
 * remaining percent from BuffManager. It starts a warning tween once that percent drops below
 * warningFrom. When the percent reaches 0 or less, it plays its scale tween, then destroys itself
 * and tells its parent NGuiSupportDroneStatuses to rearrange. Type must be set before the first
 * Update.
 */
using UnityEngine;

public class NGuiSupportDroneStatus : MonoBehaviour
{
    private BuffManager buffManager;
    private NGuiSupportDroneStatuses nGuiSupportDroneStatuses;

    private UISprite supportSprite;

    private UIPlayTween playTween;

    /// <summary>
    /// Percent of remaining time below which the warning starts. With 25, a 10-second buff warns
    /// once 2.5 seconds are left.
    /// </summary>
    public int warningFrom = 25;
	
    public SupportBoxType Type
    {
        get;
        set;
    }

    private void Start()
    {
        buffManager = GameObject.FindWithTag("GameMaster").GetComponent<BuffManager>();

        supportSprite = transform.Find("SupportSprite").GetComponent<UISprite>();

        nGuiSupportDroneStatuses = transform.parent.GetComponent<NGuiSupportDroneStatuses>();

        playTween = GetComponent<UIPlayTween>();
    }

    private void Activate()
    {
        NGUITools.SetActive(gameObject, true);
    }

    private void Deactivate()
    {
        playTween.enabled = false;
        var tween = GetComponent<TweenScale>();

        tween.PlayForward();
        tween.AddOnFinished(AfterDeactiavte);
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so gameObject is still valid when it is passed
    /// to the parent.
    /// </summary>
    private void AfterDeactiavte()
    {
        Destroy(gameObject);

        nGuiSupportDroneStatuses.SetTweenForRemovingSupport(gameObject);
    }

    private void Update()
    {
        SetProgress();

        if (EndOfBuff())
        {
            Deactivate();
        }
        else
        {
            CheckWarning();
        }
    }

    private void SetProgress()
    {
        // A percent of 40 gives a fill of 0.4. A type that was never started reports -100, which
        // ends the icon at the next check.
        supportSprite.fillAmount = buffManager.GetBuffPercentTime(Type)/100;
    }

    private void CheckWarning()
    {
        // The enabled flag also marks that the warning has played, so the tween starts only on the
        // first frame below the threshold.
        if (buffManager.GetBuffPercentTime(Type) < warningFrom && 
            !playTween.enabled)
        {
            playTween.enabled = true;
            playTween.Play(true);
        }
    }

    private bool EndOfBuff()
    {
        if (buffManager.GetBuffPercentTime(Type) <= 0)
        {
            return true;
        }

        return false;
    }

    public void SetSprite(SupportBoxType type)
    {
        switch (type)
        {
            case SupportBoxType.accuracy:
                SetSprites(GetComponentsInChildren<UISprite>(), "accuracy");
                break;
            case SupportBoxType.fireRate:
                SetSprites(GetComponentsInChildren<UISprite>(), "firerite");
                break;
            case SupportBoxType.regen:
                SetSprites(GetComponentsInChildren<UISprite>(), "health");
                break;
            case SupportBoxType.reload:
                SetSprites(GetComponentsInChildren<UISprite>(), "reloading");
                break;
            // Damage and score have no case of their own and show the accuracy art.
            default:
                SetSprites(GetComponentsInChildren<UISprite>(), "accuracy");
                break;
        }
    }

    private void SetSprites(UISprite[] sprites, string spriteName)
    {
        foreach (var sprite in sprites)
        {
            sprite.spriteName = spriteName;
        }
    }

    private void SetTweenScaleOut()
    {
        var tween = GetComponent<TweenScale>();
        tween.style = UITweener.Style.Once;
        tween.from = transform.localScale;
        tween.to = new Vector3(1, 0, 1);
        
        tween.duration = 0.5f;
    }
};
