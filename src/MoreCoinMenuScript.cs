/*
 * Shows the coin store. At initialization it registers with the menu manager under its ID and
 * starts inactive. Each time it is shown it plays its open tween, fills the coin counter and the
 * package price entries from DataManager, and resets the scroll list. A package button starts a
 * purchase and passes this menu as the receiver of the result; PurchaseSuccessful maps the
 * returned product id to a coin amount and adds it through the StatsManager on statmanager. A
 * completed rewarded video grants 200 coins the same way.
 */
using UnityEngine;
using System;

/// <summary>
/// More Coin menu script.
/// </summary>
public class MoreCoinMenuScript : Menu , IGSSInAppPurchases
{
    //Menu State Boolean
    UITweener MoreCoinsMenuTweener;
    /// <summary>
    /// Set in ShowMenu; TweenFinished animates the buttons only while it is true.
    /// </summary>
    bool isOpen = false;

    /// <summary>
    /// These button tweens are reset in HideMenu and are activated and played forward in
    /// TweenFinished.
    /// </summary>
    public UITweener[] AllMenuButtons;

    /// <summary>
    /// World position captured at initialization and restored in HideMenu, so the panel opens from
    /// the same place each time.
    /// </summary>
    Vector3 defaultPosition;

    //Reference of Stats Manager Script...
    public GameObject statmanager;

    #region ScrollBar Reference
    public UIDraggablePanel moreMenuScroll;
    /// <summary>
    /// Public, but InitializeMenu overwrites it with the scroll panel's starting local position;
    /// ReFreshScroller moves the panel back there.
    /// </summary>
    public Vector3 moreMenuScrollDefaultPos;
    public UIGrid moreScrollUIGrid;
    /// <summary>
    /// Each label is matched by index to an entry of DataManager's packagesPricesData. The label's
    /// parent object is the package entry that gets shown or hidden.
    /// </summary>
    public UILabel[] PackagesPriceLable;
	
    public ValueEditScript coinsCounter;

    #endregion
	
    /// <summary>
    /// Show Debug Informations.
    /// </summary>
    private string DebugInfo = " ";
    /// <summary>
    /// The tweener and both default positions are read here, so ShowMenu, HideMenu and
    /// ReFreshScroller depend on this having run first.
    /// </summary>
    protected override void InitializeMenu()
    {
        ID = "MoreCoinsMenu";

        //Add Menu to Menus Array...
        if (MenuManager.Instance != null)
        {
            MenuManager.Instance.AddMenu(ID, this);
        }

        NGUITools.SetActive(this.gameObject, false);
        MoreCoinsMenuTweener = this.gameObject.GetComponent<UITweener>();

        defaultPosition = this.gameObject.transform.position;
        // Captured once, before the player can drag the list, so each refresh returns to the
        // layout position.
        moreMenuScrollDefaultPos = moreMenuScroll.transform.localPosition;
    }

	public override void ShowMenu()
	{
        MoreCoinsMenuTweener.Toggle();
        
		isOpen = true;
        MoreCoinsMenuTweener.Play(isOpen);
        
        NGUITools.SetActive(this.gameObject, true);

        // SetValues runs before ReFreshScroller, so the grid is repositioned after the price
        // entries have been shown or hidden.
        SetValues();
        ReFreshScroller();
        
        DataManager.Instance.Play_MenuOpenSound();
	}
	
	void Awake()
	{
        // Subscribed in Awake and removed in OnDestroy, so the reward handler is not left attached
        // to a destroyed menu.
        ConsoliAds.onRewardedVideoAdCompletedEvent += incentivizeUsers;
	}

	void OnDestroy()
	{
        ConsoliAds.onRewardedVideoAdCompletedEvent -= incentivizeUsers;
	}


	/// <summary>
	/// Unity calls OnGUI on every GUI event while the component is enabled. The counter therefore
	/// picks up reward or purchase grants without the menu being reopened.
	/// </summary>
	void OnGUI()
	{
        // The format adds group separators and keeps at least one digit: 12345 shows as 12,345 and
        // 0 shows as 0.
        coinsCounter.SetValue(string.Format("{0:#,###0}",DataManager.Instance.GetTotalCoins()));
    }
    
    public void SetValues()
	{
        coinsCounter.SetValue(string.Format("{0:#,###0}", DataManager.Instance.GetTotalCoins()));

        // Nothing changes when the price array is null; the entries keep whatever state they had.
        if(DataManager.Instance.packagesPricesData!=null)
        {
            int packageCount;
            // With fewer prices than labels, every entry is hidden first and only the first
            // packageCount are considered. For example, with 2 prices and 4 labels, entries 2 and
            // 3 stay hidden. With at least as many prices as labels, only the label count is used.
            if (DataManager.Instance.packagesPricesData.Length < PackagesPriceLable.Length)
            {
                packageCount = DataManager.Instance.packagesPricesData.Length;

                for (int i = 0; i < PackagesPriceLable.Length; i++)
                {
                    PackagesPriceLable[i].gameObject.transform.parent.gameObject.SetActiveRecursively(false);
                }
            }
            else
                packageCount = PackagesPriceLable.Length;

            for (int i = 0; i < packageCount; i++)
            {
                // An entry is hidden if its price record is null or its price is empty or a single
                // space. Otherwise it is shown with the price text.
                if (DataManager.Instance.packagesPricesData[i] != null)
                {
                    if (DataManager.Instance.packagesPricesData[i].price != " " && DataManager.Instance.packagesPricesData[i].price != string.Empty)
                    {
                        PackagesPriceLable[i].gameObject.transform.parent.gameObject.SetActiveRecursively(true);
                        PackagesPriceLable[i].text = DataManager.Instance.packagesPricesData[i].price;
                    }
                    else
                    {
                        PackagesPriceLable[i].gameObject.transform.parent.gameObject.SetActiveRecursively(false);
                    }
                }
                else
                {
                    PackagesPriceLable[i].gameObject.transform.parent.gameObject.SetActiveRecursively(false);
                }
            }
        }
	}

    /// <summary>
    /// Reset the scroller to its default position.
    /// </summary>
    private void ReFreshScroller()
    {
        // The position is reset first; the clipping and scroll value are then recalculated, and
        // the grid is laid out at once through Reposition.
        moreMenuScroll.transform.localPosition = moreMenuScrollDefaultPos;
        moreMenuScroll.repositionClipping = true;
        moreMenuScroll.SetValue(1.0f);
        moreScrollUIGrid.repositionNow = true;
        moreScrollUIGrid.Reposition();
    }

    public override void HideMenu()
    {
        // Position, panel tween and each button tween are put back before deactivation, so the
        // next ShowMenu starts from the initial state.
        this.gameObject.transform.position = defaultPosition;
        MoreCoinsMenuTweener.Reset();

        foreach (UITweener button in AllMenuButtons)
        {
            button.Reset();
        }

        NGUITools.SetActive(this.gameObject, false);
    }

    void TweenFinished()
    {
        // Each button is reactivated, its tweener enabled and played forward, but only while
        // isOpen is true.
        if (isOpen)
        {
            foreach (UITweener button in AllMenuButtons)
            {
                button.gameObject.SetActiveRecursively(true);
                button.enabled = true;
                button.Play(true);
            }
        }
    }

    #region Debug Display
    /// <summary>
    /// Display Debug Information...
    /// </summary>
    public override void DrawDebugGUI()
    {
    }
    #endregion

    /// <summary>
    /// Back Button Clicked.
    /// </summary>
    void BackBtnClicked()
    {
        // When there is no MenuManager instance nothing happens, not even the click sound.
        if (MenuManager.Instance != null)
        {
            DataManager.Instance.Play_ButtonClickSound();
            MenuManager.Instance.ShowPreviousMenu();
        }
    }

    #region Watch Vedio Button
    /// <summary>
    /// Watch Vedio Button Clicked...
    /// </summary>
    void WatchVedioClicked()
    {
        // Only requests the ad; the coins are granted later, in incentivizeUsers, when the
        // completion event fires.
        ConsoliPELDERIXUtills.showAd(4);
    }

    /// <summary>
    /// Incentivize users, 
    /// </summary>
    public void incentivizeUsers()
    {
        //Update TotalCoins and Save To Prefs...
        statmanager.GetComponent<StatsManager>().UpdateTotalGold(200);
        // Each grant adds the amount through StatsManager and then calls its save method, here for
        // a reward of 200.
        statmanager.GetComponent<StatsManager>().SaveGoldToPlayerPrefs();

        Debug.Log("totalGoldCoins*****");
        Debug.Log("User Incentivize Call Back. Update Prefs Here");
    }
    #endregion


    /// <summary>
    /// Coins Package Button.
    /// </summary>
    private void CoinsPackage1Clicked()
    {
        // Logs the click, plays the click sound and starts the purchase of the 2000-coin product.
        // Coins are added only when PurchaseSuccessful is later called with that product id.
        ConsoliAds.Instance.LogScreen("2000 coins purchased click");

        DataManager.Instance.Play_ButtonClickSound();
        //Start Purchase Dailog
        PELDERIXInAppPurchases.PurchaseItem("com.pelderix.policechase.prisonescape.2000coins", this);
        Debug.Log("coin************");

    }
    /// <summary>
    /// Coins Package 2 Button.
    /// </summary>
    private void CoinsPackage2Clicked()
    {
        // Same flow as package 1, for the 10000-coin product.
        ConsoliAds.Instance.LogScreen("10000 coins purchased click");

        DataManager.Instance.Play_ButtonClickSound();
        //Start Purchase Dailog
        PELDERIXInAppPurchases.PurchaseItem("com.pelderix.policechase.prisonescape.10000coins", this);
        Debug.Log("coin************");


        Debug.Log("Flurry: Apsalar:CoinPurchase2");
    }
    /// <summary>
    /// Coins Package 3 Button.
    /// </summary>
    private void CoinsPackage3Clicked()
    {
        // Same flow as package 1, for the 20000-coin product.
        ConsoliAds.Instance.LogScreen("20000 coins purchased click");

        DataManager.Instance.Play_ButtonClickSound();
        //Start Purchase Dailog
        PELDERIXInAppPurchases.PurchaseItem("com.pelderix.policechase.prisonescape.20000coins", this);
        Debug.Log("coin************");

    }
    /// <summary>
    /// Coins Package 4 Button.
    /// </summary>
    private void CoinsPackage4Clicked()
    {
        // Same flow as package 1, for the 50000-coin product.
        ConsoliAds.Instance.LogScreen("50000 coins purchased click");

        DataManager.Instance.Play_ButtonClickSound();
        //Start Purchase Dailog
        PELDERIXInAppPurchases.PurchaseItem("com.pelderix.policechase.prisonescape.50000coins", this);
        Debug.Log("coin************");
    }

    /// <summary>
    /// A cancelled purchase adds no coins.
    /// </summary>
    public void PurchaseCanceled(string id)
    {
        
    }

    /// <summary>
    /// The id must match one of the four package ids exactly. A match adds 2000, 10000, 20000 or
    /// 50000 coins and saves; an unknown id adds nothing.
    /// </summary>
    public void PurchaseSuccessful(string Id)
    {
        int coinBackup = PlayerPrefs.GetInt("totalCoins", 0);
        if (Id.Equals("com.pelderix.policechase.prisonescape.2000coins"))
        {
            statmanager.GetComponent<StatsManager>().UpdateTotalGold(2000);
            statmanager.GetComponent<StatsManager>().SaveGoldToPlayerPrefs();
        }
        else if (Id.Equals("com.pelderix.policechase.prisonescape.10000coins"))
        {
            statmanager.GetComponent<StatsManager>().UpdateTotalGold(10000);
            statmanager.GetComponent<StatsManager>().SaveGoldToPlayerPrefs();
        }
        else if (Id.Equals("com.pelderix.policechase.prisonescape.20000coins"))
        {
            statmanager.GetComponent<StatsManager>().UpdateTotalGold(20000);
            statmanager.GetComponent<StatsManager>().SaveGoldToPlayerPrefs();
        }
        else if (Id.Equals("com.pelderix.policechase.prisonescape.50000coins"))
        {
            statmanager.GetComponent<StatsManager>().UpdateTotalGold(50000);
            statmanager.GetComponent<StatsManager>().SaveGoldToPlayerPrefs();
        }

        // Whether or not the id matched, StatsManager's TotalGoldCoins is then written to the
        // totalCoins preference.
        PlayerPrefs.SetInt("totalCoins", statmanager.GetComponent<StatsManager>().TotalGoldCoins);
    }

    /// <summary>
    /// A failed purchase also leaves the coin total unchanged.
    /// </summary>
    public void PurchaseFailed(string Id)
    {
        
    }

}
