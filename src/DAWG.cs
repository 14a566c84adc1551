using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Directed acyclic word graph: a prefix tree whose equivalent suffix states are merged, with state
/// 0 as the root.
/// </summary>
class DAWG
{
    class DAWGEdge
    {
        public DAWGState target;
        public char letter;

        public DAWGEdge( DAWGState targetState, char character )
        {
            this.target = targetState;
            this.letter = character;
        }
    }

    class DAWGState
    {
        private bool isFinal;
        private List<DAWGEdge> edges;        

        public DAWGState( bool final )
        {
            this.isFinal = final;            
            this.edges = new List<DAWGEdge>();
        }

        /// <summary>
        /// Edges keep insertion order, so the last edge added is always the one GetLastChild and
        /// ReplaceLastChild act on.
        /// </summary>
        public void AddTransitionOut( DAWGState targetState, char letter )
        {
            //no distinguishment of insertion position based on char
            this.edges.Add( new DAWGEdge( targetState, letter ) );                
        }

        //return next state if possible else null
        public DAWGState FollowEdge( char c )
        {
            // Linear scan returning the first edge with this letter; null means no word continues
            // with it.
            for(int i =0; i < edges.Count; i++)
            {
                if( edges[i].letter == c)
                {
                    return edges[i].target;
                }
            }
            return null;
        }

        public DAWGState GetLastChild()
        {
            if( edges.Count == 0  )
            {
                return null;
            }
            else
            {
                return edges[edges.Count - 1].target;
            }
        }

        public bool HasChildren()
        {
            return ( edges.Count > 0 );
        }

        public int EdgeCount()
        {
            return edges.Count;
        }

        public DAWGEdge GetEdge( int idx )
        {
            return edges[idx];
        }

        public bool final
        {
            get
            {
                return isFinal;
            }

            // The setter discards its value, so finality can only be set through the constructor.
            set
            {
            }
        }
        //doesn't check if final is same
        //can only equiv if targets are also equiv
        //if we call method recursively start from right hand
        public bool IsRightTreeSubsetOf( DAWGState otherState )
        {
            // Edges match only when both letter and target object are the same, so child states
            // must already be merged for equal subtrees to compare equal.
            for( int i = 0; i < edges.Count; i++ )
            {
                bool havematchinglabel = false;
                for( int j = 0; j < otherState.edges.Count; j++ )
                {
                    //if same letter and same state object 
                    //really to confirm right tree is the same we should check subtrees
                    //if subtree isn't the same then link wasn't the same

                    if( this.edges[i].letter == otherState.edges[j].letter
                        && edges[i].target == otherState.edges[j].target )
                    {                        
                        havematchinglabel = true;
                    }
                }
                if( !havematchinglabel )
                {
                    return false;
                }
            }
            return true;
        }

        //this state is equivilant to other state (to allow reuse when storing prefix tree shortened)
        public bool IsEquivilant( DAWGState otherState )
        {
            // Equal edge counts plus mutual subset checks make the two edge sets equal, provided
            // no state has duplicate letters.
            if( this.edges.Count != otherState.edges.Count )
            {
                return false;
            }
            if( this.isFinal != otherState.isFinal )
            {
                return false;
            }
            if( !IsRightTreeSubsetOf( otherState ) || !otherState.IsRightTreeSubsetOf( this ) )
            {
                return false;
            }

            return true;
        }

        public void ReplaceLastChild( DAWGState newState )
        {
            // Throws if there are no edges; callers only reach here after checking that a child
            // exists.
            int lastSpot = edges.Count - 1;

            edges[lastSpot].target = newState;
        }

        public int HasAsChild( DAWGState state )
        {
            int childlinks = 0;
            for( int i = 0; i < edges.Count; i++ )
            {
                if( edges[i].target == state )
                {
                    childlinks++;
                }
            }
            return childlinks;
        }
    }

    List<DAWGState> graph;
    HashSet<DAWGState> register;

    public DAWG()
    {

        Clear();
    }

    /// <summary>
    /// Words must arrive sorted, since only the last branch is kept unmerged and a word's prefix
    /// may only be shared with the path still open.
    /// </summary>
    public void Generate( List<string> words )
    {
        Clear();
        ///Generation stuff
        this.graph = new List<DAWGState>();
        // The root is never final, so an empty word is never stored and blank entries are skipped.
        graph.Add( new DAWGState( final: false ) );
        register = new HashSet<DAWGState>();

        //foreach word
        foreach( string currword in words )
        {
            //if it's blank skip it, but don't break the loop
            if( currword == string.Empty )
            {
                continue;
            }
            //calculate a and p from previous word (((we'll just do current word again but search maximal match)))
            int matchSpot = 0;
            DAWGState currState = graph[0];
            DAWGState lastStateThatMatched = graph[0];


            //while there's another correct transition compare first from word character 
            while( matchSpot < currword.Length && ( currState = currState.FollowEdge( currword[matchSpot] ) ) != null )
            {
                matchSpot++;
                lastStateThatMatched = currState;
            }

            //common prfix = substr( currword peicewise 0 - matchSpot-1 )
            //suffix -= common prefix      
            string commonPrefix = currword.Substring( 0, matchSpot );
            string suffix = currword.Substring( commonPrefix.Length );




            //if the last thing that matched has any children, we are going to now move into equiv replacement
            //since we will now diverge due to new states
            if( lastStateThatMatched.HasChildren() )
            {
                //if word's not equal, let's do a replacement for the prior word (and all of teh children equiv)
                ReplaceOrRegister( lastStateThatMatched );
            }


            //add_suffix(Register, node q, String suffix )
            //start from last matching state 
            for( int suffixSpot = 0; suffixSpot < suffix.Length; suffixSpot++ )
            {
                // Only the final suffix state is marked final; if the word is a prefix of an
                // earlier one, its suffix is empty and the matched state's finality is not set.
                DAWGState newState = new DAWGState( final: suffixSpot == suffix.Length - 1 );
                this.graph.Add( newState );
                lastStateThatMatched.AddTransitionOut( newState, suffix[suffixSpot] );
                lastStateThatMatched = newState;
            }
        }

        //basic version does this at end because we need to basically ReplaceOrRegister all the leftover states.
        if( graph[0].HasChildren() )
        {
            ReplaceOrRegister( graph[0] );
        }

        //set register to null to prevent potential effects post-generation       
        this.register = null;
    }

    /// <summary>
    /// Works bottom-up: children are merged before their parent, so target identity comparison in
    /// IsEquivilant is meaningful.
    /// </summary>
    private void ReplaceOrRegister( DAWGState state )
    {
        DAWGState subState = state.GetLastChild();

        // subState is never null here, because every caller first checks that the state has
        // children.
        if( subState.HasChildren() )
        {
            ReplaceOrRegister( subState );
        }

        DAWGState matching = null;
        //replacement code												  
        //loop through set of registered states
        //if there's something already in the set that matches current one, remove cur & replace with it.
        //if not leave it in the set. (in basic version there's no deletions, this lets us teleport around memory with roots) (we don't overwrite)

        foreach( DAWGState otherState in register )
        {
            if( subState.IsEquivilant( otherState ) )
            {
                matching = otherState;
                break;
            }
        }

        if( matching != null )
        {
            state.ReplaceLastChild( matching );
            // Removing the duplicate keeps graph indices matching only reachable states, which
            // SaveToFile relies on.
            graph.Remove( subState );
        }
        else
        {
            register.Add( subState );
        }
    }

    public void Clear()
    {
        graph = null;
    }

    public void LoadFromFile( BinaryReader reader )
    {
        Clear();
        this.graph = new List<DAWGState>();

        //read number of nodes
        int totalStates = reader.ReadInt32();

        //read in final bits
        byte[] stateFinalflags = reader.ReadBytes( ( totalStates / 8 ) + ( ( totalStates % 8 ) == 0 ? 0 : 1 ) );
        BitArray flags = new BitArray( stateFinalflags );

        for( int s = 0; s < totalStates; s++ )
        {
            DAWGState newState = new DAWGState( final: flags.Get( s ) );
            this.graph.Add( newState );
        }

        // Edge destinations are indices into graph, so all states are created before any edge is
        // linked.
        for( int s = 0; s < totalStates; s++ )
        {
            DAWGState state = graph[s];
            //for state's links
            int subLink = reader.ReadInt32();
            for( int l = 0; l < subLink; l++ )
            {
                char letter = reader.ReadChar();
                int destination = reader.ReadInt32();
                state.AddTransitionOut( graph[destination], letter );
            }
        }
    }

    public void SaveToFile( BinaryWriter writer )
    {
        //number of nodes

        writer.Write( graph.Count );

        //which are final nodes.

        //Crazy hack to get all the true false as a binary value to prevent byte for each boolean storage type.
        //awesome BCL hack
        BitArray flags = new BitArray( graph.Count );
        for( int i = 0; i < graph.Count; i++ )
        {
            flags.Set( i, graph[i].final );
        }

        //bit rounding code
        byte[] packedBits = new byte[flags.Length / 8 + ( ( flags.Length % 8 ) == 0 ? 0 : 1 )];
        flags.CopyTo( packedBits, 0 );
        writer.Write( packedBits );

        //foreach node
        foreach( DAWGState state in graph )
        {
            //array of edges & # of such edges                         
            int numEdges = state.EdgeCount();

            //write number edges            
            writer.Write( numEdges );

            //for each edge
            for( int edgeSpot = 0; edgeSpot < numEdges; edgeSpot++ )
            {
                //write single character letter
                DAWGEdge e = state.GetEdge( edgeSpot );
                writer.Write( e.letter );

                //write index into state array
                int destination = 0;
                // Linear index lookup for each edge; a target missing from graph would be written
                // as graph.Count.
                for( ; destination < graph.Count; destination++ )
                {
                    if( e.target == graph[destination] )
                    {
                        break;
                    }
                }

                writer.Write( destination );
            }
        }
    }

    public bool DoesWordExist( string word )
    {
        DAWGState lastState = GetLastState( word );

        return lastState != null && lastState.final;
    }

    public bool DoesWordPrefixExist( string prefix )
    {
        DAWGState lastState = GetLastState( prefix );

        return lastState != null;
    }

    private DAWGState GetLastState( string prefix )
    {
        DAWGState currState = graph[0];
        //convert prefix to lower since our data is all lower.
        prefix = prefix.ToLower();
        //peicewise grab copy of each character
        for( int i = 0; i < prefix.Length && currState != null; currState = currState.FollowEdge( prefix[i] ), i++ )
        {            
        }
        return currState;
    }

    //these generate words made from entire set of letters
    public List<string> GenerateWordList( string letters )
    {
        letters = letters.ToLower();
        return GenerateWordList( letters, string.Empty, graph[0] );
    }

    /// <summary>
    /// Each distinct letter is tried once per level, so repeated letters do not produce duplicate
    /// branches; each letter copy is used at most once.
    /// </summary>
    private List<string> GenerateWordList(string letters, string currentWord, DAWGState state )
    {
        List<string> retSet = new List<string>();

        if( state.final )
        {
            retSet.Add( currentWord );
        }

        // With letters "aab", 'a' is followed once here and the other 'a' stays in the remaining
        // pool.
        string alreadyTriedSpots = string.Empty;
        for( int i = 0; i < letters.Length; i++ )
        {
            char currLetter = letters[i];
            //skip letter if found
            if( alreadyTriedSpots.Contains( currLetter.ToString() ) )
            {
                continue;
            }
            
            alreadyTriedSpots += currLetter;
            DAWGState nextState = state.FollowEdge( currLetter );
            if( nextState != null )
            {
                //remove 
                string subword;

                // Removes the letter at i; for example "abc" with i = 1 leaves "ac".
                if( i == 0 )
                    subword = letters.Substring( 1 );
                else if( i == ( letters.Length - 1 ) )
                    subword = letters.Substring( 0, letters.Length - 1 );
                else
                    subword = letters.Substring( 0, i ) + letters.Substring( i + 1 );

                //word, offset, count
                retSet.AddRange( GenerateWordList( subword, currentWord + currLetter, nextState ) );
            }
        }
        return retSet;
    }

    public bool DoesWordExistForLetters( string letters )
    {
        letters = letters.ToLower();
        return DoesWordExistForLetters( letters, string.Empty, graph[0] );
    }

    /// <summary>
    /// Returns true at the first final state reached, so any word of any length built from a subset
    /// of the letters counts.
    /// </summary>
    private bool DoesWordExistForLetters( string letters, string currentWord, DAWGState state )
    {
        if( state.final )
        {
            return true;
        }

        string alreadyTriedSpots = string.Empty;
        bool succeedingWordFound = false;
        for( int i = 0; i < letters.Length && !succeedingWordFound; i++ )
        {
            char currLetter = letters[i];
            //skip letter if found
            if( alreadyTriedSpots.Contains( currLetter.ToString() ) )
            {
                continue;
            }

            alreadyTriedSpots += currLetter;
            DAWGState nextState = state.FollowEdge( currLetter );
            if( nextState != null )
            {
                //remove 
                string subword;

                if( i == 0 )
                    subword = letters.Substring( 1 );
                else if( i == ( letters.Length - 1 ) )
                    subword = letters.Substring( 0, letters.Length - 1 );
                else
                    subword = letters.Substring( 0, i ) + letters.Substring( i + 1 );

                //word, offset, count
                succeedingWordFound = DoesWordExistForLetters( subword, currentWord + currLetter, nextState );
            }
        }
        return succeedingWordFound;
    }

    public int StateCount()
    {
        return graph.Count;
    }

    public int TransitionCount()
    {
        int totaledges = 0;
        foreach( DAWGState x in graph )
        {
            totaledges += x.EdgeCount();
        }
        return totaledges;
    }

    public List<string> RecreateWordList()
    {
        return RecreateWordList( graph[0], string.Empty );
    }

    public List<string> RecreateWordListAfter( string prefix )
    {
        // Throws if the prefix is absent, since GetLastState then returns null; the prefix itself
        // is not listed even when it is a word.
        return RecreateWordList( GetLastState( prefix ), prefix );
    }

    private List<string> RecreateWordList( DAWGState currState, string currWord )
    {
        List<string> retSet = new List<string>();

        // A word is emitted when an edge reaches a final state, so output follows edge insertion
        // order.
        for( int j = 0; j < currState.EdgeCount(); j++ )
        {
            DAWGEdge edge = currState.GetEdge( j );
            if( edge.target.final )
            {
                retSet.Add( currWord + edge.letter );
            }
            retSet.AddRange( RecreateWordList( edge.target, currWord + edge.letter ) );
        }

        return retSet;
    }

    /// <summary>
    /// In a correct graph every state without edges ends a word; returns false if any dead end is
    /// not final.
    /// </summary>
    public bool CheckLeafNodes()
    {
        for( int i = 0; i < graph.Count; i++ )
        {            
            if( graph[i].EdgeCount() <= 0 && !graph[i].final )
            {
                return false;
            }
        }        

        return true;
    }
}
