using UnityEngine;

/// <summary>
/// Measures its object's velocity every frame and keeps a smoothed copy.
/// </summary>
public class AlignmentTracker : MonoBehaviour
{
	/// <summary>
	/// Each frame the smoothed velocity moves this fraction of the way to the measured one.
	/// </summary>
	const float smoothing = 0.2f;

	public Vector3 velocitySmoothed;

	Vector3 lastPosition;

	void Start()
	{
		lastPosition = transform.position;
	}

	void Update()
	{
		if( Time.deltaTime == 0 ) return;

		Vector3 velocity = ( transform.position - lastPosition ) / Time.deltaTime;
		velocitySmoothed += ( velocity - velocitySmoothed ) * smoothing;
		lastPosition = transform.position;
	}
}
