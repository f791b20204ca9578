/*
 * Runs the screen shown when the player dies, choosing between ending the run, a one-time free
 * continue, and a paid continue with a countdown. ShowMenu picks the branch from DataManager's
 * death count, ContinueClicked and SkipClicked handle the buttons, and ContinueCountdownFinished
 * ends the game unless a popup is open. The price grows with the continue count kept in
 * DataManager, and the skip label's text tells SkipClicked which branch set up the screen.
 */
using UnityEngine;

public class ContinueMenuScript : Menu {
	int continueCounter{
		get{ return DataManager.Instance.continueCount;}
		set{ DataManager.Instance.continueCount = value;}
		}

	int defaultContinuePrice {
		get {
			// Rounds the coins spawned in the level down to a multiple of 100, then adds 100: 250
			// coins gives 250 - 50 + 100 = 300, and exactly 300 gives 400.
			return GameManager.Instance.CoinsSpawnedInLevel - GameManager.Instance.CoinsSpawnedInLevel%100 + 100;
		}
	}

	public CountDownScript contiueCountdown;
	public UILabel continueTitle,continuePrice;
	public UIImageButton yesBtn,skipBtn;
	public UILabel skipLable;
	public GameObject priceLable, coinsWithBG;

	protected override void InitializeMenu ()
	{
		ID = "ContinueMenu";
		if(MenuManager.Instance != null){
			MenuManager.Instance.AddMenu(ID, this);
		}
		NGUITools.SetActive(gameObject, false);
	}

	public override void ShowMenu ()
	{


		// With fewer than three deaths no continue is offered, and the run ends at once unless a
		// popup is showing.
		if (DataManager.Instance.DeathCounter < 3) {
			ContinueCountdownFinished();
			                                 }
		else {
			GameManager.Instance.PauseGame();
			// On the third death the continue is free, so the price and the yes button are hidden
			// and only skip is left, which SkipClicked treats as a free revive.
			if (DataManager.Instance.DeathCounter == 3) {

					gameObject.SetActiveRecursively(true);
					gameObject.transform.localPosition = Vector3.zero;
					continueTitle.text = "Free Continue";
			   continueTitle.gameObject.transform.localScale = new Vector3(125,125,1);
			       contiueCountdown.LableRef.text = "From now on when you die you can spend coins you've collected to get extra lives. This first time is free!";
				    contiueCountdown.LableRef.color = Color.white;
			    contiueCountdown.LableRef.gameObject.transform.localScale = new Vector3(40,40,1);
					yesBtn.gameObject.SetActiveRecursively(false);
				 priceLable.gameObject.SetActiveRecursively(false);
			    coinsWithBG.gameObject.SetActiveRecursively(false);
					                                              }
			else {

				gameObject.SetActiveRecursively(true);
				gameObject.transform.localPosition = Vector3.zero;
				    contiueCountdown.LableRef.color = Color.white;
				     continueTitle.text = "Continue?";
			     continueTitle.gameObject.transform.localScale = new Vector3(150,150,1);
				 // Shows what the next ContinueClicked will charge: with a base price of 300 and
				 // one earlier continue, 2 * 300 = 600.
				 continuePrice.text = ((continueCounter + 1) * defaultContinuePrice).ToString();
				contiueCountdown.CountDownFinishedDelegate = ContinueCountdownFinished;
				contiueCountdown.StartCountDown();
				// A single space marks the paid screen, and SkipClicked compares against it to end
				// the game instead of reviving.
				skipLable.text = " ";

			   contiueCountdown.LableRef.gameObject.transform.localScale = new Vector3(128,128,128);
			       skipBtn.gameObject.transform.localPosition = new Vector3(0,-99,-1);
				                          }
		}
	}

	public void ContinueCountdownFinished(){
		if(!MenuManager.Instance.popupRef.isPopupShowing) {
			GameManager.Instance.EndGame();
	    }
		
	}

	public override void HideMenu ()
	{
		gameObject.SetActiveRecursively(false);
	}

	void ContinueClicked(){

		// Incremented before the check so the charge matches the price ShowMenu displayed, and
		// undone below if the coins fall short.
		continueCounter++;
		if (StatsManager.Instance.TotalGoldCoins >= continueCounter * defaultContinuePrice) {

			DataManager.Instance.DecreaseCoins (continueCounter * defaultContinuePrice);
  	    
				MenuManager.Instance.ShowPreviousMenu();
				GameManager.Instance.PlayerController.RessurectAfterDeath();
			GameManager.Instance.DataForAchievementsProgress.NumberOfTripStartDistance = GameManager.Instance.Player.distanceTravelled;
				AchievementManager.Instance.UpdateAchievements ();
				




		} else {
			continueCounter--;
			ShowOutOfMoneyPopup();
		}
	}

	void SkipClicked(){
		if(skipLable.text == " ") {
			ContinueCountdownFinished();                     
		}
		else{	
			MenuManager.Instance.ShowPreviousMenu();
			GameManager.Instance.PlayerController.RessurectAfterDeath();
			DataManager.Instance.DeathCounter ++;
		}
	}
	#region OutOfMoney
	void ShowOutOfMoneyPopup(){
		MenuManager.Instance.popupRef.ShowPopup(
			string.Empty,"You don't have enough coins, get more?",
			PopupYesClicked,PopupNoClicked,
			PopUpType.YesNo, PopUpSize.Shrink,
			" "," "," ");                                                      
	}
	
	void PopupYesClicked(){

		MenuManager.Instance.currentMenuState = MenuStates.MoreCoins;
	}
	
	void PopupNoClicked(){
		MenuManager.Instance.popupRef.isPopupShowing = false;
		ContinueCountdownFinished();
	}
	#endregion
}
