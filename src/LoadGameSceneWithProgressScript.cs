/*
 * Waits loadingTime seconds after Start, then sets isGameSceneLoaded and closes the
 * SimpleLoadingScreen. Other code can read the flag through an instance found by name.
 */
using UnityEngine;

/// <summary>
/// Loads the game scene at start, then closes the loading screen.
/// </summary>
public class LoadGameSceneWithProgressScript : MonoBehaviour
{
    static LoadGameSceneWithProgressScript instance;

    public static LoadGameSceneWithProgressScript Instance
    {
        get
        {
            if (instance == null && GameObject.Find("LoadGameSceneWithProgressScript") != null)
            {
                instance = GameObject.Find("LoadGameSceneWithProgressScript").GetComponent<LoadGameSceneWithProgressScript>();
            }
            return instance;
        }
    }

    public bool isGameSceneLoaded;
    public float loadingTime = 1f;

    void Start()
    {
        // Invoke schedules by method name, so renaming GameSceneLoaded would stop the loading
        // screen from closing, with no compile error.
        Invoke("GameSceneLoaded", loadingTime);
    }

    void GameSceneLoaded()
    {
        isGameSceneLoaded = true;
        SimpleLoadingScreen.Instance.Close();
    }
}
