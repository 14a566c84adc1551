// The host's part of the game, on the engine stand-in in stubs/: builds each level's objects in
// code, as the engine's scenes would, and turns typed commands into keyboard, mouse and screen.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Index i here, the builder at the same index in scenes, and the build-list index that Start
	/// gives all match, so the LevelLoad.levelNumber values set below (i in Menu, 1 in YouWin)
	/// depend on this order; index 1 is the menu.
	/// </summary>
	static readonly string[] levels = { "intro", "menu2Reworking", "wifi", "buffer", "power", "cable", "memory", "puzzle", "walk", "flapp", "ending" };
	static readonly Action[] scenes = { Intro, Menu, Wifi, Buffer, Power, Cable, Memory, Puzzle, Walk, Flapp, Ending };

	public static void Main( string[] args )
	{
		// With no argument the level at index 0, "intro", loads.
		Start( args.Length > 0 ? args[0] : "0" );
		// Each line of standard input is one command, until the input ends and Main returns.
		for( string line; ( line = Console.ReadLine() ) != null; )
		{
			Command( line );
		}
	}

	/// <summary>
	/// A fresh engine with the scoring object and the build list, then the level named (a name or
	/// an index) loads.
	/// </summary>
	public static void Start( string level )
	{
		// Reset has to come first: it clears the objects and the build list, so anything made or
		// added before it would be lost.
		Engine.Reset();
		GameObject scoring = new GameObject( "scoring" );
		scoring.tag = "SCORING";
		scoring.AddComponent<ScoringBehavior>();
		for( int i = 0; i < levels.Length; i++ )
		{
			Engine.AddLevel( levels[i], scenes[i] );
		}
		int index;
		// A number is taken as a build index and anything else as a name: "3" loads "buffer" and
		// "power" loads index 4. An index or name not in the list only logs an error, so no level
		// loads.
		if( int.TryParse( level, out index ) )
		{
			Application.LoadLevel( index );
		}
		else
		{
			Application.LoadLevel( level );
		}
		// The frame that loads the level, then its first frame.
		Engine.Frame();
		Engine.Frame();
	}

	public static void Command( string line )
	{
		// words[0] is the command and rest is the whole remainder, trimmed, so a key or object
		// name with spaces stays in one piece. Words split on single spaces, so "wait  1" gives an
		// empty words[1] and is reported as unreadable.
		string[] words = line.Trim().Split( ' ' );
		string rest = line.Trim().Substring( words[0].Length ).Trim();
		try
		{
			switch( words[0] )
			{
			// Seconds become 0.02 s frames, rounded: "wait 1" runs 50 frames and "wait 0.005" runs
			// none.
			case "wait": Engine.Run( Number( words[1] ) ); break;
			// down and up hold and free a key without running a frame; tap runs one frame with the
			// key held.
			case "down": Engine.Press( Key( rest ) ); break;
			case "up": Engine.Release( Key( rest ) ); break;
			case "tap": Tap( Key( rest ) ); break;
			case "axis": Engine.SetAxis( words[1], Number( words[2] ) ); break;
			case "click":
				// The click is queued for the next OnGUI pass and Mouse0 is held through that same
				// single frame, so GUI buttons and mouse-button reads see the click together.
				Engine.Click( Number( words[1] ), Number( words[2] ) );
				Tap( KeyCode.Mouse0 );
				break;
			case "press": Press( rest ); break;
			case "show": Show(); break;
			case "": break;
			default: Console.WriteLine( "Unknown command: " + line.Trim() ); break;
			}
		}
		catch( Exception e ) when( e is FormatException || e is ArgumentException || e is IndexOutOfRangeException )
		{
			// Only a missing word (IndexOutOfRangeException), a bad number (FormatException) or an
			// unknown key (ArgumentException) is caught here; any other exception leaves Command.
			Console.WriteLine( "Can't read: " + line.Trim() );
		}
	}

	/// <summary>
	/// Invariant culture, so "0.5" reads as one half whatever the machine's locale.
	/// </summary>
	static float Number( string word ) { return float.Parse( word, CultureInfo.InvariantCulture ); }
	/// <summary>
	/// Names match ignoring case, so "space" and "Space" both give KeyCode.Space; an unknown name
	/// throws ArgumentException and the line is reported.
	/// </summary>
	static KeyCode Key( string word ) { return (KeyCode)Enum.Parse( typeof( KeyCode ), word, true ); }

	/// <summary>
	/// Held for one frame.
	/// </summary>
	static void Tap( KeyCode key )
	{
		// Press also marks the key as newly pressed, and the frame turns that into a key-down, so
		// GetKey and GetKeyDown are both true in it; Release after the frame leaves nothing held.
		Engine.Press( key );
		Engine.Frame();
		Engine.Release( key );
	}

	/// <summary>
	/// A click on the object: the engine's OnMouseDown and NGUI's OnClick, then a frame.
	/// </summary>
	static void Press( string name )
	{
		GameObject target = GameObject.Find( name );
		if( target == null )
		{
			Console.WriteLine( "No active object named " + name );
			return;
		}
		target.SendMessage( "OnMouseDown" );
		target.SendMessage( "OnClick" );
		Engine.Frame();
	}

	static void Show()
	{
		foreach( GUI.Draw draw in Engine.Draws )
		{
			// Null characters in a draw's text print as underscores so they stay visible on the
			// console.
			Console.WriteLine( draw.ToString().Replace( '\0', '_' ) );
		}
		// Only active objects are listed; prefabs are kept out of the scene and never appear.
		foreach( GameObject o in Engine.Objects )
		{
			string line = o.name + " at " + o.transform.position + " facing " + o.transform.forward;
			Renderer renderer = o.renderer;
			if( renderer != null )
			{
				SpriteRenderer sprite = renderer as SpriteRenderer;
				// A sprite renderer is named by its sprite and any other renderer by its material;
				// with neither set, only shown or hidden is printed.
				UnityEngine.Object look = sprite != null ? sprite.sprite : renderer.material;
				line += ( renderer.enabled ? ", shown " : ", hidden " ) + ( look == null ? "" : look.name );
			}
			UILabel label = o.GetComponent<UILabel>();
			if( label != null )
			{
				line += ", text \"" + label.text + "\"";
			}
			Console.WriteLine( line );
		}
	}

	static T Make<T>( string name, float x = 0, float y = 0 ) where T : Component
	{
		// Each call makes a new object at (x, y, 0) with one component of type T and returns that
		// component; callers reach the object through gameObject.
		GameObject made = new GameObject( name );
		made.transform.position = new Vector3( x, y, 0 );
		return made.AddComponent<T>();
	}

	static Camera MainCamera( float x, float y )
	{
		Camera camera = Make<Camera>( "camera", x, y );
		// Tagged so that anything that looks up the main camera by its tag finds this one.
		camera.gameObject.tag = "MainCamera";
		return camera;
	}

	static void Intro()
	{
		Make<desktop>( "desktop" );
		Make<PlaneGUI>( "planeGUI" );
		Make<test>( "test" ).gameObject.AddComponent<Collider>();
		Make<TimeToLevelLoad2>( "timer" );
	}

	/// <summary>
	/// The four score labels, a button for each other level, and the start, disconnect, click
	/// and change buttons.
	/// </summary>
	static void Menu()
	{
		Make<UILabel>( "rage" ).gameObject.AddComponent<RageUpdate>();
		Make<UILabel>( "angst" ).gameObject.AddComponent<AngstUpdate>();
		Make<UILabel>( "futility" ).gameObject.AddComponent<FutilityUpdate>();
		Make<UILabel>( "will" ).gameObject.AddComponent<WillUpdate>();
		for( int i = 0; i < levels.Length; i++ )
		{
			// Index 1 is this menu, so it gets no button: ten LevelLoad buttons, each named after
			// its level and set to its build index, so "wifi" gets 2.
			if( i != 1 )
			{
				Make<LevelLoad>( levels[i] ).levelNumber = i;
			}
		}
		Disconnect disconnect = Make<Disconnect>( "disconnect" );
		// The disconnect button starts inactive, so it takes no part in frames; the start button
		// holds it in activateMe.
		disconnect.gameObject.SetActive( false );
		Make<StartMenu>( "start" ).activateMe = disconnect.gameObject;
		Make<ButtonClick>( "button" );
		Make<ChangeLevel>( "change" );
	}

	static void Wifi()
	{
		SSIDContainer networks = Make<SSIDContainer>( "networks" );
		// names, passwords and hints are parallel: network i uses passwords[i] and hints[i].
		networks.names = new[] { "CoffeeShop", "Neighbour", "Guest WiFi" };
		networks.passwords = new[] { "latte", "let me in", "guest" };
		networks.hints = new[] { "ettal", "ni tel me", "stegu" };
		MainGameBehavior game = Make<MainGameBehavior>( "wifi" );
		game.SSIDList = networks;
		game.TimeLimit = 60;
		game.BackgroundTex = new Texture( "desktop" );
		game.PasswordBackgroundTex = new Texture( "password dialog" );
	}

	static void Buffer()
	{
		BufferMinigameBehavior game = Make<BufferMinigameBehavior>( "video" );
		game.PlayBarWidthMax = 492;
		game.BufferBarIncreaseRateMin = 0.08f;
		game.BufferBarIncreaseRateMax = 0.12f;
		game.PlayBarTapIncreaseRate = 0.3f;
		game.PlayBarTapDecreaseRate = -0.005f;
		game.BufferingDuration = 1;
		game.VideoPlayerBackground = new Texture( "video player" );
		game.PlaybackTex = new Texture( "playback bar" );
		game.BufferTex = new Texture( "buffer bar" );
		game.PlaybackCircleTex = new Texture( "playback circle" );
		game.NoiseTex = new[] { new Texture( "noise 1" ), new Texture( "noise 2" ), new Texture( "noise 3" ) };
	}

	static void Power()
	{
		PowerMinigameBehavior game = Make<PowerMinigameBehavior>( "power" );
		game.PowerBarHeight = 400;
		game.ThresholdHeight = 20;
		game.ThresholdPercentMin = 0.5f;
		game.ThresholdPercentMax = 0.8f;
		game.PlayBarTapIncreaseRate = 1;
		game.PlayBarTapDecreaseRate = -0.5f;
		game.TapBarFlatIncrease = 0.05f;
		game.LoadingRate = 0.2f;
		game.PowerBarTex = new Texture( "power bar" );
		game.ThresholdTex = new Texture( "threshold" );
		game.HandTex = new Texture( "hand" );
		game.LoadingBarTex = new Texture( "loading bar" );
		game.LoadingBarColor = new Texture( "loading colour" );
		game.PowerButtonTex = new Texture( "power button" );
		game.PowerButtonDownTex = new Texture( "power button down" );
	}

	/// <summary>
	/// The cable starts at the origin and drifts right; port i takes cable i. The ports' catch
	/// areas meet, so a cable that falls to x = 2 between the top and the bottom port reaches one.
	/// </summary>
	static void Cable()
	{
		float[] heights = { 1.5f, -0.25f, -2 };
		for( int i = 0; i < heights.Length; i++ )
		{
			// Ports stand at x = 2, 1.75 apart in height; a 0.75 socket plus the cable's 0.25
			// radius reaches 1 from each centre, so the reaches of neighbouring ports overlap.
			PortBehavior port = Make<PortBehavior>( "port" + i, 2, heights[i] );
			port.PortNumber = i;
			Collider2D socket = port.gameObject.AddComponent<Collider2D>();
			socket.isTrigger = true;
			socket.radius = 0.75f;
		}
		// A prefab is kept out of the scene, so it gets no frames and is not shown; CableControl
		// is given it to copy.
		GameObject pluggedIn = Engine.Prefab( "plugged in" );
		pluggedIn.AddComponent<SpriteRenderer>();
		CableControl cable = Make<CableControl>( "cable" );
		cable.gameObject.AddComponent<Rigidbody2D>().mass = 10;
		cable.gameObject.AddComponent<Collider2D>().radius = 0.25f;
		cable.gameObject.AddComponent<SpriteRenderer>();
		cable.Sprites = new[] { new Sprite( "red cable" ), new Sprite( "green cable" ), new Sprite( "blue cable" ) };
		cable.PluggedInPrefab = pluggedIn;
	}

	/// <summary>
	/// Cards 1 to 5 in the top row, 6 to 10 below; card n and card n+5 share a face.
	/// </summary>
	static void Memory()
	{
		MemoryBoard board = Make<MemoryBoard>( "board" );
		Material done = new Material( "done" );
		for( int n = 1; n <= 10; n++ )
		{
			// Five columns 2 apart in two rows: card 7 goes to x = (7 - 1) % 5 * 2 = 2, y = -1,
			// under card 2.
			Card card = Make<Card>( "card" + n, ( n - 1 ) % 5 * 2, n <= 5 ? 1 : -1 );
			card.memoryBoard = board.gameObject;
			card.cardNumber = n;
			card.cardDoneMaterial = done;
			// Card 7's face is (7 - 1) % 5 + 1 = 2, the same as card 2's, which makes the pairs.
			card.gameObject.AddComponent<Renderer>().material = new Material( "face " + ( ( n - 1 ) % 5 + 1 ) );
			card.gameObject.AddComponent<Collider>();
		}
		board.youWin = YouWin();
		Countdown( 60 );
	}

	/// <summary>
	/// Tiles 1 cube apart from the origin, seen by a camera at (1, 1); each material names the tile
	/// that board gives it.
	/// </summary>
	static void Puzzle()
	{
		GameObject cube = Engine.Prefab( "cube" );
		cube.AddComponent<PrototypeCube>();
		cube.AddComponent<Renderer>().material = new Material( "tile 9" );
		GameObject spot = Engine.Prefab( "spot" );
		spot.AddComponent<GridSpot>();
		board puzzle = Make<board>( "board" );
		puzzle.cubeSize = 1;
		puzzle.numRows = 3;
		puzzle.numCollumns = 3;
		puzzle.prototypeCube = cube;
		puzzle.gridSpot = spot;
		puzzle.cam = MainCamera( 1, 1 );
		string[] tiles = { "3", "2", "1", "6", "5", "4", "8", "7", "9" };
		for( int i = 0; i < tiles.Length; i++ )
		{
			// tiles[i] goes to the field named mat(i + 1): mat1 gets tile 3 and mat9 tile 9. board
			// needs public fields mat1 to mat9, or GetField returns null and SetValue throws.
			typeof( board ).GetField( "mat" + ( i + 1 ) ).SetValue( puzzle, new Material( "tile " + tiles[i] ) );
		}
		puzzle.youWin = YouWin();
		Countdown( 120 );
	}

	static GameObject YouWin()
	{
		// Level 1 is the menu. The object starts inactive, so it takes no part in frames, and is
		// returned for the board to hold.
		LevelLoad toMenu = Make<LevelLoad>( "youWin" );
		toMenu.levelNumber = 1;
		toMenu.gameObject.SetActive( false );
		return toMenu.gameObject;
	}

	static void Countdown( float seconds )
	{
		CountDown countDown = Make<CountDown>( "countdown" );
		countDown.timer = seconds;
		// The countdown's label is a separate UILabel object, timeLabel.
		countDown.label = Make<UILabel>( "timeLabel" );
	}

	static void Walk()
	{
		MainCamera( 0, 0 );
		// The hero starts at x = 0 and the buddy at x = 5, told to keep 2 from the hero.
		GameObject hero = Walker( "hero", 0 );
		hero.AddComponent<AimLookCharacterController>();
		Follower buddy = Walker( "buddy", 5 ).AddComponent<Follower>();
		buddy.desiredDistance = 2;
		buddy.target = hero;
	}

	static GameObject Walker( string name, float x )
	{
		// Each walker is a CharacterController object with a velocity tracker and a motor; the
		// caller adds whatever steers it.
		GameObject walker = Make<CharacterController>( name, x ).gameObject;
		walker.AddComponent<AlignmentTracker>();
		walker.AddComponent<NormalCharacterMotor>();
		return walker;
	}

	static void Flapp()
	{
		Camera camera = MainCamera( 0, 0 );
		FlappCableBehavior cable = Make<FlappCableBehavior>( "cable" );
		cable.gameObject.AddComponent<Rigidbody2D>();
		cable.MainCamera = camera;
	}

	static void Ending()
	{
		Make<TimeToLevelLoad>( "ending" );
	}
}
