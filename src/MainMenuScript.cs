/*
 * Main menu screen. It registers with MenuManager, turns the music object MM on or off from the
 * "Audio" PlayerPrefs key (0 keeps it on, 1 turns it off), and routes button handlers to
 * menu-state changes, loading screens, ads and purchases. Awake, the delayed MainMenuMusic and the
 * Stats and Store handlers all read that key, and OptionsClicked flips it, so they all follow one
 * stored setting. Start counts launches under "RateUs" to show a rating dialog.
 */
using UnityEngine;

public class MainMenuScript : Menu
{


    public UIImageButton MoreCoinsButton;
    public UILabel moreAppLable;
    /// <summary>
    /// Music object switched on or off according to the "Audio" setting.
    /// </summary>
    public GameObject MM;

    public GameObject MainCameraSceneListner;
    public UIImageButton soundsprite;//this is code for options menu sound button
    public UISprite soundspriteBg;

    public GameObject Aboutus;

    public GameObject rateUsDialog;

    private string DebugInfo = " ";

    protected override void InitializeMenu()
    {
        ID = "MainMenu";
        if (MenuManager.Instance != null)
            MenuManager.Instance.AddMenu(ID, this);
        NGUITools.SetActive(gameObject, false);
    }

    public override void ShowMenu()
    {
       
         // Deferred by 0.02 s, after which MainMenuMusic applies the stored audio setting.
         Invoke("MainMenuMusic", 0.02f);
         isActive = true;
         NGUITools.SetActive(gameObject, true);

        MoreCoinsButton.ResetSprite();
    }

    public override void HideMenu()
    {
        
        isActive = false;
        // Music is switched off whenever the main menu is hidden.
        MM.SetActive(false);
        NGUITools.SetActive(gameObject, false);
    }

    public void MainMenuMusic()
    {
        // Turns MM on when "Audio" is 0 or unset, and off for any other value.
        MM.SetActive(PlayerPrefs.GetInt("Audio", 0) == 0);
    }


    /// <summary>
    /// Same rule as MainMenuMusic, applied as soon as the object wakes.
    /// </summary>
    void Awake()
    {

        if (PlayerPrefs.GetInt("Audio", 0) == 0)
        {
            MM.SetActive(true);
        }
        else
        {
            MM.SetActive(false);
        }
    }

    void Start()
    {
        // The banner ad stays hidden on the main menu. PlayGameClicked shows it again.
        ConsoliGSSUtills.hideBanner();

		// this code displays a dialog box once in 5 launches
		int rateUsCount = PlayerPrefs.GetInt ("RateUs", 0);
		Debug.Log ("ratecont**********" + rateUsCount);

		// The count is kept across launches. For example, the 5th and 10th launches show the
		// dialog.
		rateUsCount = rateUsCount+1;

		if ((rateUsCount % 5) == 0) {
			rateUsDialog.SetActive(true);
		}

		PlayerPrefs.SetInt ("RateUs", rateUsCount);

		if(PlayerPrefs.GetInt("Ads", 0)==1)
		{
			return;
		}

    }

    void Update()
    {
        // The Escape key, which is also the Android back key, triggers the exit ad.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            ConsoliGSSUtills.showExitAd();
        }
    }

    #region Menu Buttons
    /// <summary>
    /// With the tutorial on and the game scene not loaded, starting is deferred until loading
    /// completes. With the tutorial off, a loading screen may appear, but play starts at once
    /// either way.
    /// </summary>
    private void PlayGameClicked()
    {
        ConsoliGSSUtills.showBanner();
   
        if (MenuManager.Instance != null)
        {

            if (DataManager.Instance.isTutorialOn)
            {
                if (LoadGameSceneWithProgressScript.Instance.isGameSceneLoaded)
                {
                    if (GameManager.Instance.Player != null)
                    {   //Shuriken destroy
                        GameManager.Instance.Player.DisableShurikanThrowForSometime();
                    }
                    MenuManager.Instance.PlayButtonClicked();
                }
                else
                {
                    SimpleLoadingScreen.Instance.Show();
                    // This is an assignment, so it replaces any earlier LoadingCompleted callback.
                    SimpleLoadingScreen.Instance.LoadingCompleted = PlayButtonExecute;
                }
            }
            else
            {
                if (LoadGameSceneWithProgressScript.Instance.isGameSceneLoaded)
                {
                }
                else
                {
                    SimpleLoadingScreen.Instance.Show();
                }

                if (GameManager.Instance.Player != null)
                {   //Shuriken destroy
                    GameManager.Instance.Player.DisableShurikanThrowForSometime();
                }
                MenuManager.Instance.PlayButtonClicked();
            }
        }
    }

    /// <summary>
    /// Loading-complete callback that performs the same start steps as the loaded-scene path.
    /// </summary>
    private void PlayButtonExecute()
    {
        if (GameManager.Instance.Player != null)
        {   //Shuriken destroy
            GameManager.Instance.Player.DisableShurikanThrowForSometime();
        }
        MenuManager.Instance.PlayButtonClicked();
    }

    private void StatsClicked()
    {
        if (MenuManager.Instance != null)
        {
            DataManager.Instance.Play_ButtonClickSound();
            MenuManager.Instance.currentMenuState = MenuStates.StatsMenu;

            MainMenuMusic();
        }
    }
    private void StoreClicked()
    {
        if (MenuManager.Instance != null)
        {
            DataManager.Instance.Play_ButtonClickSound();
            // The state is pushed before it is set, so a back action can return through the menu
            // stack.
            MenuManager.Instance.menuStack.Push(MenuStates.StoreMenu);
            MenuManager.Instance.currentMenuState = MenuStates.StoreMenu;

            MainMenuMusic();
        }
    }

    private void OptionsClicked()
    {
        if (MenuManager.Instance != null)
        {
            DataManager.Instance.Play_ButtonClickSound();

            // Toggles the stored audio setting. It flips the music, the main camera's
            // AudioListener (which mutes everything heard through it) and the button sprites
            // together so they stay in sync.
            if (PlayerPrefs.GetInt("Audio", 0) == 0)
            {
                Debug.Log("Turn Off Sound!!!!");
                PlayerPrefs.SetInt("Audio", 1);

                MM.SetActive(false);

                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>().enabled = false;

                soundsprite.gameObject.GetComponent<UIImageButton>().normalSprite = "SoundOn";

                soundsprite.gameObject.GetComponent<UIImageButton>().hoverSprite = "SoundOn";

                soundsprite.gameObject.GetComponent<UIImageButton>().pressedSprite = "SoundOn";

                soundspriteBg.gameObject.GetComponent<UISprite>().spriteName = "SoundOn";

            }
            else
            {
                Debug.Log("Turn On Sound!!!!");
                PlayerPrefs.SetInt("Audio", 0);

                MM.SetActive(true);

                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>().enabled = true;
                
                soundspriteBg.gameObject.GetComponent<UISprite>().spriteName = "SoundOff";

                soundsprite.gameObject.GetComponent<UIImageButton>().normalSprite = "SoundOff";

                soundsprite.gameObject.GetComponent<UIImageButton>().hoverSprite = "SoundOff";

                soundsprite.gameObject.GetComponent<UIImageButton>().pressedSprite = "SoundOff";

            }
        }
    }

    private void MoreCoinsClicked()
    {
        if (MenuManager.Instance != null)
        {
            Debug.Log("more apps");
            DataManager.Instance.Play_ButtonClickSound();
            MenuManager.Instance.menuStack.Push(MenuStates.MoreCoins);
            MenuManager.Instance.currentMenuState = MenuStates.MoreCoins;

            Debug.Log("StoreButonBack");
        }
    }

    public void AboutUsClicked()
    {
        if (MenuManager.Instance != null)
        {
            Debug.Log("AboutUsClicked");
            DataManager.Instance.Play_ButtonClickSound();
            Aboutus.SetActive(true);
        }
    }

    public void AchievmentsClicked()
    {
        if (MenuManager.Instance != null)
        {
            Debug.Log("AchievmntsClicked");
            DataManager.Instance.Play_ButtonClickSound();
            // If not signed in, this starts sign-in. The achievements view is then requested
            // either way.
            if (GooglePlayCenterWrapper.isSignedIn())
            {
                GooglePlayCenterWrapper.showAcievements();
            }
            else
            {
                GooglePlayCenterWrapper.beginSignIn();
            }

            GooglePlayCenterWrapper.showAcievements();
        }
    }

    public void RemoveAdsClicked()
    {
        if (MenuManager.Instance != null)
        {
            Debug.Log("RemoveAdsClicked");


            DataManager.Instance.Play_ButtonClickSound();

            // The product id is the package name with ".removeads" appended.
            handlerIAPItem(AdNetworkID_Android.PACKAGE_NAME + ".removeads");
        }
    }

    #endregion

    #region GSS IAP

    /// <summary>
    /// Stores "Ads" = 1 so the purchase persists across launches, then removes ads for the current
    /// session.
    /// </summary>
    public void PurchaseSuccessful(string Id)
    {
        PlayerPrefs.SetInt("Ads", 1);

        ConsoliGSSUtills.removeAds();
    }


    public void handlerIAPItem(string id)
    {
        // Passes this menu along with the product id to the purchase helper.
        GSSInAppPurchases.PurchaseItem(id, this);
    }

    public void PurchaseCanceled(string id)
    {
    }



    #endregion
}
