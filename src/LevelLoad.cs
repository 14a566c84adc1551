using UnityEngine;

public class LevelLoad : MonoBehaviour
{
	public int levelNumber;

	// Use this for initialization
	void Start()
	{
	}

	private void OnClick()
	{
		Debug.Log( "clicked!" );
		// Loads by build index, which must exist in the build settings.
		Application.LoadLevel( levelNumber );
	}

	// Update is called once per frame
	void Update()
	{
	}
}
