using UnityEngine;
using System.Linq;

public class TouchInput : BaseInput
{    
    private Vector3 _cursorPosition;
    //is the player doing an action
    private bool _cursorActive;
    //is the player doing a zoom action    
    private bool _zoomActive;
    //how much will the player zoom
    private float _pinchDistanceDelta;

    //what if there are more than one still active?
    //manager for state by finger
    //single finger corresponds to cursor active
    //double finger corresponds to zoom active
    //pick one finger/touch to be the "correct" one.
    private int _fingerID;

    //still on frame 1, have no previous
    //pinchDistance is distance of most recent pinch on last frame
    private float _pinchDistance = -1;
    // Update is called once per frame
    void Update()
    {
        // Recomputed every frame from scratch; ended or cancelled touches are ignored.
        int activeTouches = 0;
        _cursorActive = false;
        _pinchDistanceDelta = 0;
        for( int i = 0; i < Input.touchCount; i++ )
        {
            //if it's not still on screen, don't count it
            if( Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled )
            {
                continue;
            }
                
            activeTouches++;
            // The first active touch is the cursor and the second is used for pinch distance; any
            // later touches are ignored.
            if( activeTouches == 1 )
            {
                //cursor pos is touch i position
                _cursorPosition = Input.touches[i].position;
            }
            else if(activeTouches == 2)
            {
                //projected as vector 3 to ensure proper operator use
                Vector3 otherPos = new Vector3( Input.touches[i].position.x, Input.touches[i].position.y );
                //find distance between two touches
                float newPinchDistance = ( _cursorPosition - otherPos ).magnitude;

                //if first frame, no dist to compare to
                if( _pinchDistance < 0 )
                {
                    _pinchDistanceDelta = 0;
                }
                else
                {
                    _pinchDistanceDelta = newPinchDistance - _pinchDistance;
                }

                //assign the pinch distance so we can have it for next time
                _pinchDistance = newPinchDistance;
            }

        }

        //1/3 condition - if there's no active touches
        //we impose condition that if there are 3+ touches, it won't do anything.
        if( activeTouches == 0 )
        {
            //don't do either behavior
            _cursorActive = false;
            _zoomActive = false;
            // Resetting here keeps a new pinch from comparing against an old distance.
            _pinchDistance = -1;
        }
        else if( activeTouches == 1 )
        {
            //cursor, not zoom
            _cursorActive = true;
            _zoomActive = false;
            _pinchDistance = -1;
        }
        //2/3 condition - we impose condition that if there are 3+ touches, it won't do anything.
        else
        {
            //2+ touches = zoom.
            _zoomActive = true;
            _cursorActive = false;
        }

    }


    //called to solicit the pos of the mouse on pc, and amount & pos of touches on mobile
    public override bool CursorPosition( out Vector3 pos )
    {
        pos = _cursorPosition;

        return CursorActive();
    }

    //called to determine if the mouse is being pressed-down on pc, or touch active on mobile
    public override bool CursorActive()
    {
        return _cursorActive;
    }

    //called to get magnitude of zoom-intended events from pc(scrollwheel) or mobile (pinch motion distance)
    public override float ZoomDelta()
    {        
        //on mobile, it'd be touchdistancedelta * vector2.one
        if( _zoomActive )
            return _pinchDistanceDelta * 5;

        //3/3
        return 0;
    }

    public override bool ZoomActive()
    {
        return _zoomActive;
    }
}
