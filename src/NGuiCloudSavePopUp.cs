using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Class to handle cloud save popup in NGui.
/// </summary>
public class NGuiCloudSavePopUp : NGuiBasicPopUp {
    /// <summary>
    /// Local device name label.
    /// </summary>
    private UILabel localDeviceName;
    /// <summary>
    /// Cloud device name label.
    /// </summary>
    private UILabel cloudDeviceName;
    /// <summary>
    /// Local date time label.
    /// </summary>
    private UILabel localDateTime;
    /// <summary>
    /// Cloud date time label.
    /// </summary>
    private UILabel cloudDateTime;
    /// <summary>
    /// Local rank label.
    /// </summary>
    private UILabel localRank;
    /// <summary>
    /// Cloud rank label.
    /// </summary>
    private UILabel cloudRank;
    /// <summary>
    /// Bucks contained in the local save label.
    /// </summary>
    private UILabel localBucks;
    /// <summary>
    /// Bucks contained in the cloud save label.
    /// </summary>
    private UILabel cloudBucks;
    /// <summary>
    /// OMs contained in the local save label.
    /// </summary>
    private UILabel localOMs;
    /// <summary>
    /// OMs contained in the cloud save label.
    /// </summary>
    private UILabel cloudOMs;
    /// <summary>
    /// Reference to the GameMaster GameObject.
    /// </summary>
    private GameObject gameMaster;
    /// <summary>
    /// Audio clip to play when conflict dialog appears.
    /// </summary>
    private AudioClip voiceClip;

    /// <summary>
    /// Gets a value indicating whether the conflict dialog is showing.
    /// </summary>
    /// <value>True when conflict popup is showing.</value>
    public bool IsShowingCloudSavePopUp { get; private set; }
    /// <summary>
    /// Gets a value indicating whether the conflict dialog is maximized.
    /// </summary>
    /// <value>True when conflict popup is open/active.</value>
    public bool IsMaximized { get; private set; }

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    public new void Init() {
        // Must run first: it sets myTransform, which every Find below uses.
        base.Init();
        // These paths must match the popup's child hierarchy, or GetComponent is called on null.
        localDeviceName = myTransform.Find("Background/Foreground/Local/DeviceName").GetComponent<UILabel>();
        localDateTime = myTransform.Find("Background/Foreground/Local/DateTime").GetComponent<UILabel>();
        localRank = myTransform.Find("Background/Foreground/Local/Rank/RankBar/Label").GetComponent<UILabel>();
        localBucks = myTransform.Find("Background/Foreground/Local/Bucks/CurrencyBucksLabel").GetComponent<UILabel>();
        localOMs = myTransform.Find("Background/Foreground/Local/OMs/CurrencyOmLabel").GetComponent<UILabel>();
        cloudDeviceName = myTransform.Find("Background/Foreground/Cloud/DeviceName").GetComponent<UILabel>();
        cloudDateTime = myTransform.Find("Background/Foreground/Cloud/DateTime").GetComponent<UILabel>();
        cloudRank = myTransform.Find("Background/Foreground/Cloud/Rank/RankBar/Label").GetComponent<UILabel>();
        cloudBucks = myTransform.Find("Background/Foreground/Cloud/Bucks/CurrencyBucksLabel").GetComponent<UILabel>();
        cloudOMs = myTransform.Find("Background/Foreground/Cloud/OMs/CurrencyOmLabel").GetComponent<UILabel>();
        // Both flags stay false until SetCloudSavePopUp runs.
        IsShowingCloudSavePopUp = IsMaximized = false;
        // Null when the resource is missing; SetCloudSavePopUp checks this before playing.
        voiceClip = Resources.Load("Hints_GUI/03_CHOOSE_SAVE", typeof(AudioClip)) as AudioClip;
    }

    /// <summary>
    /// Sets the cloud save conflict pop up.
    /// </summary>
    /// <param name="popUp">CloudSavePopUp object containing data.</param>
    public void SetCloudSavePopUp(CloudSavePopUp popUp) {
        // Shows the popup, blocks touches and starts the fades before the labels are filled.
        SetBasicPopUp();
        IsShowingCloudSavePopUp = IsMaximized = true;
        localDeviceName.text = popUp.LocalDeviceName;
        // An empty name is shown as the localized unknown-device text.
        if (localDeviceName.text == String.Empty) {
            localDeviceName.text = Localization.Get("progress_unknown_device");
        }
        // "g" is the current culture's short date and short time pattern.
        localDateTime.text = popUp.LocalDateTime.ToString("g");
        localRank.text = popUp.LocalRank.ToString();
        localBucks.text = Functions.GetCurrencyFormat(popUp.LocalBucks);
        localOMs.text = Functions.GetCurrencyFormat(popUp.LocalOMs);
        cloudDeviceName.text = popUp.CloudDeviceName.ToString();
        if (cloudDeviceName.text == String.Empty) {
            cloudDeviceName.text = Localization.Get("progress_unknown_device");
        }
        cloudDateTime.text = popUp.CloudDateTime.ToString("g");
        cloudRank.text = popUp.CloudRank.ToString();
        cloudBucks.text = Functions.GetCurrencyFormat(popUp.CloudBucks);
        cloudOMs.text = Functions.GetCurrencyFormat(popUp.CloudOMs);

        // Kept for Deactivate; with no GameMaster in the scene no slowdown is started.
        gameMaster = GameObject.FindGameObjectWithTag("GameMaster"); //for slowdown effect
        if (gameMaster != null) {
            StartCoroutine(Delay());
        }

        if (voiceClip != null) {
            MusicManager.Instance.PlayVoiceClip(voiceClip);
        }
    }

    /// <summary>
    /// Slowdown the game with a delay
    /// + only calls <see cref="SlowMotionManager"/>.
    /// </summary>
    IEnumerator Delay() {
        // The game runs at normal speed for 2 seconds first; Deactivate stops this coroutine if
        // the choice comes sooner.
        yield return new WaitForSeconds(2f);
        gameMaster.GetComponent<SlowMotionManager>().MoveTowardsScale(0f, 0.05f, true);
    }

    /// <summary>
    /// Executes saving the local save.
    /// </summary>
    public void ExecuteLocalSave() {
        // Deactivate sets the time scale back to 1 before the choice goes to SaveLoad.
        Deactivate();
        SaveLoad.LoadFromCloudCallbackConflictDialogReturnUseLocal();
        SoundManager.Play(SoundManager.Instance.click01, false);
    }

    /// <summary>
    /// Executes saving the cloud save.
    /// </summary>
    public void ExecuteCloudSave() {
        Deactivate();
        SaveLoad.LoadFromCloudCallbackConflictDialogReturnUseCloud();

        // Persistent objects are destroyed so the Loader scene builds fresh ones from the cloud
        // data.
        DestroyAllDontDestoryObjects();
        // Runs after the objects are destroyed so what they held can be freed before the reload.
        System.GC.Collect();
        Resources.UnloadUnusedAssets();

        SoundManager.Play(SoundManager.Instance.click01, false);

        //Restart game for correct environment, etc.
        Application.LoadLevel("Loader");
    }

    /// <summary>
    /// Destroy all objects with <see cref="DontDestroyOnLoad"/> script. 
    /// </summary>
    private void DestroyAllDontDestoryObjects() {
        // FindObjectsOfType returns only active objects, so inactive ones with the script survive.
        DontDestroyOnLoad[] ddol_array = (DontDestroyOnLoad[])FindObjectsOfType(typeof(DontDestroyOnLoad));
        for (int i = 0; i < ddol_array.Length; i++) {
            Destroy(ddol_array[i].gameObject);
        }
    }

    /// <summary>
    /// Deactivate this instance.
    /// </summary>
    private new void Deactivate() {
        // The base call runs first, so AfterBasicDeactivate is queued before AfterDeactivate.
        base.Deactivate();
        IsMaximized = false;
        // Reuses the GameMaster found on open and searches again only if none was found.
        gameMaster = gameMaster ?? GameObject.FindGameObjectWithTag("GameMaster"); //for slowdown effect
        if (gameMaster != null) {
            SlowMotionManager sMM = gameMaster.GetComponent<SlowMotionManager>();
            sMM.SetScaleNow(1f, true);
            // Both are stopped so a pending Delay cannot slow the game after the popup has closed.
            sMM.StopAllCoroutines();
            StopAllCoroutines();
        }
        // Runs after AfterBasicDeactivate on the same tween; Destroy there is deferred to the end
        // of the frame, so this still runs.
        AddAfterDeactivate(AfterDeactivate);
    }

    /// <summary>
    /// Works to do after deactivated.
    /// </summary>
    private void AfterDeactivate() {
        NGUITools.SetActive(gameObject, false);
        IsShowingCloudSavePopUp = false;
    }
}
