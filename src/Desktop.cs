using UnityEngine;

public class desktop : MonoBehaviour {

// Use this for initialization
void Start () 
{
// Releases the cursor at start so the player can point and click.
Screen.lockCursor = false;
}

// Update is called once per frame
void Update () 
{
}
}
