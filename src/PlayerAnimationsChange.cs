using UnityEngine;

/// <summary>
/// Sets a random jump animation and the obstacle's position on a player entering this trigger, and
/// resets the jump animation on exit.
/// </summary>
public class PlayerAnimationsChange : MonoBehaviour {
	
	public AnimationClip[] playerJumpAnimation;
	
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" && playerJumpAnimation.Length > 0) 
		{
			// The integer Random.Range excludes its upper bound, so three clips give an index from
			// 0 to 2.
			int randomIndex = Random.Range(0, playerJumpAnimation.Length);
			other.SendMessage("SetJumpAnimation", playerJumpAnimation[randomIndex], SendMessageOptions.DontRequireReceiver);
			// Unlike the other two messages, this one is sent without DontRequireReceiver.
			other.SendMessage("SetObstacleWorldPos", transform.position);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player") 
		{
			other.SendMessage("ResetJumpAnimToDefault", SendMessageOptions.DontRequireReceiver);
		}
	}
}
