using UnityEngine;

public class Segment : MonoBehaviour
{
    public enum TurnDirections
    {
        None,
        Left,
        Right
    }

    public Transform Pivot;
    public bool isInPivotTrigger;
    // 0: left turn trigger, 1: right turn trigger
    public GameObject[] turnTriggers;
    public TurnDirections turnDirection;

    // Switches on the turn trigger of the direction the player turns to.
    public void ActiveTurnTrigger()
    {
        TurnDirections direction = GameManager.Instance.PlayerController.TurningDirection;
        turnTriggers[direction == TurnDirections.Left ? 0 : 1].SetActive(true);
    }

    void InPivotTrigger()
    {
        isInPivotTrigger = true;
    }

    void AutoTurn()
    {
        GameManager.Instance.SendMessageToPlayer("AutoTurn", turnDirection);
    }
}
