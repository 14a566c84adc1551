using UnityEngine;

[RequireComponent(typeof (CharacterController))]

public class NormalCharacterMotor : CharacterMotor {
	
	public float maxRotationSpeed = 270;
	
	bool firstframe = true;
	
	void UpdateFacingDirection ()
	{
		// this is effectively a slerp between the two directions
		float slerpFactor = desiredFacingDirection.magnitude;
		
		
		// Facing of length 1 uses desiredFacingDirection fully. Length 0 falls back to the
		// movement direction, rotated out of local space.
		Vector3 mixedVector = transform.rotation * (desiredMovementDirection * (1-slerpFactor)) + (desiredFacingDirection*slerpFactor) ;
		
		// project the facing vector onto the up vector.
		mixedVector = Util.ProjectOntoPlane(mixedVector, transform.up);
		
		// make our correction
		mixedVector = alignCorrection * mixedVector;
		
		// Near-zero vectors are skipped because they give no usable look direction.
		if(mixedVector.sqrMagnitude > 0.01f) {
			Vector3 newForward = Util.ConstantSlerp(transform.forward, mixedVector, maxRotationSpeed*Time.deltaTime);
			newForward = Util.ProjectOntoPlane(newForward, transform.up);
			Quaternion q = new Quaternion();
			q.SetLookRotation(newForward, transform.up);
			transform.rotation = q;
		}
	}
	
	void UpdateVelocity ()
	{
		CharacterController controller = GetComponent(typeof(CharacterController)) as CharacterController;
		
		Vector3 currentVelocity = controller.velocity;
		// The first frame starts from rest instead of the controller's reported velocity.
		if (this.firstframe) {
			currentVelocity = Vector3.zero;
			this.firstframe = false;
		}
		
		
		if(grounded)
		{
			// only take the velocity along the plane.
			currentVelocity = Util.ProjectOntoPlane(currentVelocity, transform.up);
		}
		
		
		Vector3 targetVelocity = currentVelocity;
		
		jumping = false;
		if (grounded)
		{
			
			// Calculate the delta velocity, which will be at most sufficient to change the horizontal 
			// velocity by 'maxVelocityChange'.
			Vector3 deltaVelocity = desiredVelocity - currentVelocity;
			// Caps the velocity change per frame at maxVelocityChange.
			if (deltaVelocity.magnitude > maxVelocityChange) {
				deltaVelocity = deltaVelocity.normalized * maxVelocityChange;
			}
			 
			// Add the desired velocity!
			targetVelocity += deltaVelocity;
			
			// Jump
			if (canJump && Input.GetButton("Jump")) {
				// v = sqrt(2gh) rises to jumpHeight. For example, h=2 and g=20 give about 8.94.
				targetVelocity += transform.up * Mathf.Sqrt(2 * jumpHeight * gravity);
				jumping = true;
			}
		} 
		
		// now punish the target velocity if we are moving too fast relative to our ground.
		
		float allowedMoveSpeed = 1;
		AlignmentTracker tracker = GetComponent<AlignmentTracker>();
			
		// Scales down while the smoothed vertical speed exceeds 1. At 4 the velocity is multiplied
		// by 0.25.
		if(Mathf.Abs(tracker.velocitySmoothed.y) > allowedMoveSpeed)
			targetVelocity *= Mathf.Max(0, Mathf.Abs(allowedMoveSpeed/tracker.velocitySmoothed.y));

		targetVelocity += transform.up * -gravity * Time.deltaTime;
		
		if (jumping) {
			// On a jump frame only half of this frame's gravity is applied.
			targetVelocity -= transform.up * -gravity * Time.deltaTime/2;
		}
		
		CollisionFlags flags = controller.Move(targetVelocity*Time.deltaTime);
		// grounded for the next frame comes from this move's collisions.
		grounded = (flags & CollisionFlags.CollidedBelow) != 0;
	}
	
	void Update(){
		
		// Nothing moves while the game is paused.
		if(Time.deltaTime == 0 || Time.timeScale == 0) return;
		
		UpdateFacingDirection();
		UpdateVelocity();
	}
	
}
