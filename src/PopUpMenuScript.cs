/*
 * Shows a message popup in one of three sizes, with either an OK button or Yes and No buttons, and
 * runs the caller's delegate for the answer chosen. ShowPopup stores the delegates, sets the
 * texts, shows only the panel for the chosen size and plays the tween; the dimming sprite stays
 * hidden until TweenFinished. Each button plays the click sound and hides the popup; OK runs no
 * delegate.
 */
using UnityEngine;

/// <summary>
/// PopUp Menu Script.
/// </summary>
public class PopUpMenuScript : Menu
{
    #region Delegates
    public delegate void PopupDelegate();

    public PopupDelegate YesBtnDelegate;
    public PopupDelegate NoBtnDelegate;
    #endregion

    UITweener _popupTweener;

    /// <summary>
    /// Looked up on first use, because InitializeMenu does not fetch it.
    /// </summary>
    public UITweener popupTweener
    {
        get
        {
            if (_popupTweener == null)
            {
                _popupTweener = this.gameObject.GetComponent<UITweener>();
            }
            return _popupTweener;
        }
    }

    public Vector2 DefaultPosition;

    
    /// <summary>
    /// True from ShowPopup until HideMenu.
    /// </summary>
    public bool isPopupShowing;
    
    /// <summary>  
    /// PopUp Game Objects
    /// 0: SmallPopUp
    /// 1: mediumPopUp
    /// 2: largePopUp
    /// </summary>
    public GameObject[] PopupsParents;
    public GameObject[] yesBtn;
    public GameObject[] noBtn;
    public GameObject[] okBtn;

    public UILabel[] yesBtnLable;
    public UILabel[] noBtnLable;
    public UILabel[] okBtnLable;

    public UILabel popupTitle;
    public UILabel[] popupMsg;

    public UISprite lightsOffSprite;
    

    protected override void InitializeMenu()
    {
		NGUITools.SetActive(this.gameObject, false);
        // Sets the dimming sprite's scale to 1536 by 2048.
        lightsOffSprite.gameObject.transform.localScale = new Vector3(1536f, 2048f, 1f);
    }

    //No Handler..
    void NoBtnClicked()
    {
        DataManager.Instance.Play_ButtonClickSound();
        if (NoBtnDelegate != null)
        {
            // The delegate runs before HideMenu; with no delegate the popup simply closes.
            NoBtnDelegate();
        }
        HideMenu();
    }

    //Yes Handler..
    void YesBtnClicked()
    {
        DataManager.Instance.Play_ButtonClickSound();
        if (YesBtnDelegate != null)
        {
            YesBtnDelegate();
        }
        HideMenu();
    }
	
	void OkBtnClicked()
	{
		DataManager.Instance.Play_ButtonClickSound();
		HideMenu();
	}

    public override void HideMenu()
    {
        isPopupShowing = false;
        NGUITools.SetActive(this.gameObject, false);
    }
    
    /// <summary>
    /// size are as thus
    /// 0: SmallPopUp
    /// 1: mediumPopUp
    /// 2: largePopUp
    /// </summary>
    public void ShowPopup(string TitleToShow, string MsgTextToShow, PopupDelegate YesDelegate, PopupDelegate NoDelegate, PopUpType type, PopUpSize popupSize = PopUpSize.Normal, string yesBtnText = " ", string noBtntext = " ", string okBtntext = " ")
	{
        isPopupShowing = true;
        // Moves the popup to DefaultPosition on x and y and keeps its current z.
        this.gameObject.transform.position = new Vector3(DefaultPosition.x, DefaultPosition.y, this.gameObject.transform.position.z);
        YesBtnDelegate = YesDelegate;
        NoBtnDelegate = NoDelegate;
        popupTitle.text = TitleToShow;
        // The popupSize value, cast to int, indexes every per-size array, so each array needs an
        // entry for every size value. The title label is shared by all sizes.
        popupMsg[(int)popupSize].text = MsgTextToShow;
        popupTweener.Reset();
        popupTweener.Toggle();
        popupTweener.Play(true);
        NGUITools.SetActive(this.gameObject, true);

        for (int i = 0; i < PopupsParents.Length; i++)
        {
            PopupsParents[i].SetActiveRecursively(false);
        }

        // All size panels are turned off first, so only the chosen one remains visible.
        PopupsParents[(int)popupSize].SetActiveRecursively(true);
        lightsOffSprite.gameObject.SetActiveRecursively(false);

        // An OK popup hides Yes and No; any other type hides OK.
        if (type == PopUpType.Ok)
        {
            NGUITools.SetActive(yesBtn[(int)popupSize].gameObject, false);
            NGUITools.SetActive(noBtn[(int)popupSize].gameObject, false);
        }
        else
        {
            NGUITools.SetActive(okBtn[(int)popupSize].gameObject, false);
        }

        // When button texts are not passed in, each defaults to a single space.
        yesBtnLable[(int)popupSize].text = yesBtnText;
        noBtnLable[(int)popupSize].text = noBtntext;
        okBtnLable[(int)popupSize].text = okBtntext;        
	}

    void TweenFinished()
    {
        // The dimming sprite appears only after the open tween finishes.
        lightsOffSprite.gameObject.SetActiveRecursively(true);
    }
}
