/*
 * Moves this object with a target while keeping the offset it had at Start, per chosen axis, and
 * can copy the target's facing.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour {
	
	public Transform targetTransform;
	
	public bool FollowX = true;
	public bool FollowY = true;
	public bool FollowZ = true;
	
	public bool faceForward = false;
	
	Vector3 InitialDisplacement;
	
	Transform thisTransform;
	Vector3 position;
	// Use this for initialization
	void Start ()
	{
		thisTransform = this.transform;
		// targetTransform must be assigned before Start runs. Example: target (0,0,0), this
		// (0,2,-5) gives offset (0,2,-5); target moving to (3,0,10) places this at (3,2,5).
		InitialDisplacement = thisTransform.position - targetTransform.position;
		position = thisTransform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		position = targetTransform.position + InitialDisplacement;
		
		// An axis that is not followed keeps this object's current value, so it stays wherever it
		// was.
		if (!FollowX)
		{
			position.x = thisTransform.position.x;
		}
		
		if (!FollowY)
		{
			position.y = thisTransform.position.y;
		}
		
		if (!FollowZ)
		{
			position.z = thisTransform.position.z;
		}
		
		thisTransform.position = position;
		
		if (faceForward)
		{
			thisTransform.forward = targetTransform.forward;
		}
	}
}
