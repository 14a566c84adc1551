using UnityEngine;

public class AimLookCharacterController : MonoBehaviour {
	
	CharacterMotor motor ;
	
	// Use this for initialization
	void Start () {
		motor = GetComponent(typeof(CharacterMotor)) as CharacterMotor;
		if (motor == null) Debug.Log("Motor is null!!");
	
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector3 moveDirection = new Vector3(Input.GetAxis("Horizontal2"), Input.GetAxis("Vertical2"), 0);
		// Clamping only above length 1 keeps diagonals from moving faster than straight input
		// while keeping partial stick input.
		if(moveDirection.magnitude > 1)
			moveDirection = moveDirection.normalized;
		
		// map to the cameras orientation.
		moveDirection = (Camera.main.transform.rotation * moveDirection);

		// Turns the camera's backward axis onto the character's up, so input on the screen plane
		// lies on the ground the character stands on.
		Quaternion faceBelow = Quaternion.FromToRotation(Camera.main.transform.forward*-1, transform.up);
		moveDirection = faceBelow * moveDirection;
		
		motor.desiredFacingDirection = moveDirection;
	}
}
