/*
 * Displays every objective from DataManager, with its earned state and description, in a draggable
 * grid. InitializeMenu registers the menu, builds one entry per objective, keeps the entries in
 * AllObjectives by index and sets the scroll start position before deactivating the object.
 * Showing the menu hides the buttons until TweenFinished animates them in. While the menu is
 * active, DrawDebugGUI offers buttons that mark objectives earned or unearned in order, tracked by
 * the static indexCounter.
 */
using UnityEngine;
using System;

/// <summary>
/// Objectives menu script.
/// </summary>
public class ObjectivesMenuScript : Menu
{
    UITweener ObjectivesMenuTweener;
    bool isOpen = false;

    public UITweener[] AllMenuButtons;

    Vector3 defaultPosition;

    /// <summary>
    /// Holds the entries in the same order as the objectives array; its length bounds the debug
    /// counter.
    /// </summary>
    ConditionBasedObjectEnablerScript[] AllObjectives;


    #region Objective ScrollBar Reference

    public UIDraggablePanel scrollMenu;
    public Vector3 scrollDefaultPos;

    #endregion

	#region Dynamic Objective Creation Variables

        public GameObject objectivePrefab;
        public UIGrid objectiveParent;

        ConditionBasedObjectEnablerScript tempObjective;
        GameObject tempGameObject;
        UIDragPanelContents tempPanel;
        /// <summary>
        /// Static, so one debug position is shared by every instance and kept between openings. It
        /// holds the index of the next objective the debug buttons will complete.
        /// </summary>
        static int indexCounter = 0;

    #endregion

    /// <summary>
    /// Show Debug Informations.
    /// </summary>
    private string DebugInfo = " ";
    
    protected override void InitializeMenu()
    {
        ID = "ObjectivesMenu";
        //Add Menu to Menus Array...
        if (MenuManager.Instance != null)
        {
            MenuManager.Instance.AddMenu(ID, this);
        }

        // The tweener and default position are read before the entries are built and before the
        // object is deactivated.
        ObjectivesMenuTweener = this.gameObject.GetComponent<UITweener>();

        defaultPosition = this.gameObject.transform.position;

		AchievementMgr[] objectives;
        
        objectives = DataManager.Instance.GetObjectivesArray();

        AllObjectives = new ConditionBasedObjectEnablerScript[objectives.Length];

        for (int i = 0; i < objectives.Length; i++)
        {
            tempGameObject = Instantiate(objectivePrefab, Vector3.zero, Quaternion.identity) as GameObject;
            tempObjective = tempGameObject.GetComponent<ConditionBasedObjectEnablerScript>();
            tempPanel = tempGameObject.GetComponent<UIDragPanelContents>();

            if (i < 10)
            {
                // i = 3 gives Objective03 and i = 12 gives Objective12.
                tempObjective.gameObject.name = "Objective0" + i;
            }
            else
                tempObjective.gameObject.name = "Objective" + i;
            // Each entry gets the objective's earned flag and description, with an empty string as
            // the middle argument.
            tempObjective.SetValue(objectives[i].Earned, string.Empty, objectives[i].Description);
            tempObjective.transform.parent = objectiveParent.gameObject.transform;

            tempPanel.draggablePanel = scrollMenu;

            tempObjective.transform.localScale = Vector3.one;

            tempObjective.transform.localPosition = new Vector3(tempObjective.transform.localPosition.x, tempObjective.transform.localPosition.y, -1);

            tempObjective.index = i;

            AllObjectives[i] = tempObjective;

        }

        // The list starts at local y 280 before clipping and the scroll value are recalculated.
        scrollMenu.transform.localPosition = new Vector3(0, 280f, 0);

        objectiveParent.repositionNow = true;
        scrollMenu.repositionClipping = true;
        scrollMenu.SetValue(1.0f);

        NGUITools.SetActive(this.gameObject, false);
    }
	
	public override void ShowMenu()
	{
        isActive = true;
        ObjectivesMenuTweener.Toggle();
		
		isOpen = true;
        ObjectivesMenuTweener.Play(isOpen);
		
        NGUITools.SetActive(this.gameObject, true);

		// Buttons are hidden until TweenFinished reactivates and plays them.
		foreach (UITweener button in AllMenuButtons)
		{
			button.gameObject.SetActiveRecursively(false);
		}

        DataManager.Instance.Play_MenuOpenSound();
	}

    void SetScrollerPosition()
    {
        objectiveParent.repositionNow = true;
        scrollMenu.repositionClipping = true;
        scrollMenu.SetValue(1.0f);
    }

    public override void HideMenu()
    {
        isActive = false;
        ObjectivesMenuTweener.Reset();

        foreach (UITweener button in AllMenuButtons)
        {
            button.Reset();
        }

        NGUITools.SetActive(this.gameObject, false);
    }

    void TweenFinished()
    {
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
        // Drawn only while the menu is showing, since isActive is set in ShowMenu and cleared in
        // HideMenu.
        if (isActive)
        {
            GUI.Label(new Rect(0, (Screen.height / 2) - 50, 110f, 50), "index Counter : " + indexCounter.ToString());
            if (GUI.Button(new Rect(0, (Screen.height / 2) - 25, 100f, 50), "Obj Complete"))
            {
                // Obj Complete marks the objective at indexCounter as earned, then advances. With
                // 5 objectives and a counter of 5, nothing is set, but the panel is still
                // refreshed.
                if (indexCounter < AllObjectives.Length && indexCounter >= 0)
                {
                    AchievementManager.Instance.SetAchievement(indexCounter, true);
                    indexCounter += 1;
                }
                scrollMenu.repositionClipping = true;
                scrollMenu.SetValue(1.0f);
            }
            if (GUI.Button(new Rect(Screen.width - 100, (Screen.height / 2) - 25, 100f, 50), "Obj Uncomplete"))
            {
                // Obj Uncomplete steps back first and then clears that objective: from 3 it
                // unearns index 2 and leaves the counter at 2. At 0 nothing changes.
                if (indexCounter <= AllObjectives.Length && indexCounter > 0)
                {
                    indexCounter -= 1;
                    AchievementManager.Instance.SetAchievement(indexCounter, false);
                }
                scrollMenu.repositionClipping = true;
                scrollMenu.SetValue(1.0f);
            }

            if (GUI.Button(new Rect(0, Screen.height * 0.75f - 25, 100f, 50), "ResetObjectives"))
            {
                // Every achievement goes back to unearned and the counter restarts at 0.
                AchievementManager.Instance.ResetAllAchievementsToUnEarned();
                indexCounter = 0;
                scrollMenu.repositionClipping = true;
                scrollMenu.SetValue(1.0f);
            }

            if (GUI.Button(new Rect(Screen.width-100, Screen.height * 0.75f - 25, 100f, 50), "SkipObjective"))
            {
                // Moves the counter forward without changing any objective, so the next Obj
                // Complete targets the following one.
                if (indexCounter < AllObjectives.Length && indexCounter >= 0)
                {
                    indexCounter += 1;
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Back Button Clicked.
    /// </summary>
    void BackBtnClicked()
    {
        // When there is no MenuManager instance nothing happens.
        if (MenuManager.Instance != null)
        {
            DebugInfo = "BackBtnClicked";
            MenuManager.Instance.ShowPreviousMenu();
			DataManager.Instance.Play_ButtonClickSound();
        }
    }
}
