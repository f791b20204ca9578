/*
 * Base class for menus. Setting hidden stores the flag and calls HideMenu or ShowMenu, so
 * subclasses override those two methods and InitializeMenu, which are all empty here.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

    protected string ID;
    protected bool isActive;

    // this method draws the debug GUI
    public virtual void DrawDebugGUI()
    {
    
    }

    private bool _hidden;
    private Vector2 _menuPosition;
   
    public bool hidden
    {
        set
        {
            // The flag is stored before the call, so HideMenu or ShowMenu already sees the new
            // value. Setting the same value again repeats the call.
            _hidden = value;

            if (value)
                HideMenu();
            else
                ShowMenu();
        }
        get
        {
            return _hidden;
        }
    }


    public Vector2 MenuPosition
    {
        get
        {
            return _menuPosition;
        }

        set
        {
            _menuPosition = value;
        }
    }

    protected string PressedExtention = "Pressed.png";
    protected string UnpressedExtention = "Unpressed.png";

   
    protected virtual void InitializeMenu()
    {

    }

    public virtual void HideMenu()
    {            

    }

    public virtual void ShowMenu()
    {
    }
}
