using System;
using System.Collections.Generic;

/// <summary>
/// A state with optional enter, exit and per-frame hooks plus named message handlers; hooks return
/// a state index or one of the special codes.
/// </summary>
public class State<owner_type> 
{    
    //special status values to that the Process() function can tell the StateMachine
    public const int StayInState = -1; //remain in current state.
    public const int PrevState = -2; //return to previous state.

    public List<Handler> stateHandlerList = new List<Handler>();
    
    public class Handler
    {
        public delegate int TypeStateHandler( owner_type owner, params object[] arg );
        string Name;
        TypeStateHandler Action;

        public Handler( string name, TypeStateHandler action )
        {
            Name = name;
            Action = action;
        }

        public int Invoke( owner_type owner, string name, object[] arg )
        {
            if ( name == Name )
            {
                return Action( owner, arg );
            }

            // Returning StayInState for a name mismatch lets the machine try the next handler.
            return StayInState;
        }
    }

    //would be overridden by a subclass
    public virtual void OnEnter( owner_type owner ) 
    {        
    }

    //would be overridden by a subclass    
    public virtual int Process( owner_type owner ) //-1
    {
        return StayInState;
    }

    //would be overridden by a subclass  
    public virtual int LastProcess( owner_type owner ) //-1
    {
        return StayInState;
    }

    //would be overridden by a subclass   
    public virtual void OnExit( owner_type owner )
    {        
    }
}
