/*
 * Makes a player who is doing a trick jump jump again on entering this trigger.
 */
using UnityEngine;

public class PlayerActivateJump : MonoBehaviour {
	
	bool jumpTriggered = false;
	bool jumpActivated = false;
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player") 
		{
			// The entering Player object must carry a Playr component.
			Playr player = other.GetComponent<Playr>();
			
			if (player.IsDoingTrickJump())
			{
				other.SendMessage("Jump");
				Debug.Log("=======>>>>>>>>>>>Jumping again!");
			}
		}
	}
	
	void Jump()
	{
		jumpTriggered = true;
	}
	
}
