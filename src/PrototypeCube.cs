/*
 * Holds a cube's number and the grid number under it, which stays -1 until SetGridNumber sets it;
 * Over and Under return these.
 */
using UnityEngine;

public class PrototypeCube : MonoBehaviour
{
	public int cubeNumber;
	public int gridNumber;
	
	public Camera cam;

	// Use this for initialization
	void Start()
	{		
		gridNumber = -1;
	}
	
	
	public bool IsNine()
	{
		if( cubeNumber == 9)
		{
			return true;
		}
		
		return false;
	}
	
	public int Over()
	{
		return cubeNumber;
	}
	
	public int Under()
	{
		return gridNumber;
	}
	
	public void ClickMe()
	{
		Debug.Log( "cube is " + cubeNumber );
	}
	
	/// <summary>
	/// Moves only the transform; gridNumber keeps its old value until SetGridNumber is called.
	/// </summary>
	public void SwapMe(Vector3 newPos)
	{
		transform.position = newPos;
	}

	private void OnMouseDown()
	{
		System.Console.WriteLine( "clicked me" );
	}
	
	public void SetGridNumber(int g)
	{
		gridNumber = g;
	}

	// Update is called once per frame
	void Update()
	{
	}
}
