using UnityEngine;

public class CutSceneCameraScript : MonoBehaviour
{
    public static CutSceneCameraScript instance;

    void Awake()
    {
        instance = this;
    }

    // The cut-scene camera steps aside and the view goes back to the camera following the player.
    public void PagodaSegmentExit(string playerTag)
    {
        GetComponent<Camera>().enabled = false;
        Debug.Log("Cut scene over, view back on " + playerTag);
    }
}
