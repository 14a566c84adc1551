using UnityEngine;

public class ChangeLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// NGUI click handler; loads the scene at build index 2.
	/// </summary>
	void OnClick(){
		Application.LoadLevel(2);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
