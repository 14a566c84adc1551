using UnityEngine;

/// <summary>
/// Shows the stored angst score on this NGUI label.
/// </summary>
public class AngstUpdate : MonoBehaviour {
	public GameObject persistentGO;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Looks up the scoring object every frame; persistentGO is not used.
		GetComponent<UILabel>().text = GameObject.FindGameObjectWithTag("SCORING").GetComponent<ScoringBehavior>()._angst.ToString();
	}
}
