using UnityEngine;

public class DevPCInput : BaseInput
{
    //placeholder class for dev-pc based testing.

    //called to determine if the mouse is being pressed-down on pc, or touch active on mobile
    public override bool CursorActive()
    {
        //we're not using zoom in dev mode
        bool clickHeldDown = Input.GetKey( KeyCode.Mouse0 );

        return clickHeldDown;
    }

    //called to solicit the pos of the mouse on pc, and amount & pos of touches on mobile
    public override bool CursorPosition( out Vector3 pos )
    {
        //can't have moblie inputs in dev mode
        pos = Input.mousePosition;

        // The position is always written, but the return value says whether it should be used.
        return CursorActive();
    }

    //called to get magnitude of zoom-intended events from pc(scrollwheel) or mobile (pinch motion distance)
    public override float ZoomDelta()
    {
        //on mobile, it'd be touchdistancedelta * vector2.one
        return Input.GetAxis( "Mouse ScrollWheel" ) * 1000;
    }

    public override bool ZoomActive()
    {
        //not sure if we want to "disable" zoom when cursor is active 
        //-- done primarily because in mobile we won't be able to do it ever since touch == cursor.
        return !CursorActive();
    }
}
