using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class DAWGTests
{
	static DAWG Generate( params string[] words )
	{
		DAWG dawg = new DAWG();
		dawg.Generate( new List<string>( words ) );
		return dawg;
	}

	[Fact]
	public void GenerateSkipsBlanksAndLooksUpWordsAndPrefixesFoldingCase()
	{
		// The empty string checks that Generate skips blanks, so RecreateWordList yields four
		// words, not five.
		DAWG dawg = Generate( "", "car", "cart", "cat", "dog" );
		Assert.True( dawg.DoesWordExist( "CAR" ) );
		Assert.True( dawg.DoesWordExist( "cart" ) );
		Assert.False( dawg.DoesWordExist( "ca" ) );
		Assert.False( dawg.DoesWordExist( "cars" ) );
		Assert.True( dawg.DoesWordPrefixExist( "Ca" ) );
		Assert.False( dawg.DoesWordPrefixExist( "cx" ) );
		Assert.Equal( new[] { "car", "cart", "cat", "dog" }, dawg.RecreateWordList() );
		// "ca" is a prefix but not a word, so only the three words that extend it are expected.
		Assert.Equal( new[] { "car", "cart", "cat" }, dawg.RecreateWordListAfter( "ca" ) );
		Assert.True( dawg.CheckLeafNodes() );
	}

	[Fact]
	public void EqualSuffixesShareStates()
	{
		// root -c-> x, root -h-> x, then a, t, s: five states, not the nine of a plain tree.
		DAWG dawg = Generate( "cats", "hats" );
		Assert.Equal( 5, dawg.StateCount() );
		Assert.Equal( 5, dawg.TransitionCount() );
		Assert.Equal( new[] { "cats", "hats" }, dawg.RecreateWordList() );
	}

	[Fact]
	public void WordsFromLettersUseEachLetterOnce()
	{
		DAWG dawg = Generate( "at", "tat", "tea" );
		Assert.Equal( new[] { "at" }, dawg.GenerateWordList( "TA" ) );
		// "tta" holds two t's, so tat is found as well as at; "TA" has one t, so only at is found.
		Assert.Equal( new[] { "tat", "at" }, dawg.GenerateWordList( "tta" ) );
		// E and T alone make none of at, tat or tea; adding an a makes at and tea possible.
		Assert.False( dawg.DoesWordExistForLetters( "ET" ) );
		Assert.True( dawg.DoesWordExistForLetters( "tae" ) );
	}

	[Fact]
	public void SaveAndLoadKeepTheGraph()
	{
		DAWG saved = Generate( "bat", "bats", "cat", "cats" );
		MemoryStream stream = new MemoryStream();
		saved.SaveToFile( new BinaryWriter( stream ) );
		// The stream is rewound so the reader starts at the bytes the writer has just put there.
		stream.Position = 0;
		DAWG loaded = new DAWG();
		loaded.LoadFromFile( new BinaryReader( stream ) );
		Assert.Equal( saved.StateCount(), loaded.StateCount() );
		Assert.Equal( saved.RecreateWordList(), loaded.RecreateWordList() );
		Assert.True( loaded.DoesWordExist( "cats" ) );
		Assert.False( loaded.DoesWordExist( "ba" ) );
	}
}

public class StateMachineTests
{
	class Logged : State<List<string>>
	{
		readonly string name;
		/// <summary>
		/// Process returns this index, so the machine stays in the state until a test changes it.
		/// </summary>
		public int next = StayInState;

		public Logged( string name ) { this.name = name; }

		public override void OnEnter( List<string> log ) { log.Add( "enter " + name ); }
		public override void OnExit( List<string> log ) { log.Add( "exit " + name ); }
		public override int Process( List<string> log ) { return next; }
	}

	/// <summary>
	/// xUnit builds a new instance for each fact, so the log, the states and the machine start
	/// fresh every time.
	/// </summary>
	readonly List<string> log = new List<string>();
	readonly Logged a = new Logged( "a" );
	readonly Logged b = new Logged( "b" );
	readonly StateMachine<List<string>> machine;

	public StateMachineTests()
	{
		machine = new StateMachine<List<string>>( new State<List<string>>[] { a, b }, log );
	}

	[Fact]
	public void SwitchExitsTheOldStateBeforeEnteringTheNew()
	{
		machine.SwitchStates( 0 );
		machine.SwitchStates( 1 );
		// Index 2 is past the two states: the expected log gains no entry, and current and
		// previous stay 1 and 0.
		machine.SwitchStates( 2 );
		Assert.Equal( new[] { "enter a", "exit a", "enter b" }, log );
		Assert.Equal( 1, machine.CurrentState );
		Assert.Equal( 0, machine.PreviousState );
	}

	[Fact]
	public void HandlersAnswerByNameAndPrevStateGoesBack()
	{
		a.stateHandlerList.Add( new State<List<string>>.Handler( "go", ( owner, arg ) => 1 ) );
		b.stateHandlerList.Add( new State<List<string>>.Handler( "back", ( owner, arg ) => State<List<string>>.PrevState ) );
		machine.SwitchStates( 0 );
		// State a has no handler named back, so the machine is expected to stay in state 0.
		machine.SendHandlerMessage( "back", null );
		Assert.Equal( 0, machine.CurrentState );
		machine.SendHandlerMessage( "go", null );
		Assert.Equal( 1, machine.CurrentState );
		machine.SendHandlerMessage( "back", null );
		Assert.Equal( 0, machine.CurrentState );
	}

	[Fact]
	public void ProcessMovesOnTheIndexTheStateReturns()
	{
		machine.SwitchStates( 0 );
		machine.Process();
		Assert.Equal( 0, machine.CurrentState );
		a.next = 1;
		machine.Process();
		Assert.Equal( 1, machine.CurrentState );
		b.next = State<List<string>>.PrevState;
		machine.Process();
		Assert.Equal( 0, machine.CurrentState );
	}
}

public class InputTests
{
	public InputTests()
	{
		Engine.Reset();
	}

	[Fact]
	public void DevPCInputReadsTheMouseButtonAndWheel()
	{
		DevPCInput input = new GameObject( "input" ).AddComponent<DevPCInput>();
		Engine.Click( 10, 590 );
		Engine.SetAxis( "Mouse ScrollWheel", 0.1f );
		Vector3 position;
		// The click alone does not count as a cursor; the button must be held, which happens only
		// after Mouse0 is pressed.
		Assert.False( input.CursorPosition( out position ) );
		Assert.True( input.ZoomActive() );
		// A wheel step of 0.1 is expected to read as a zoom delta of 100.
		Assert.Equal( 100, input.ZoomDelta(), 3 );

		Engine.Press( KeyCode.Mouse0 );
		Assert.True( input.CursorPosition( out position ) );
		Assert.Equal( new Vector3( 10, 10, 0 ), position );
		Assert.False( input.ZoomActive() );
	}

	static Touch Finger( float x, TouchPhase phase = TouchPhase.Moved )
	{
		return new Touch { position = new Vector2( x, 0 ), phase = phase };
	}

	[Fact]
	public void TouchInputTakesOneTouchAsCursorTwoAsPinchAndNoneAsNeither()
	{
		TouchInput input = new GameObject( "input" ).AddComponent<TouchInput>();
		Vector3 position;
		// A moving finger and one that has ended count as a single touch, so it is read as the
		// cursor at x = 30 and there is no zoom.
		Engine.SetTouches( Finger( 30 ), Finger( 99, TouchPhase.Ended ) );
		Engine.Frame();
		Assert.True( input.CursorPosition( out position ) );
		Assert.Equal( new Vector3( 30, 0, 0 ), position );
		Assert.False( input.ZoomActive() );

		Engine.SetTouches( Finger( 0 ), Finger( 100 ) );
		Engine.Frame();
		Assert.True( input.ZoomActive() );
		Assert.False( input.CursorActive() );
		// The first two-finger frame reads a delta of 0; widening the spread from 100 to 120 is
		// then expected to read as 100.
		Assert.Equal( 0, input.ZoomDelta() );
		Engine.SetTouches( Finger( 0 ), Finger( 120 ) );
		Engine.Frame();
		Assert.Equal( 100, input.ZoomDelta(), 3 );

		// With no touches, the input is read as neither cursor nor zoom, and the delta returns to
		// 0.
		Engine.SetTouches();
		Engine.Frame();
		Assert.False( input.CursorActive() || input.ZoomActive() );
		Assert.Equal( 0, input.ZoomDelta() );
	}
}
