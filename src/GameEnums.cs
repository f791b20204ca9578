using UnityEngine;

public enum DustCategories
{
    OnSlide,
    OnJump,
    OnTrip,
    OnDeath
}

// One per tutorial arrow, in the order of HUDMenuScript.tutorialArrowsTweener.
public enum TutorialArrowsOptions
{
    Left,
    Right,
    Up,
    Down
}

public class CoinSpawner : MonoBehaviour
{
    public enum CoinSpawnerLevels
    {
        Level1,
        Level2,
        Level3
    }
}
