/*
 * Shows a red modal disconnect window from the first frame. Pressing OK clears the flag, so OnGUI
 * stops drawing it.
 */
using UnityEngine;

public class PlaneGUI : MonoBehaviour
{
	public bool _bShowDisconnect;

	// Use this for initialization
	void Start()
	{
		_bShowDisconnect = true;
	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnGUI()
	{
		if ( _bShowDisconnect )
		{
			GUI.backgroundColor = Color.red;
			GUI.ModalWindow( 0, new Rect( 452, 350, 256, 192 ), DisconnectedWindow, "WARCRY 3 ERROR - DISCONNECTED" );
			// Restores the default so later GUI calls are not tinted red.
			GUI.backgroundColor = Color.white;
		}
	}

	void DisconnectedWindow( int windowID )
	{
		if ( GUI.Button( new Rect( 64, 48, 128, 64 ), "OK") )
		{
			_bShowDisconnect = false;
		}
	}
}
