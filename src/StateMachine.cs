/*
 * Drives one owner through an array of State objects and tracks the current and previous indices.
 * Process, LastProcess and handler messages each ask the current state for a code: zero or more
 * switches to that index, PrevState returns to the previous one, and other negatives stay put.
 * Call SwitchStates first, since both indices start at -1.
 */
using UnityEngine;

public class StateMachine<owner_type>
{
    public owner_type owner;

    /// <summary>
    /// Upper bound checked by SwitchStates; with the first constructor it may differ from the array
    /// length.
    /// </summary>
    private int NumberOfStates;

    public int PreviousState = -1;
    public int CurrentState = -1;

    private State<owner_type>[] stateList;

    public StateMachine( int num, State<owner_type>[] list )
    {
        stateList = list;
        NumberOfStates = num;
    }

    public StateMachine( State<owner_type>[] list, owner_type newOwner )
    {
        stateList = list;
        NumberOfStates = list.Length;
        owner = newOwner;
    }

    /// <summary>
    /// Offers the message name to each handler of the current state in order. A handler whose name
    /// differs returns StayInState, so the first matching handler that yields an index wins and
    /// stops the loop.
    /// </summary>
    public void SendHandlerMessage( string name, object[] arg )
    {
        //get current state
        int newStateIndex = State<owner_type>.StayInState;
        State<owner_type> currState = stateList[CurrentState];
        if ( currState != null )
        {
            foreach ( State<owner_type>.Handler handler in currState.stateHandlerList )
            {
                //invoke handler action or handler processed error check
                newStateIndex = handler.Invoke( owner, name, arg );
                if ( newStateIndex == State<owner_type>.PrevState )
                {
                    newStateIndex = this.PreviousState;
                }

                if ( newStateIndex >= 0 )
                {
                    SwitchStates( newStateIndex );
                    return;
                }
            }
        }
        else
        {
            Debug.Log( "no state" );
        }
    }

    public void Process()
    {
        int newStateIndex = State<owner_type>.StayInState;
        //run process on current state & process current state result
        newStateIndex = stateList[CurrentState].Process( owner );
        if ( newStateIndex == State<owner_type>.PrevState )
        {
            newStateIndex = this.PreviousState;
        }

        if ( newStateIndex >= 0 )
        {
            SwitchStates( newStateIndex );
        }
    }



    public void LastProcess()
    {
        int newStateIndex = State<owner_type>.StayInState;
        //run process on current state & process current state result
        newStateIndex = stateList[CurrentState].LastProcess( owner );
        if ( newStateIndex == State<owner_type>.PrevState )
        {
            newStateIndex = this.PreviousState;
        }

        if ( newStateIndex >= 0 )
        {
            SwitchStates( newStateIndex );
        }
    }

    public void SwitchStates( int id )
    {
        if ( id < NumberOfStates )
        {
            // Skipped on the very first switch, when there is no state to leave.
            if ( this.CurrentState != State<owner_type>.StayInState ) //if -1 not bad, do on exit             
            {
                stateList[CurrentState].OnExit( this.owner );
            }
            // Example: switching to 0 and then 2 leaves PreviousState at 0, so a later PrevState
            // result returns to state 0.
            this.PreviousState = this.CurrentState;

            //set to recently executed process
            this.CurrentState = id;

            //on enter new state
            stateList[id].OnEnter( this.owner );
        }
    }
}
