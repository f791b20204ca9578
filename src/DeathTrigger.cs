/*
 * Kills the player when it enters this trigger, unless one of several guards says otherwise. The
 * guards are auto-run mode, an active boost, the "Falling" state, a death already in progress, or,
 * for dead drops, invisibility. DisableTrigger and EnableTrigger switch the trigger off and on
 * through a local flag.
 */
using UnityEngine;

public class DeathTrigger : MonoBehaviour {
	bool isTriggered = false;
	
	public bool deadDrop = false;
	private bool disableTrigger = false;
	
	public Playr.DeathType deathType = Playr.DeathType.FallDeath;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider other)
	{
		// GameManager.enableDeathTrigger is set below before Die, so once one death trigger fires,
		// every other one ignores the player until something clears that flag.
		if (other.tag == "Player" && !disableTrigger && !GameManager.Instance.RunInAutoMode && !PowerUpsManager.Instance.IsBoostActivated 
			&& GameManager.Instance.Player.currentState != null && GameManager.Instance.Player.currentState.Name != "Falling" && !GameManager.Instance.enableDeathTrigger)
		{
			if(deadDrop && PowerUpsManager.Instance.IsInvisibilityActivated)
			{
				return;}
			
			// Requires this object to have a parent; if that parent's Segment has a pivot, its
			// pivot state and turn input are cleared so no turn starts during death.
			Segment seg = this.transform.parent.GetComponent<Segment>();
			if (seg != null && seg.Pivot != null)
			{
				seg.isInPivotTrigger = false;
				GameManager.Instance.PlayerController.allowTurnInput = false;
			}
			
			GameManager.Instance.enableDeathTrigger = true;
			GameManager.Instance.PlayerController.Die(this.gameObject, true);
			
		}
	}
	
	void DisableTrigger()
	{
		disableTrigger = true;
	}
	
	void EnableTrigger()
	{
		disableTrigger = false;
	}
}
