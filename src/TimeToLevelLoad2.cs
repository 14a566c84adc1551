using UnityEngine;

public class TimeToLevelLoad2 : MonoBehaviour
{
	float endTime;
	float duration = 3;

	

	// Use this for initialization
	void Start()
	{
		// Set in Start, so the three-second timer counts from the first frame the object is
		// enabled.
		endTime = Time.timeSinceLevelLoad + duration;
	}

	// Update is called once per frame
	void Update()
	{
		if ( Time.timeSinceLevelLoad > endTime )
		{
			Application.LoadLevel( 1 );
		}
	}
}
