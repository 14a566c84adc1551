using UnityEngine;

/// <summary>
/// Space adds an upward force of 400 to this object's 2D rigidbody.
/// </summary>
public class FlappCableBehavior : MonoBehaviour {
	public Camera MainCamera;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Space)) {
			rigidbody2D.AddForce(new Vector2(0, 400));
		}
		
		// The camera keeps its x and z and follows this object's height.
		Vector3 pos = MainCamera.transform.position;
		pos.Set(MainCamera.transform.position.x, transform.position.y, MainCamera.transform.position.z);
		MainCamera.transform.position = pos;
	}
}
