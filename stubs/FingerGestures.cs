// Stand-in for FingerGestures, the touch-gesture plug-in: the host raises its tap event.
using UnityEngine;

public static class FingerGestures
{
    public delegate void TapEventHandler(Vector2 fingerPos, int tapCount);

    public static TapEventHandler OnTap;

    public static void Tap(Vector2 fingerPos, int tapCount)
    {
        if (OnTap != null) OnTap(fingerPos, tapCount);
    }
}
