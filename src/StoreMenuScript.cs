/*
 * Runs the store screen, where utilities and power-ups are bought and character status is shown.
 * InitializeMenu registers the menu under "StoreMenu", hides it and records default positions.
 * ShowMenu plays the panel tween with its buttons hidden and fills every label through
 * SetAllValue. TweenFinished then reveals and animates the buttons. Each purchase handler buys one
 * item, refreshes all labels and, for power-ups, marks an achievement once the purchase count
 * reaches DataManager.maxPowerUp. HideMenu restores the stored position, resets the tweens and
 * deactivates the menu.
 */
using UnityEngine;

public class StoreMenuScript : Menu 
{
	/// <summary>
	/// The tweener on this object that slides the whole menu; cached once in InitializeMenu.
	/// </summary>
	private UITweener StoreMenuTweener;
	/// <summary>
	/// Tells TweenFinished whether the menu was opening; only ShowMenu sets it.
	/// </summary>
	private bool isOpen;
	public UITweener[] AllMenuButtons;
	private Vector3 defaultPosition;
	
	public ValueEditScript TotalCoins;
	public UIDraggablePanel scrollMenu;
	Vector3 scrollDefaultPos;
	
	public MultipleDataHandlerScript Resurrection;
	public MultipleDataHandlerScript Boost;
	public MultipleDataHandlerScript MegaBoost;
	/// <summary>
	/// Indexed by PlayerCharacters value, so entries must be in that enum's order.
	/// </summary>
	public MultipleDataHandlerScript[] AllCharacter;
	
	string DebugInfo = " ";
	
	
	// Use this for initialization
	protected override void InitializeMenu () 
	{	
		ID = "StoreMenu";
		
		if(MenuManager.Instance != null)
		{
			MenuManager.Instance.AddMenu(ID, this);
		}
		
		NGUITools.SetActive(gameObject, false);
		
		StoreMenuTweener = gameObject.GetComponent<UITweener>();
		// Stored so HideMenu can put the menu back where it started.
		defaultPosition = gameObject.transform.localPosition;
		
		scrollDefaultPos = scrollMenu.transform.localPosition;
	}
	
	
	public override void ShowMenu ()
	{
		StoreMenuTweener.Toggle();
		
		isOpen = true;
		StoreMenuTweener.Play (isOpen);
		NGUITools.SetActive(gameObject, true);		
		
		// Buttons start hidden and are shown by TweenFinished when isOpen is set.
		foreach (UITweener button in AllMenuButtons)
		{
			button.gameObject.SetActiveRecursively(false);
		}
		
		ResetPositions();
		SetAllValue();
		
		DataManager.Instance.Play_MenuOpenSound();
	}
	
	public override void HideMenu ()
	{
		gameObject.transform.localPosition = defaultPosition;
		
		StoreMenuTweener.Reset();
		foreach (UITweener button in AllMenuButtons)
		{
			button.Reset();	
		}
		
		NGUITools.SetActive (gameObject, false);
	}
	
	private void ResetPositions ()
	{
		// Puts the scrolling list back at its position recorded in InitializeMenu, at the start of
		// the list.
		scrollMenu.transform.localPosition = scrollDefaultPos;	
		scrollMenu.repositionClipping = true;
		
		scrollMenu.SetValue (1.0f);
	}
	
	void SetAllValue ()
	{
		// The format adds group separators, so 12345 shows as "12,345", and 0 shows as "0".
		TotalCoins.SetValue (string.Format ("{0:#,###0}", DataManager.Instance.GetTotalCoins()));
		
		Resurrection.SetValue (DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchasedCount,
							DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchaseAmount);
		
		Boost.SetValue (DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaDash).purchasedCount,
						DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaDash).purchaseAmount);

		MegaBoost.SetValue (DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaSprint).purchasedCount,
						DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaSprint).purchaseAmount);
		
		// Owned characters are labelled "Active"; labels of unowned ones are left as they were.
		for (int i = 0; i < AllCharacter.Length; ++i)
		{
			if (DataManager.Instance.GetCharactersStatus ((PlayerCharacters)i))
			{
				AllCharacter[i].SetValue ("", "Active");	
			}
			
			else
			{
			}
		}
		
		
		
		// Written after the loop so the selected character's "Active" label is replaced;
		// currentCharacter must be a valid index into AllCharacter.
		AllCharacter[(int)(DataManager.Instance.currentCharacter)].SetValue ("", "Currently Active");		
		
	}
	
	/// <summary>
	/// Only after an opening tween are the buttons activated and played forward and the list reset
	/// again.
	/// </summary>
	private void TweenFinished ()
	{
		if (isOpen)
		{
			foreach (UITweener button in AllMenuButtons)
			{
				button.gameObject.SetActiveRecursively(true);
				button.enabled = true;
				
				button.Play (true);
			}		
			
			ResetPositions();
		}
		
		else
		{
			
		}
	}
	
	public override void DrawDebugGUI()
	{
	}
	
	/// <summary>
	/// Returns to the previous menu only when a MenuManager exists; the log line runs either way.
	/// </summary>
	private void BackBtnClicked()
	{
		if(MenuManager.Instance != null)
		{
			DebugInfo = "BackBtnClicked";
			DataManager.Instance.Play_ButtonClickSound();
			MenuManager.Instance.ShowPreviousMenu();
			Debug.Log("BackScene");
		}
		Debug.Log("Flurry: Apsalar:StoreMenu_Back");
	}
	
	/// <summary>
	/// Changes the menu state rather than showing a menu directly.
	/// </summary>
	private void GetMoreCoinsClicked()
	{
		if(MenuManager.Instance != null)
		{
			DataManager.Instance.Play_ButtonClickSound();
			MenuManager.Instance.currentMenuState=MenuStates.MoreCoins;
			Debug.Log("Flurry: Apsalar:AppleMoreCoins");
		}
	}
	
	private void ResurrectionClicked ()
	{
		DataManager.Instance.Play_ButtonClickSound();
		
		// SetAllValue then refreshes all labels so the new purchase count shows.
		DataManager.Instance.PurchaseUtility(UtilitiesTypes.SmokeAndMirrors);
		SetAllValue();
		Debug.Log("Flurry: Apsalar:StoreMenu_Resurrection");
	}
	
	private void BoostClicked ()
	{
		DataManager.Instance.PurchaseUtility(UtilitiesTypes.NinjaDash);
		DataManager.Instance.Play_ButtonClickSound();
		
		SetAllValue();
		
		Debug.Log("Boost Chala");
		Debug.Log("Flurry: Apsalar:StoreMenu_Boost");
	}
	
	private void MegaBoostClicked ()
	{
		DataManager.Instance.Play_ButtonClickSound();
		
		DataManager.Instance.PurchaseUtility (UtilitiesTypes.NinjaSprint);
		SetAllValue();
		PluginsManager.Flurry_LogEvent("StoreMenu_MegaBoost");
		Debug.Log("Flurry: Apsalar:StoreMenu_MegaBoost");
	}
	
	private void MegaCoinClicked()
	{
		DataManager.Instance.PurchasePowerUp(PowerUpTypes.MegaCoin);
		DataManager.Instance.Play_ButtonClickSound();
		
		
		SetAllValue();
		// The check runs after every purchase, so once the count is at least maxPowerUp the
		// achievement is set again on each later click.
		if(DataManager.Instance.GetPowerUpData(PowerUpTypes.MegaCoin).purchaseCount >= DataManager.Instance.maxPowerUp)
		{
			AchievementManager.Instance.SetAchievmentCompleted("Fully Upgrade Golden Helmet Powerup");
		}
		Debug.Log("Flurry: Apsalar:Upgrades_GoldenHelmet");
	}
	
	private void MagnetClicked()
	{
		DataManager.Instance.Play_ButtonClickSound();
		DataManager.Instance.PurchasePowerUp(PowerUpTypes.CoinMagnet);
		SetAllValue();
		
		if(DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinMagnet).purchaseCount >= DataManager.Instance.maxPowerUp)
		{
			AchievementManager.Instance.SetAchievmentCompleted("Fully Upgrade boost Powerup");
		}
		Debug.Log("Flurry: Apsalar:Upgrades_Vortex");
		
	}
	
	private void InvisiblityClicked()
	{
		DataManager.Instance.PurchasePowerUp(PowerUpTypes.Invisibility);
		DataManager.Instance.Play_ButtonClickSound();
		
		SetAllValue();
		
		if(DataManager.Instance.GetPowerUpData(PowerUpTypes.Invisibility).purchaseCount >= DataManager.Instance.maxPowerUp)
		{
			AchievementManager.Instance.SetAchievmentCompleted("Fully Upgrade Shadow Form Powerup");
		}
		Debug.Log("Flurry: Apsalar:Upgrades_ShadowForm");
	}
	
	private void BoostPowerClicked()
	{
		DataManager.Instance.Play_ButtonClickSound();
		DataManager.Instance.PurchasePowerUp(PowerUpTypes.TurboRun);
		SetAllValue();
		
		if(DataManager.Instance.GetPowerUpData(PowerUpTypes.TurboRun).purchaseCount >= DataManager.Instance.maxPowerUp)
		{
			AchievementManager.Instance.SetAchievmentCompleted("Fully Upgrade  Sprint Powerup");
		}
		Debug.Log("Flurry: Apsalar:Upgrades_NinjaRunner");
	}
	
	private void CoinValueClicked()
	{
		DataManager.Instance.Play_ButtonClickSound();
		DataManager.Instance.PurchasePowerUp(PowerUpTypes.CoinsValue);
		SetAllValue();
		
		if(DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinsValue).purchaseCount >= DataManager.Instance.maxPowerUp)
		{
			AchievementManager.Instance.SetAchievmentCompleted("Fully Upgrade  Stars Powerup");
		}
		Debug.Log("Flurry: Apsalar:Upgrades_CoinValue");
	}
	
	
}
