/*
 * Holds the runner's state for a run and reacts to messages from segments and obstacles. Segment
 * sends AutoTurn through GameManager.SendMessageToPlayer; the private handlers that have no caller
 * here are reachable by name through Unity messaging. Jump and shuriken cooldowns end through
 * Invoke timers, which are cancelled before being scheduled again. Die guards against a double
 * death and defers to the resurrection power-up while it is active.
 */
using UnityEngine;

/// <summary>
/// The runner: input switches, turning, jumping, death and revival.
/// </summary>
public class Playr : MonoBehaviour
{
    public enum DeathType
    {
        FallDeath,
        HitDeath,
        TripDeath
    }

    public GameState currentState = new GameState("Idle");
    public float distanceTravelled;
    public bool enablePlayerInput;
    public bool allowTurnInput;
    public Segment.TurnDirections TurningDirection;
    public float jumpTime = 0.8f;

    bool trippingEnabled = true;
    bool isDead;
    bool isJumping;
    bool canThrowShuriken = true;
    AnimationClip jumpAnimation;
    Vector3 obstacleWorldPos;

    public float DistanceTravelled
    {
        get { return distanceTravelled; }
        set { distanceTravelled = value; }
    }

    public bool IsTrippingEnable
    {
        get { return trippingEnabled; }
    }

    internal void StartRunning()
    {
        isDead = false;
        distanceTravelled = 0;
        enablePlayerInput = true;
        TurningDirection = Segment.TurnDirections.None;
        currentState = new GameState("Running");
    }

    public void DisableTrippingInput()
    {
        trippingEnabled = false;
    }

    public void EnableTrippingInput()
    {
        trippingEnabled = true;
    }

    void AllowTurnInput(bool allow)
    {
        allowTurnInput = allow;
    }

    void AutoTurn(Segment.TurnDirections direction)
    {
        TurningDirection = direction;
    }

    void Jump()
    {
        isJumping = true;
        CancelInvoke("Land");
        // A second Jump 0.5 s into a 0.8 s jump cancels the pending Land, so landing comes 0.8 s
        // after the second jump.
        Invoke("Land", jumpTime);
    }

    void Land()
    {
        isJumping = false;
    }

    // A trick jump is a jump with an animation that an obstacle set.
    public bool IsDoingTrickJump()
    {
        return isJumping && jumpAnimation != null;
    }

    void SetJumpAnimation(AnimationClip clip)
    {
        jumpAnimation = clip;
    }

    void ResetJumpAnimToDefault()
    {
        jumpAnimation = null;
    }

    void SetObstacleWorldPos(Vector3 position)
    {
        obstacleWorldPos = position;
    }

    public void DisableShurikanThrowForSometime()
    {
        canThrowShuriken = false;
        CancelInvoke("EnableShurikanThrow");
        Invoke("EnableShurikanThrow", 0.5f);
    }

    void EnableShurikanThrow()
    {
        canThrowShuriken = true;
    }

    /// <summary>
    /// Dies once: input off, the death counted and the continue menu shown. While resurrection is
    /// active the runner is revived instead.
    /// </summary>
    public void Die(GameObject killer, bool showDeath)
    {
        // Once dead, further hits do nothing until StartRunning or RessurectAfterDeath clears the
        // flag.
        if (isDead)
            return;

        if (PowerUpsManager.Instance.IsRessurectionActivated)
        {
            // While resurrection is active the death is absorbed: nothing is counted and no menu
            // opens.
            RessurectAfterDeath();
            return;
        }

        isDead = true;
        enablePlayerInput = false;
        currentState = new GameState("Dead");
        // Goes through the DeathCounter property, which saves to PlayerPrefs at once.
        DataManager.Instance.DeathCounter++;
        MenuManager.Instance.currentMenuState = MenuStates.ContinueMenu;
    }

    public void RessurectAfterDeath()
    {
        isDead = false;
        enablePlayerInput = true;
        currentState = new GameState("Running");
        GameManager.Instance.enableDeathTrigger = false;
        DataManager.Instance.ResumeGame();
    }
}
