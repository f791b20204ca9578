using System.Collections.Generic;
using UnityEngine;

public enum MenuStates
{
    MainMenu,
    HUD,
    PauseMenu,
    ContinueMenu,
    StoreMenu,
    MoreCoins,
    StatsMenu,
    OptionsMenu,
    ObjectivesMenu,
    ObjectivesCompletedMenu,
    PreGameBoostMenu
}

/// <summary>
/// Shows one menu at a time. Each menu registers itself in InitializeMenu under its ID; a state
/// shows the menu registered under its name, or its name plus "Menu".
/// </summary>
public class MenuManager : MonoBehaviour
{
    static MenuManager instance;

    public static MenuManager Instance
    {
        get
        {
            if (instance == null && GameObject.Find("MenuManager") != null)
            {
                instance = GameObject.Find("MenuManager").GetComponent<MenuManager>();
            }
            return instance;
        }
    }

    // Every menu of the scene, the popup included.
    public Menu[] allMenus;
    public PopUpMenuScript popupRef;
    public HUDMenuScript hudRef;
    public bool ShowDebugGUI;
    public bool TutorialReactivated;
    public Stack<MenuStates> menuStack = new Stack<MenuStates>();
    public MenuStates previousMenuState;

    Dictionary<string, Menu> menus = new Dictionary<string, Menu>();
    MenuStates _currentMenuState;

    public void AddMenu(string id, Menu menu)
    {
        menus[id] = menu;
    }

    /// <summary>
    /// Hides the old state's menu and shows the new one's. Nothing runs after ShowMenu, so a
    /// ShowMenu that sets the state again has the last word.
    /// </summary>
    public MenuStates currentMenuState
    {
        get
        {
            return _currentMenuState;
        }
        set
        {
            previousMenuState = _currentMenuState;
            _currentMenuState = value;

            Menu oldMenu = GetMenu(previousMenuState);
            if (oldMenu != null)
                oldMenu.hidden = true;

            // The boost menu has no screen: entering it starts a new run.
            if (value == MenuStates.PreGameBoostMenu)
            {
                PlayButtonClicked();
                return;
            }

            Menu newMenu = GetMenu(value);
            if (newMenu != null)
                newMenu.hidden = false;
        }
    }

    Menu GetMenu(MenuStates state)
    {
        Menu menu;
        if (menus.TryGetValue(state.ToString(), out menu) || menus.TryGetValue(state + "Menu", out menu))
            return menu;
        return null;
    }

    void Start()
    {
        foreach (Menu menu in allMenus)
        {
            menu.SendMessage("InitializeMenu");
        }
        currentMenuState = MenuStates.MainMenu;
    }

    // Back: a screen that the main menu opened (on top of menuStack) returns to the main menu.
    public void ShowPreviousMenu()
    {
        if (menuStack.Count > 0 && menuStack.Peek() == currentMenuState)
        {
            menuStack.Pop();
            currentMenuState = MenuStates.MainMenu;
            return;
        }
        currentMenuState = previousMenuState;
    }

    public void PlayButtonClicked()
    {
        GameManager.Instance.StartRun();
        currentMenuState = MenuStates.HUD;
        hudRef.SetUtilities();
    }

    void OnGUI()
    {
        Menu menu = GetMenu(currentMenuState);
        if (ShowDebugGUI && menu != null)
            menu.DrawDebugGUI();
    }
}
