using UnityEngine;

public class FutilityUpdate : MonoBehaviour
{
	public GameObject persistentGO;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		// Looks up the tagged scoring object every frame and throws if no object has the SCORING
		// tag.
		GetComponent<UILabel>().text = GameObject.FindGameObjectWithTag( "SCORING" ).GetComponent<ScoringBehavior>()._futility.ToString();
	}
}
