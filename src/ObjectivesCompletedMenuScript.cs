/*
 * Shows the objectives list at the end of a run together with the current multiplier. At
 * initialization it registers under its ID, creates one entry per DataManager objective in the
 * grid with an index and a link to the scroll panel, then deactivates itself. ShowMenu plays the
 * panel tween, hides the buttons, fills the multiplier and schedules a scroll reset; TweenFinished
 * then reveals and animates the buttons.
 */
using UnityEngine;
using System;

/// <summary>
/// Objective Complete menu script.
/// </summary>
public class ObjectivesCompletedMenuScript : Menu
{
    UITweener ObjectivesCompletedMenuTweener;
    bool isOpen = false;

    public UITweener[] AllMenuButtons;

    Vector3 defaultPosition;
    #region Objective ScrollBar Reference

    public UIDraggablePanel scrollMenu;
    public UIGrid objScrollGrid;
    public Vector3 scrollDefaultPos;
    public ValueEditScript multipler;
    #endregion

    #region Dynamic Objective Creation Variables

        public GameObject objectivePrefab;
        public UIGrid objectiveParent;

        /// <summary>
        /// Scratch references reused inside the creation loop; after it ends they hold only the
        /// last created entry.
        /// </summary>
        ConditionBasedObjectEnablerScript tempObjective;
        GameObject tempGameObject;
        UIDragPanelContents tempPanel;
        static int indexCounter = 0;

    #endregion

    /// <summary>
    /// Show Debug Informations.
    /// </summary>
    private string DebugInfo = " ";
    
    protected override void InitializeMenu()
    {
        ID = "ObjectivesCompletedMenu";
        //Add Menu to Menus Array...
        if (MenuManager.Instance != null)
        {
            MenuManager.Instance.AddMenu(ID, this);
        }

        AchievementMgr[] objectives;

        objectives = DataManager.Instance.GetObjectivesArray();

        for (int i = 0; i < objectives.Length; i++)
        {
            // Each clone is named with a zero-padded index below 10: i = 3 gives Objective03 and i
            // = 12 gives Objective12, so indexes up to 99 all have two digits.
            tempGameObject = Instantiate(objectivePrefab, Vector3.zero, Quaternion.identity) as GameObject;
            tempObjective = tempGameObject.GetComponent<ConditionBasedObjectEnablerScript>();
            tempPanel = tempGameObject.GetComponent<UIDragPanelContents>();

            if (i < 10)
            {
                tempObjective.gameObject.name = "Objective0" + i;
            }
            else
                tempObjective.gameObject.name = "Objective" + i;
            // The entry is parented under the grid, its scale is forced to one and z is set to -1,
            // so it uses the grid's local space rather than the values it was instantiated with.
            tempObjective.transform.parent = objectiveParent.gameObject.transform;

            // Linking each entry to scrollMenu lets a drag that starts on the entry scroll the
            // panel.
            tempPanel.draggablePanel = scrollMenu;

            tempObjective.transform.localScale = Vector3.one;

            tempObjective.transform.localPosition = new Vector3(tempObjective.transform.localPosition.x, tempObjective.transform.localPosition.y, -1);

            tempObjective.index = i;
        }

        objectiveParent.repositionNow = true;
        // The panel is placed at local (0, 125, 0) before clipping is recalculated; SetAllValues
        // uses the same position on every show.
        scrollMenu.transform.localPosition = new Vector3(0, 125, 0);
        scrollMenu.repositionClipping = true;
        scrollMenu.SetValue(1.0f);
        
        NGUITools.SetActive(this.gameObject, false);
        ObjectivesCompletedMenuTweener = this.gameObject.GetComponent<UITweener>();

        defaultPosition = this.gameObject.transform.position;
    }
	
	public override void ShowMenu()
	{
        // isActive is set here and cleared in HideMenu.
        isActive = true;
        ObjectivesCompletedMenuTweener.Toggle();
		
		isOpen = true;
        ObjectivesCompletedMenuTweener.Play(isOpen);
		
        NGUITools.SetActive(this.gameObject, true);

		// Buttons stay hidden while the panel tweens in; TweenFinished brings them back.
		foreach ( UITweener button in AllMenuButtons)
		{
			button.gameObject.SetActiveRecursively(false);
		}

        SetAllValues();

        DataManager.Instance.Play_MenuOpenSound();
	}

    public override void HideMenu()
    {
        isActive = false;
        ObjectivesCompletedMenuTweener.Reset();

        foreach (UITweener button in AllMenuButtons)
        {
            button.Reset();
        }

        NGUITools.SetActive(this.gameObject, false);
    }

    void SetAllValues()
    {
        multipler.SetValue(DataManager.Instance.GetMultiplier().ToString());
        
        scrollMenu.transform.localPosition = new Vector3(0, 125, 0);
        // SetScrollerPosition runs 0.1 seconds later through Invoke rather than at once, after
        // ShowMenu has activated the menu object.
        Invoke("SetScrollerPosition", 0.1f);
    }

    void SetScrollerPosition()
    {
        objectiveParent.repositionNow = true;
        scrollMenu.repositionClipping = true;
        scrollMenu.SetValue(1.0f);
    }

    void TweenFinished()
    {
        // Buttons are revealed only when isOpen is true.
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
}
