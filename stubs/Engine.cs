// Stand-in for the Unity engine's player: the frame loop, coroutines and the build list of levels,
// with Application, Time, Screen, Debug and WaitForSeconds, and the host's side of it (Engine).
// Written for this project from the scripts' calls; not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// The host's handle on the stand-in. One frame is 0.02 s of game time: Awake for new
	/// behaviours, then Start, Update, coroutines, a 2D physics step and one OnGUI pass (two in a
	/// frame with a click), and last the level load that Application.LoadLevel asked for. Only
	/// active objects take part.
	/// </summary>
	public static class Engine
	{
		const float FrameTime = 0.02f;

		internal class Coroutine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public int frame;
			public double until;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		internal static int pendingLevel = -1;
		static int frameCount;
		static double clock;
		static double levelClock;

		/// <summary>
		/// Starts afresh: no objects, levels, coroutines, input, GUI draws or time.
		/// </summary>
		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			levels.Clear();
			pendingLevel = -1;
			frameCount = 0;
			clock = levelClock = 0;
			Time.time = Time.timeSinceLevelLoad = Time.deltaTime = 0;
			Time.timeScale = 1;
			Application.loadedLevelName = null;
			Input.Reset();
			GUI.Reset();
			Physics2D.touching.Clear();
		}

		/// <summary>
		/// Adds a level to the build list; build creates its objects when it loads.
		/// </summary>
		public static void AddLevel( string name, Action build )
		{
			levels.Add( new KeyValuePair<string, Action>( name, build ) );
		}

		/// <summary>
		/// The active objects in the scene, in the order they were made.
		/// </summary>
		public static List<GameObject> Objects { get { return objects.FindAll( o => o.active ); } }

		/// <summary>
		/// The last OnGUI pass's draws.
		/// </summary>
		public static List<GUI.Draw> Draws { get { return GUI.last; } }

		/// <summary>
		/// An object kept out of the scene, for Instantiate to copy.
		/// </summary>
		public static GameObject Prefab( string name )
		{
			GameObject prefab = new GameObject( name );
			objects.Remove( prefab );
			return prefab;
		}

		public static void Press( KeyCode key )
		{
			Input.held.Add( key );
			Input.pressed.Add( key );
		}

		public static void Release( KeyCode key )
		{
			Input.held.Remove( key );
		}

		public static void SetAxis( string name, float value )
		{
			Input.axes[name] = value;
		}

		public static void SetTouches( params Touch[] touches )
		{
			Input.touches = touches;
		}

		/// <summary>
		/// Moves the mouse to the screen point (x, y), counted from the top left as GUI rects are,
		/// and gives the next OnGUI pass a click there.
		/// </summary>
		public static void Click( float x, float y )
		{
			Input.mousePosition = new Vector3( x, Screen.height - y, 0 );
			GUI.pendingClick = new Vector2( x, y );
		}

		public static void Run( float seconds )
		{
			for( int i = (int)Math.Round( seconds / FrameTime ); i > 0; i-- )
			{
				Frame();
			}
		}

		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			clock += Time.deltaTime;
			levelClock += Time.deltaTime;
			Time.time = (float)clock;
			Time.timeSinceLevelLoad = (float)levelClock;
			Input.NextFrame();

			List<MonoBehaviour> behaviours = Behaviours();
			behaviours.ForEach( Wake );
			behaviours.ForEach( Begin );
			foreach( MonoBehaviour behaviour in Behaviours() )
			{
				Begin( behaviour );
				if( behaviour.gameObject.active )
				{
					behaviour.Call( "Update" );
				}
			}

			foreach( Coroutine c in coroutines.ToArray() )
			{
				if( coroutines.Contains( c ) && c.owner.gameObject.active && frameCount > c.frame && clock >= c.until )
				{
					Step( c );
				}
			}

			Physics2D.Step();

			// In a frame with a click, a first pass without it finds whether a modal window is drawn.
			for( int pass = GUI.pendingClick == null ? 1 : 0; pass < 2; pass++ )
			{
				GUI.BeginPass( pass == 1 );
				foreach( MonoBehaviour behaviour in Behaviours() )
				{
					if( behaviour.started && behaviour.gameObject.active )
					{
						GUI.backgroundColor = Color.white;
						behaviour.Call( "OnGUI" );
					}
				}
				GUI.EndPass();
			}

			if( pendingLevel >= 0 )
			{
				Load();
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			return Objects.SelectMany( o => o.components.OfType<MonoBehaviour>() ).ToList();
		}

		static void Wake( MonoBehaviour behaviour )
		{
			if( !behaviour.awoken )
			{
				behaviour.awoken = true;
				behaviour.Call( "Awake" );
			}
		}

		/// <summary>
		/// Awake if it has not run, then Start, once, for a behaviour whose object is active.
		/// </summary>
		static void Begin( MonoBehaviour behaviour )
		{
			if( !behaviour.gameObject.active || behaviour.started )
			{
				return;
			}
			Wake( behaviour );
			behaviour.started = true;
			behaviour.Call( "Start" );
		}

		/// <summary>
		/// Every object that DontDestroyOnLoad did not keep is destroyed with its coroutines, the
		/// level clock restarts, and the level builds its objects.
		/// </summary>
		static void Load()
		{
			int index = pendingLevel;
			pendingLevel = -1;
			objects.RemoveAll( o => !o.kept );
			coroutines.RemoveAll( c => !c.owner.gameObject.kept );
			levelClock = 0;
			Time.timeSinceLevelLoad = 0;
			Application.loadedLevelName = levels[index].Key;
			Debug.Log( "Loaded level " + index + ": " + levels[index].Key );
			levels[index].Value();
		}

		internal static void StartCoroutine( MonoBehaviour owner, IEnumerator body, string name )
		{
			Coroutine c = new Coroutine { owner = owner, name = name, body = body };
			coroutines.Add( c );
			Step( c );
		}

		/// <summary>
		/// Runs the coroutine to its next yield: null waits a frame, WaitForSeconds its time.
		/// </summary>
		static void Step( Coroutine c )
		{
			bool more;
			try
			{
				more = c.body.MoveNext();
			}
			catch( Exception e )
			{
				Console.Error.WriteLine( e );
				more = false;
			}
			if( !more )
			{
				coroutines.Remove( c );
				return;
			}
			WaitForSeconds wait = c.body.Current as WaitForSeconds;
			c.frame = frameCount;
			c.until = wait == null ? 0 : clock + wait.seconds;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// The level loads at the end of the frame; one that is not in the build list logs an error
		/// and nothing changes.
		/// </summary>
		public static void LoadLevel( int index )
		{
			if( index >= 0 && index < Engine.levels.Count )
			{
				Engine.pendingLevel = index;
			}
			else
			{
				Console.Error.WriteLine( "Level " + index + " is not in the build list and can't be loaded." );
			}
		}

		public static void LoadLevel( string name )
		{
			int index = Engine.levels.FindIndex( level => level.Key == name );
			if( index < 0 )
			{
				Console.Error.WriteLine( "Level '" + name + "' is not in the build list and can't be loaded." );
				return;
			}
			LoadLevel( index );
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Screen
	{
		public static bool lockCursor { get; set; }
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}

	public static class Debug
	{
		public static void Log( object message )
		{
			Console.WriteLine( message );
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds( float seconds )
		{
			this.seconds = seconds;
		}
	}
}
