using UnityEngine;

public class RageUpdate : MonoBehaviour
{
	public GameObject persistentGO;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		GetComponent<UILabel>().text = GameObject.FindGameObjectWithTag( "SCORING" ).GetComponent<ScoringBehavior>()._rage.ToString();
	}
}
