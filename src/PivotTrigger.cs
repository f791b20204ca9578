/*
 * Opens the turn window for the player at a segment's pivot. On entry it allows turn input,
 * auto-turns in auto-run mode and tells the parent segment the player is in its pivot trigger.
 * While the player stays inside, it redoes those steps if they were missed and activates the
 * segment's turn triggers once. On exit it re-enables tripping input.
 */
using UnityEngine;

public class PivotTrigger : MonoBehaviour {
	
	bool inTrigger = false;
	public bool turnWithoutTripping = false;
	private Segment segment;
	private bool turnTriggersActivated = false;
	private bool turnAutoRunHasDone = false;
		
	/// <summary>
	/// Looks up the Segment on the parent once and caches it for later calls.
	/// </summary>
	public Segment ParentSegment
	{
		get {
			if (segment == null)
			{
				segment = transform.parent.gameObject.GetComponent<Segment>();
			}
			
			return segment;
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" && !inTrigger) 
		{
			inTrigger = true;
			other.SendMessage("AllowTurnInput", true);
			
			if (GameManager.Instance.RunInAutoMode)
			{
				this.transform.parent.SendMessage("AutoTurn");
				turnAutoRunHasDone = true;
			}
			
			this.transform.parent.SendMessage("InPivotTrigger");
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		if (other.tag == "Player") 
		{
			// Repeats the entry steps if entry was never handled, or if auto-run mode is on and no
			// auto turn has been done yet.
			if (!inTrigger || (!turnAutoRunHasDone && GameManager.Instance.RunInAutoMode))
			{
				inTrigger = true;
				other.SendMessage("AllowTurnInput", true);
			
				if (GameManager.Instance.RunInAutoMode)
				{
					GameManager.Instance.SendMessageToPlayer ("AutoTurn", ParentSegment.turnDirection);
					turnAutoRunHasDone = true;
				}
			
				this.transform.parent.SendMessage("InPivotTrigger");
			}
		}
		
		// This check runs for any staying collider, not only the player; it needs the segment
		// flagged in its pivot trigger, at least two turn triggers, and a chosen turning
		// direction, and it runs once.
		if (ParentSegment.isInPivotTrigger && !turnTriggersActivated && ParentSegment.turnTriggers != null && ParentSegment.turnTriggers.Length >= 2
			&& GameManager.Instance.PlayerController.TurningDirection != Segment.TurnDirections.None)
		{
			ParentSegment.ActiveTurnTrigger();
			turnTriggersActivated = true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
			GameManager.Instance.PlayerController.EnableTrippingInput();
		}
	}
	
	
	
}
