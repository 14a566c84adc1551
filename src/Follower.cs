using UnityEngine;

public class Follower : MonoBehaviour {
	
	public float desiredDistance;
	public GameObject target;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// project the direction vector onto the plane this thing is standing on.
		Vector3 dirToTarget = target.transform.position - transform.position;
		
		// Keeps the full distance but takes the direction along the ground plane.
		dirToTarget = Util.ProjectOntoPlane(dirToTarget, transform.up).normalized * dirToTarget.magnitude;
		
		// how long do we need to go (positive/negative
		float moveLength = (dirToTarget.magnitude - desiredDistance)*2;
		
		// move in the direction of the target, for however long it takes to get there.
		Vector3 movement = dirToTarget.normalized * moveLength;
		
		CharacterMotor motor = GetComponent(typeof(CharacterMotor)) as CharacterMotor;
		
		motor.desiredMovementDirection = movement;
		motor.desiredFacingDirection = dirToTarget;
		
	}
}
