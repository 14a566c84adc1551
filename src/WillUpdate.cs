using UnityEngine;

public class WillUpdate : MonoBehaviour
{
	/// <summary>
	/// Assigned in the inspector but never read by this script.
	/// </summary>
	public GameObject persistentGO;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		// Same per-frame lookup as the other labels; it needs a SCORING-tagged object with
		// ScoringBehavior.
		GetComponent<UILabel>().text = GameObject.FindGameObjectWithTag( "SCORING" ).GetComponent<ScoringBehavior>()._will.ToString();
	}
}
