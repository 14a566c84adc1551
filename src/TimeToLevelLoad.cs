using UnityEngine;

public class TimeToLevelLoad : MonoBehaviour
{
	float endTime;
	float duration = 2f;


	// Use this for initialization
	void Start()
	{

	}

	void Awake()
	{
		// Set in Awake, so the two-second timer starts when the object is created.
		endTime = Time.timeSinceLevelLoad + duration;
	}

	// Update is called once per frame
	void Update()
	{
		if ( Time.timeSinceLevelLoad > endTime )
		{
			// Loads scene 0 on every frame after the timer expires until the load takes effect.
			Application.LoadLevel( 0 );
		}
	}
}
