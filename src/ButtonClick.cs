using UnityEngine;

public class ButtonClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		
	}
	/// <summary>
	/// NGUI sends OnClick to this object when it is clicked.
	/// </summary>
	void OnClick(){
		Debug.Log("clicked!");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
