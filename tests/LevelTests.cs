using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is global, so tests run one at a time, each from a fresh engine.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Each level as the example's build list makes it, played with the console's commands.
/// </summary>
public class LevelTests
{
	static void Do( params string[] commands )
	{
		foreach( string command in commands )
		{
			Program.Command( command );
		}
	}

	static ScoringBehavior Scoring { get { return GameObject.FindGameObjectWithTag( "SCORING" ).GetComponent<ScoringBehavior>(); } }

	static GUI.Draw Drawn( string text )
	{
		return Engine.Draws.Last( d => d.text == text || d.texture == text );
	}

	static void Click( GUI.Draw draw )
	{
		Do( "click " + ( draw.rect.x + draw.rect.width / 2 ) + " " + ( draw.rect.y + draw.rect.height / 2 ) );
	}

	static string LabelStartingWith( string start )
	{
		return Engine.Draws.Last( d => d.kind == "Label" && d.text.StartsWith( start ) ).text;
	}

	[Fact]
	public void IntroReleasesTheCursorClosesTheWindowAndLoadsTheMenu()
	{
		Screen.lockCursor = true;
		Program.Start( "intro" );
		GameObject scoring = Scoring.gameObject;
		Assert.False( Screen.lockCursor );

		Click( Drawn( "OK" ) );
		Do( "wait 0.1" );
		Assert.DoesNotContain( Engine.Draws, d => d.kind == "Window" );

		Do( "wait 2.7" );
		Assert.Equal( "intro", Application.loadedLevelName );
		Do( "wait 0.3" );
		Assert.Equal( "menu2Reworking", Application.loadedLevelName );
		Assert.Same( scoring, Scoring.gameObject );
	}

	[Fact]
	public void UnknownCommandsAndNamesAreReportedAndTheGameGoesOn()
	{
		Program.Start( "menu2Reworking" );
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut( output );
		try
		{
			Do( "jump", "press nobody", "wait soon", "press start" );
		}
		finally
		{
			Console.SetOut( console );
		}
		Assert.Equal( new[] { "Unknown command: jump", "No active object named nobody", "Can't read: wait soon" }, output.ToString().Split( Environment.NewLine, StringSplitOptions.RemoveEmptyEntries ) );
		Assert.NotNull( GameObject.Find( "disconnect" ) );
	}

	[Fact]
	public void EndingReturnsToTheIntroAfterTwoSeconds()
	{
		Program.Start( "ending" );
		Do( "wait 1.9" );
		Assert.Equal( "ending", Application.loadedLevelName );
		Do( "wait 0.2" );
		Assert.Equal( "intro", Application.loadedLevelName );
	}

	[Fact]
	public void MenuLabelsShowTheScores()
	{
		Program.Start( "menu2Reworking" );
		Scoring._rage = 1;
		Scoring._angst = 2;
		Scoring._futility = 3;
		Do( "wait 0.02" );
		Assert.Equal( new[] { "1", "2", "3", "100" }, new[] { "rage", "angst", "futility", "will" }.Select( n => GameObject.Find( n ).GetComponent<UILabel>().text ) );
	}

	[Fact]
	public void MenuButtonsLoadTheirLevels()
	{
		Program.Start( "menu2Reworking" );
		Do( "press power" );
		Assert.Equal( "power", Application.loadedLevelName );
		Program.Start( "menu2Reworking" );
		Do( "press change" );
		Assert.Equal( "wifi", Application.loadedLevelName );
	}

	[Fact]
	public void StartMenuShowsTheDisconnectButtonWhichHidesItself()
	{
		Program.Start( "menu2Reworking" );
		Assert.Null( GameObject.Find( "disconnect" ) );
		Do( "press start" );
		Assert.NotNull( GameObject.Find( "disconnect" ) );
		Do( "press disconnect" );
		Assert.Null( GameObject.Find( "disconnect" ) );
	}

	static void PickNetworkAndType( string network, string password )
	{
		Click( Drawn( network ) );
		Type( password );
	}

	static GUI.Draw Hint( char letter )
	{
		return Engine.Draws.First( d => d.text == letter.ToString() && d.rect.y == 248 );
	}

	/// <summary>
	/// Each letter from the hint to its slot, then LOGIN.
	/// </summary>
	static void Type( string password )
	{
		for( int i = 0; i < password.Length; i++ )
		{
			if( password[i] != ' ' )
			{
				Click( Hint( password[i] ) );
				Click( Engine.Draws.Where( d => d.kind == "Button" && d.rect.y == 306 ).ElementAt( password.Take( i ).Count( c => c != ' ' ) ) );
			}
		}
		Click( Drawn( "LOGIN" ) );
	}

	[Fact]
	public void WifiAcceptsTheRightPasswordAndStoresAngst()
	{
		Program.Start( "wifi" );
		Do( "wait 3" );
		PickNetworkAndType( "Neighbour", "let me in" );
		Assert.Equal( "Window", Drawn( "Password Accepted" ).kind );

		Click( Drawn( "OK" ) );
		Assert.Equal( "menu2Reworking", Application.loadedLevelName );
		Assert.Equal( 3, Scoring._angst );
	}

	[Fact]
	public void WifiRejectsAWrongPassword()
	{
		Program.Start( "wifi" );
		PickNetworkAndType( "CoffeeShop", "lat" );
		Assert.Equal( "Window", Drawn( "Password Rejected" ).kind );
	}

	/// <summary>
	/// The frames after 59.9 s until OUT OF TIME! opens are counted, then played again with a
	/// click on a hint letter in the last one.
	/// </summary>
	[Fact]
	public void WifiTimeLimitOpensOutOfTimeWhichBlocksClicksAndTryAgainRestartsTheCount()
	{
		Action toTheLastSecond = () =>
		{
			Program.Start( "wifi" );
			Click( Drawn( "Guest WiFi" ) );
			Do( "wait 59.9" );
		};
		toTheLastSecond();
		int frames = 0;
		for( ; !Engine.Draws.Any( d => d.text == "OUT OF TIME!" ); frames++ )
		{
			Do( "wait 0.02" );
		}
		Assert.True( frames > 0 );

		toTheLastSecond();
		for( int i = 1; i < frames; i++ )
		{
			Do( "wait 0.02" );
		}
		Click( Hint( 't' ) );
		Assert.Equal( "Window", Drawn( "OUT OF TIME!" ).kind );
		Do( "wait 0.02" );
		Assert.Equal( Color.white, Hint( 't' ).color );

		Click( Drawn( "TRY AGAIN" ) );
		Type( "guest" );
		Assert.DoesNotContain( Engine.Draws, d => d.text == "OUT OF TIME!" );
		Assert.Equal( "Window", Drawn( "Password Accepted" ).kind );
		Assert.Equal( "ANGST: 0%", LabelStartingWith( "ANGST" ) );
	}

	/// <summary>
	/// Taps Space when tapNow says so, else runs the other command, until the level changes;
	/// returns the last text of the label that starts with score.
	/// </summary>
	static string PlayToTheEnd( string score, Func<bool> tapNow, string otherwise )
	{
		string level = Application.loadedLevelName;
		string label = null;
		for( int step = 0; step < 5000 && Application.loadedLevelName == level; step++ )
		{
			label = LabelStartingWith( score );
			Do( tapNow() ? "tap Space" : otherwise );
		}
		return label;
	}

	[Fact]
	public void BufferPlayedToTheEndStoresTheBufferDelta()
	{
		UnityEngine.Random.seed = 1;
		Program.Start( "buffer" );
		string futility = PlayToTheEnd( "FUTILITY", () => Drawn( "buffer bar" ).rect.width - Drawn( "playback bar" ).rect.width > 49, "wait 0.02" );
		Assert.Equal( "FUTILITY: " + Scoring._futility + "%", futility );
		Assert.InRange( Scoring._futility, 1, 65534 );
	}

	[Fact]
	public void BufferLeftBehindCrashesAndStoresTheMaximum()
	{
		Program.Start( "buffer" );
		Do( "wait 3" );
		Assert.Equal( "FUTILITY: IMMEASUREABLE", LabelStartingWith( "FUTILITY" ) );
		Do( "wait 2" );
		Assert.Equal( 65535, Scoring._futility );
	}

	[Fact]
	public void PowerKeptInTheBandBootsAndStoresWill()
	{
		Program.Start( "power" );
		string will = PlayToTheEnd( "WILL", () => Drawn( "threshold" ).rect.y > 160, "wait 0.1" );
		Assert.Equal( "WILL TO LIVE: " + Scoring._will + "%", will );
		Assert.InRange( Scoring._will, 1, 99 );
	}

	[Fact]
	public void PowerOutsideTheBandDrainsWill()
	{
		Program.Start( "power" );
		// The level's first frame and 50 more, each 0.02 s at 20 a second: 100 - 20.4.
		Do( "wait 1" );
		Assert.Equal( "WILL TO LIVE: 79%", LabelStartingWith( "WILL" ) );
		// The band is drawn where the marker's y counts as inside, from 80 to 200.
		Rect band = Engine.Draws.First( d => d.texture == "threshold" ).rect;
		Assert.Equal( 80, band.y, 3 );
		Assert.Equal( 200, band.y + band.height, 3 );
	}

	/// <summary>
	/// Waits the given seconds, 2.1 by default, for the cable to hang ready, taps Space the given
	/// times half a second apart, and waits until the cable has plugged in or missed.
	/// </summary>
	static void FlyCable( int taps, string wait = "2.1" )
	{
		CableControl cable = GameObject.Find( "cable" ).GetComponent<CableControl>();
		int port = cable.PortNumber;
		Do( "wait " + wait );
		for( int i = 0; i < taps; i++ )
		{
			Do( "tap Space", "wait 0.5" );
		}
		for( int i = 0; i < 250 && cable.PortNumber == port; i++ )
		{
			Do( "wait 0.02" );
		}
	}

	[Fact]
	public void CableRagesAtWrongAndUsedPortsAndStoresItAfterTheLastCable()
	{
		Program.Start( "cable" );
		FlyCable( 2 );
		Assert.Equal( "RAGE: 0%", LabelStartingWith( "RAGE" ) );
		FlyCable( 0 );
		Assert.Equal( "RAGE: 25%", LabelStartingWith( "RAGE" ) );
		Assert.Equal( 2, Engine.Objects.Count( o => o.name == "plugged in(Clone)" ) );
		// One tap this late once sent the cable between the middle and the bottom port.
		FlyCable( 1, "2.8" );
		Assert.Equal( "RAGE: 75%", LabelStartingWith( "RAGE" ) );

		Do( "wait 2.1" );
		Assert.Equal( "menu2Reworking", Application.loadedLevelName );
		Assert.Equal( 75, Scoring._rage );
	}

	static Renderer Card( int n )
	{
		return GameObject.Find( "card" + n ).renderer;
	}

	[Fact]
	public void MemoryMatchesCardsFiveApart()
	{
		Program.Start( "memory" );
		Do( "press card1", "press card7", "wait 1.1" );
		Assert.False( Card( 1 ).enabled || Card( 7 ).enabled );

		Do( "press card1", "press card6", "wait 1.1" );
		Assert.True( Card( 1 ).enabled && Card( 6 ).enabled );
		Assert.Equal( "done", Card( 6 ).material.name );
		Assert.Equal( "done", Card( 1 ).material.name );

		// A card turned up while a pair is still shown is not the pair's.
		Do( "press card2", "press card7", "press card3", "wait 1.1" );
		Assert.Equal( "done", Card( 2 ).material.name );
		Assert.Equal( "face 3", Card( 3 ).material.name );
	}

	[Fact]
	public void MemoryIgnoresDoneCardsAndShowsYouWinAfterFourPairs()
	{
		Program.Start( "memory" );
		Do( "press card1", "press card6", "wait 1.1" );
		MemoryBoard board = GameObject.Find( "board" ).GetComponent<MemoryBoard>();
		int clicks = board.totalClicks;
		Do( "press card6" );
		Assert.Equal( clicks, board.totalClicks );
		Do( "press card2", "press card7", "wait 1.1" );
		Do( "press card3", "press card8", "wait 1.1" );
		Assert.Null( GameObject.Find( "youWin" ) );
		Do( "press card4", "press card9", "wait 1.1" );
		Assert.Equal( "done", Card( 9 ).material.name );

		Do( "press youWin" );
		Assert.Equal( "menu2Reworking", Application.loadedLevelName );
	}

	[Fact]
	public void CountDownRunningOutCostsFutilityAndWill()
	{
		Program.Start( "memory" );
		Do( "wait 59.9" );
		Assert.Equal( "memory", Application.loadedLevelName );
		Do( "wait 0.1" );
		Assert.Equal( "menu2Reworking", Application.loadedLevelName );
		Assert.Equal( 553, Scoring._futility );
		Assert.Equal( 100 - 553, Scoring._will );
	}

	static Vector3 Tile( int n )
	{
		return Engine.Objects.Single( o => o.renderer != null && o.renderer.material.name == "tile " + n ).transform.position;
	}

	/// <summary>
	/// This seed's shuffle leaves tiles 8 and 9 swapped: 9 at (2, 1), 8 at (2, 2), seen from (1, 1).
	/// </summary>
	[Fact]
	public void PuzzleSwapsNineWithANeighbourOnlyAndWinsWhenSolved()
	{
		UnityEngine.Random.seed = 862;
		Program.Start( "puzzle" );
		Do( "wait 0.02" );
		Assert.Equal( new Vector3( 2, 1, 0 ), Tile( 9 ) );

		Do( "click 500 300", "click 300 400" );
		Assert.Equal( new Vector3( 2, 1, 0 ), Tile( 9 ) );
		Assert.Equal( new Vector3( 0, 0, 0 ), Tile( 1 ) );
		Assert.Null( GameObject.Find( "youWin" ) );

		// Once 9 has moved to (1, 1), the tile at (2, 0) beside its old spot is not beside it.
		Do( "click 500 300", "click 400 300", "click 500 400" );
		Assert.Equal( new Vector3( 1, 1, 0 ), Tile( 9 ) );
		Do( "click 500 300", "click 500 200", "wait 0.1" );
		Assert.Equal( new Vector3( 2, 2, 0 ), Tile( 9 ) );
		Assert.NotNull( GameObject.Find( "youWin" ) );
		Assert.Equal( 53, Scoring._futility );
	}

	/// <summary>
	/// This seed's swaps alone leave a board that can't be solved. Listed by spot 3x + y, tiles 1 to
	/// 8 of a board that can be solved stand in the wrong order an even number of times.
	/// </summary>
	[Fact]
	public void PuzzleShufflesOnlyToBoardsThatCanBeSolved()
	{
		UnityEngine.Random.seed = 3;
		Program.Start( "puzzle" );
		Do( "wait 0.02" );
		int[] bySpot = new int[9];
		for( int n = 1; n <= 9; n++ )
		{
			bySpot[(int)Tile( n ).x * 3 + (int)Tile( n ).y] = n;
		}
		int[] tiles = bySpot.Where( n => n != 9 ).ToArray();
		int wrongOrder = 0;
		for( int a = 0; a < tiles.Length; a++ )
		{
			wrongOrder += tiles.Skip( a + 1 ).Count( b => b < tiles[a] );
		}
		Assert.Equal( 0, wrongOrder % 2 );
	}

	[Fact]
	public void WalkBuddyFacesTheHeroStopsAtItsDistanceAndHeroTurnsToTheAxes()
	{
		Program.Start( "walk" );
		Transform hero = GameObject.Find( "hero" ).transform;
		Transform buddy = GameObject.Find( "buddy" ).transform;
		Do( "wait 0.4" );
		Assert.True( Vector3.Distance( buddy.forward, new Vector3( -1, 0, 0 ) ) < 0.01f );
		Assert.True( Vector3.Distance( hero.position, buddy.position ) > 3 );
		Do( "wait 3.6" );
		Assert.InRange( Vector3.Distance( hero.position, buddy.position ), 1.99f, 2.02f );

		Do( "axis Horizontal2 -1", "wait 1" );
		Assert.True( Vector3.Distance( hero.forward, new Vector3( -1, 0, 0 ) ) < 0.01f );
		Do( "axis Horizontal2 0", "axis Vertical2 1", "wait 1" );
		Assert.True( Vector3.Distance( hero.forward, new Vector3( 0, 0, 1 ) ) < 0.01f );
	}

	[Fact]
	public void WalkersJumpAndLand()
	{
		Program.Start( "walk" );
		Do( "wait 0.5", "down Space", "wait 0.1" );
		Assert.True( GameObject.Find( "hero" ).transform.position.y > 0.1f );
		Assert.True( GameObject.Find( "buddy" ).transform.position.y > 0.1f );
		Do( "up Space", "wait 3" );
		Assert.Equal( 0, GameObject.Find( "hero" ).transform.position.y );
	}

	[Fact]
	public void FlappSpaceLiftsTheCableAndTheCameraFollows()
	{
		Program.Start( "flapp" );
		Do( "tap Space", "wait 0.3" );
		float height = GameObject.Find( "cable" ).transform.position.y;
		Assert.True( height > 1 );
		Assert.InRange( Camera.main.transform.position.y, height - 0.2f, height );
	}
}
