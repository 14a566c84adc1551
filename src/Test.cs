using UnityEngine;

public class test : MonoBehaviour {

	public test()
	{
	}
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    /// <summary>
    /// Unity calls this when the object's collider is clicked.
    /// </summary>
    void OnMouseDown()
    {
        System.Console.WriteLine( "hellow" );
    }


}
