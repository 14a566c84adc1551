using UnityEngine;

/// <summary>
/// What a character wants to do, set by a controller (Follower, AimLookCharacterController) and
/// carried out by a motor such as NormalCharacterMotor.
/// </summary>
public abstract class CharacterMotor : MonoBehaviour
{
	/// <summary>
	/// World-space movement; its length is the speed wanted.
	/// </summary>
	public Vector3 desiredMovementDirection;
	/// <summary>
	/// World-space facing; a length of 1 faces it fully, 0 faces along the movement. A longer
	/// vector is shortened to length 1.
	/// </summary>
	public Vector3 desiredFacingDirection
	{
		get { return facing; }
		set { facing = value.magnitude > 1 ? value.normalized : value; }
	}
	Vector3 facing;

	public float maxVelocityChange = 10;
	public float gravity = 20;
	public float jumpHeight = 2;
	public bool canJump = true;

	public bool grounded;
	public bool jumping;

	/// <summary>
	/// Turns the facing vector after it is projected onto the ground; none by default.
	/// </summary>
	public Quaternion alignCorrection = Quaternion.identity;

	/// <summary>
	/// The world-space velocity the motor steers toward.
	/// </summary>
	public Vector3 desiredVelocity
	{
		get
		{
			return desiredMovementDirection;
		}
	}
}
