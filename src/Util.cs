using UnityEngine;

public static class Util
{
	/// <summary>
	/// The vector less its part along the normal.
	/// </summary>
	public static Vector3 ProjectOntoPlane( Vector3 vector, Vector3 normal )
	{
		Vector3 unitNormal = normal.normalized;
		return vector - unitNormal * Vector3.Dot( vector, unitNormal );
	}

	/// <summary>
	/// from turned toward to by at most angle degrees.
	/// </summary>
	public static Vector3 ConstantSlerp( Vector3 from, Vector3 to, float angle )
	{
		float between = Vector3.Angle( from, to );
		return Vector3.Slerp( from, to, between <= angle ? 1 : angle / between );
	}
}
