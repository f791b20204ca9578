/*
 * Tracks timed power-ups as an expiry time per PowerUpTypes value, in Time.time seconds. A
 * power-up is active while the current time is before its stored expiry; a type never picked is
 * inactive.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerUpsManager : MonoBehaviour
{
    static PowerUpsManager instance;

    public static PowerUpsManager Instance
    {
        get
        {
            if (instance == null && GameObject.Find("PowerUpsManager") != null)
            {
                instance = GameObject.Find("PowerUpsManager").GetComponent<PowerUpsManager>();
            }
            return instance;
        }
    }

    Dictionary<PowerUpTypes, float> activeUntil = new Dictionary<PowerUpTypes, float>();

    // Turns the power-up on for that many seconds.
    public void PickedPowerUp(PowerUpTypes type, float seconds)
    {
        // Overwrites any earlier expiry instead of extending it: picking 5 s at time 10, then 3 s
        // at time 11, ends at 14.
        activeUntil[type] = Time.time + seconds;
    }

    bool IsActivated(PowerUpTypes type)
    {
        float until;
        return activeUntil.TryGetValue(type, out until) && Time.time < until;
    }

    public bool IsBoostActivated
    {
        get { return IsActivated(PowerUpTypes.TurboRun); }
    }

    public bool IsInvisibilityActivated
    {
        get { return IsActivated(PowerUpTypes.Invisibility); }
    }

    public bool IsRessurectionActivated
    {
        get { return IsActivated(PowerUpTypes.Ressurection); }
    }
}
