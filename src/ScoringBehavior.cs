using UnityEngine;

/// <summary>
/// Shared score holder found by the "SCORING" tag and kept across level loads.
/// </summary>
public class ScoringBehavior : MonoBehaviour {
	public int _rage;
	public int _angst;
	public int _futility;
	
	public int _will = 100;
	
	public bool _bFirstTime = true;

	void Awake() {
		// Without this the scores would be lost when a minigame loads the menu.
		DontDestroyOnLoad(transform.gameObject);
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
