using UnityEngine;

public class Disconnect : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// NGUI sends OnClick; the button hides its own GameObject.
	/// </summary>
	private void OnClick()
	{
		gameObject.SetActive( false );
	}
}
