/*
 * Blocks tripping input while the player is inside this trigger and restores it on exit.
 */
using UnityEngine;

public class DisableTrippingTrigger : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			GameManager.Instance.PlayerController.DisableTrippingInput();
		}
		
	}
	
	void OnTriggerStay(Collider other)
	{
		// Stay disables tripping again only if something re-enabled it while the player is still
		// inside.
		if (other.gameObject.tag == "Player" && GameManager.Instance.PlayerController.IsTrippingEnable)
		{
			GameManager.Instance.PlayerController.DisableTrippingInput();
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			GameManager.Instance.PlayerController.EnableTrippingInput();
		}
	}
}
