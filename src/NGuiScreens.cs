/*
 * Central registry for the menu scene's UI: inspector-assigned transforms for each screen, with
 * properties that fetch each screen's controller component. Awake hides the background panel and
 * six of the screens before anything starts. Start finds the loader and sets up the pop-up manager
 * for the base camp scene. The fader methods tell the loader that a screen switch may proceed,
 * then drive the fader panel's alpha tween. SetBackgroundScreenType shows one of two backgrounds.
 */
using UnityEngine;

public class NGuiScreens : MonoBehaviour 
{
	public Transform nGuiMainBar;

	public Transform nGuiScreenMainMenu;
	public Transform nGuiScreenWeapons;
  public Transform nGuiScreenUpgrades;
  public Transform nGuiScreenWarmap;
  public Transform nGuiScreenArmory;
  public Transform nGuiScreenSlots;
  public Transform nGuiScreenStore;
  public Transform nGuiScreenProfile;
  public Transform nGuiScreenLevels;

  public Transform screenFader;
  public Transform backgroundPanel;
  public GameObject background1;
  public GameObject background2;

	public PilotManager pilotManager;

	public UICamera uiCamera;
	public UIRoot uiRoot;

	NGuiScreenProfile profile;

	public UIRoot UiRoot{
		get{return uiRoot;}
	}

	/// <summary>
	/// These component getters call GetComponent on each read; only NGuiScreenProfile caches its
	/// result.
	/// </summary>
	public UIRootAutoScale UIRootAutoScale{
		get{return uiRoot.GetComponent<UIRootAutoScale>();}
	}

    public NGuiScreenWarmap NGuiScreenWarmap
    {
        get { return nGuiScreenWarmap.GetComponent<NGuiScreenWarmap>(); }
    }

	public NGuiMainMenuManager NGuiMainMenuManager{
		get{return nGuiScreenMainMenu.GetComponent<NGuiMainMenuManager>();}
	}

    public NGuiScreenWeapons NGuiScreenWeapons
    {
        get { return nGuiScreenWeapons.GetComponent<NGuiScreenWeapons>(); }
    }

  public NGuiScreenUpgrades NGuiScreenUpgrades
  {
    get { return nGuiScreenUpgrades.GetComponent<NGuiScreenUpgrades>(); }
  }

  public NGuiScreenArmory NGuiScreenArmory
  {
    get { return nGuiScreenArmory.GetComponent<NGuiScreenArmory>(); }
  }

  public NGuiScreenSlots NGuiScreenSlots
  {
    get { return nGuiScreenSlots.GetComponent<NGuiScreenSlots>(); }
  }

  public NGuiScreenLevels NGuiScreenLevels
  {
    get { return nGuiScreenLevels.GetComponent<NGuiScreenLevels>(); }
  }



  public NGuiScreenStore NGuiScreenStore
  {
    get { return nGuiScreenStore.GetComponent<NGuiScreenStore>(); }
  }

	public NGuiMainBarManager NGuiMainBarManager{
		get{return nGuiMainBar.GetComponent<NGuiMainBarManager>();}
	}

	public NGuiScreenProfile NGuiScreenProfile{
		get{
			if(profile == null)
				profile = nGuiScreenProfile.GetComponent<NGuiScreenProfile>();
			return profile;
		}
	}

    public enum BackgroundType
    {
        Clean,
        Gun
    }
    
    public WeaponPrerenderScreenshot weaponPrerenderScreenshot;

    private NGuiLoader nGuiLoader;

    public NGuiLoader NGuiLoader
    {
        get
        {
            return nGuiLoader;
        }
    }

	void Awake()
	{
		// The warmap, armory and slots screens are not hidden here and keep their scene state.
		NGUITools.SetActive(backgroundPanel.gameObject, false);
		NGUITools.SetActive(nGuiScreenMainMenu.gameObject, false);
		NGUITools.SetActive(nGuiScreenWeapons.gameObject, false);
		NGUITools.SetActive(nGuiScreenUpgrades.gameObject, false);
		NGUITools.SetActive(nGuiScreenStore.gameObject, false);
		NGUITools.SetActive(nGuiScreenProfile.gameObject, false);
		NGUITools.SetActive(nGuiScreenLevels.gameObject, false);
	}

    void Start()
    {
        // Until Start runs, nGuiLoader is null, so SetReadyForSwitchScreen and the fader methods
        // that call it throw if called earlier.
        nGuiLoader = GameObject.Find("NGUI").GetComponent<NGuiLoader>();
        GameObject.FindGameObjectWithTag("NGuiPopUpManager").GetComponent<NGuiPopUpManager>().Init(PopUp.Scenes.BaseCamp);
    }

    public void SetReadyForSwitchScreen()
    {
        nGuiLoader.SetReadyForSwitchScreen();
    }

    public void StartScreenFader()
    {
        SetReadyForSwitchScreen();

        NGUITools.SetActive(screenFader.gameObject, true);
        // Alpha is forced to 1 before the tween restarts from its beginning, so each call begins
        // with the panel fully opaque.
        screenFader.GetComponent<UIPanel>().alpha = 1f;

        screenFader.GetComponent<TweenAlpha>().ResetToBeginning();
        screenFader.GetComponent<TweenAlpha>().PlayForward();
    }

    public void ReverseScreenFader()
    {
        SetReadyForSwitchScreen();

        NGUITools.SetActive(screenFader.gameObject, true);
        // Starts from alpha 0 and plays the tween backwards from its current position, without
        // resetting it first.
        screenFader.GetComponent<UIPanel>().alpha = 0f;

        screenFader.GetComponent<TweenAlpha>().PlayReverse();
    }

    public void HideScreenWithFader()
    {
        // Covers the screen at full alpha at once, with no tween and without notifying the loader.
        NGUITools.SetActive(screenFader.gameObject, true);
        screenFader.GetComponent<UIPanel>().alpha = 1f;
    }

    public void SetBackgroundScreenType(BackgroundType type)
    {
        // Clean shows background2 and Gun shows background1; the other background is hidden in
        // each case.
        if (type == BackgroundType.Clean)
        {
            NGUITools.SetActive(background1, false);
            NGUITools.SetActive(background2, true);
        }
        else if (type == BackgroundType.Gun)
        {
            NGUITools.SetActive(background1, true);
            NGUITools.SetActive(background2, false);
        }
    }
}
