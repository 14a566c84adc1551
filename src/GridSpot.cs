using UnityEngine;

public class GridSpot : MonoBehaviour
{
	/// <summary>
	/// Value is set in the inspector; nothing in this class reads it.
	/// </summary>
	public int cubeNumber;
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
}
