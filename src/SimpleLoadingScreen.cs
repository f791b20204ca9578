/*
 * Shows a loading overlay that survives scene loads, animates a "Loading" label with growing dots
 * and shows the app version. Other code reaches it through Instance, calls Show to turn it on and
 * Close to fire LoadingCompleted and hide it.
 */
using UnityEngine;

public class SimpleLoadingScreen : MonoBehaviour
{

    public Camera MainCamera;
    public UILabel loadingProgressText;
    public UILabel versionText;
    public UISlider progressBar;
    string _versionNumber;
    public LoadingDelegate LoadingCompleted;

    private SimpleLoadingScreen()
    {
    }

    public string versionNumber
    {
        get
        {
            // Asks the plugin for the version on first read and keeps the result for later reads.
            if (_versionNumber == null)
            {
                _versionNumber = PluginsManager.AppVersion();
            }

            return _versionNumber;
        }
    }

    static SimpleLoadingScreen instance;

    public static SimpleLoadingScreen Instance
    {
        get
        {

            // Returns null while no object named AdditiveLoadingObject exists; the lookup repeats
            // on each read until one is found.
            if (instance == null && GameObject.Find("AdditiveLoadingObject") != null)
            {
                instance = GameObject.Find("AdditiveLoadingObject").GetComponent<SimpleLoadingScreen>();
            }

            return instance;
        }
    }
    float updateLoadingTextTime;
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        loadingProgressText.text = "Loading";
        versionText.text = versionNumber;
        updateLoadingTextTime = 0;
    }

    private string loadingText = "Loading";
    int go;
    void Update()
    {

		// Steps every half second: "Loading" gains " ." up to four dots, then the next step resets
		// it, so "Loading . . . ." becomes "Loading .".
		if (Time.time > updateLoadingTextTime)
        {
            updateLoadingTextTime += 0.5f;
            if (loadingProgressText.text == "Loading . . . .")
            {
                loadingProgressText. text = "Loading";
            }
            loadingProgressText.text += " .";
        }
    }
    public void Show()
    {
        gameObject.SetActiveRecursively(true);
        loadingProgressText.gameObject.SetActiveRecursively(false);
        progressBar.gameObject.SetActiveRecursively(false);

    }

    public void Close()
    {
        // Only an active screen fires LoadingCompleted, so a second Close in a row does nothing.
        if (gameObject.active)
        {
            if (LoadingCompleted != null)
            {
                LoadingCompleted();
            }

            progressBar.sliderValue = 1;
            gameObject.SetActiveRecursively(false);
        }
    }
    public delegate void LoadingDelegate();
}
