/*
 * Abstract input contract: cursor position and activity, plus zoom amount and activity.
 */
using UnityEngine;

public abstract class BaseInput : MonoBehaviour
{	
	public abstract bool CursorPosition( out Vector3 pos );
	public abstract float ZoomDelta();
	public abstract bool CursorActive();
	public abstract bool ZoomActive();
}
