/*
 * A cable port trigger: the first cable to enter takes the port and is told whether its PortNumber
 * matches, and each later cable gets Missed.
 */
using UnityEngine;

public class PortBehavior : MonoBehaviour {
	public int PortNumber;
	
	bool _bAvailable = true;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		CableControl cc = other.gameObject.GetComponent<CableControl>();
		
		if(_bAvailable == false) {
			cc.Missed();
			return;
		}
		
		// The port is taken on any connection, right or wrong.
		_bAvailable = false;
		
		if(cc.PortNumber == PortNumber) {
			Debug.Log("Cable " + PortNumber + " connected correctly.");
			cc.Connected(gameObject, true);
		}
		else {
			Debug.Log("Cable " + PortNumber + " connected to the wrong port!");
			cc.Connected(gameObject, false);
		}
	}
}
