using UnityEngine;

/// <summary>
/// Parallel arrays: index i of names, hints and passwords describe the same network.
/// </summary>
public class SSIDContainer : MonoBehaviour {
	public string[] names;
	
	public string[] hints;
	public string[] passwords;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
