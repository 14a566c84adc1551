using UnityEngine;

public class StartMenu : MonoBehaviour
{
	/// <summary>
	/// Object shown when this NGUI button receives OnClick; it must be assigned.
	/// </summary>
	public GameObject activateMe;

	// Use this for initialization
	void Start()
	{
	}

	private void OnClick()
	{
		activateMe.SetActive( true );
	}

	// Update is called once per frame
	void Update()
	{

	}
}
