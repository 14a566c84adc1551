// Stand-in for the Unity engine's immediate-mode GUI. Nothing is rendered: each pass's draws are
// kept for the host to print, and a click that the host gives goes to the first Button drawn under
// it in the next pass. Written for this project from the scripts' calls; not the engine's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft
	}

	public enum FontStyle
	{
		Normal,
		Bold
	}

	public enum EventType
	{
		Layout,
		Repaint
	}

	/// <summary>
	/// What the OnGUI pass is for: the pass without the click in a frame with one only lays out, and
	/// the frame's last pass, whose draws are kept, repaints.
	/// </summary>
	public class Event
	{
		public static Event current { get; } = new Event();
		public EventType type;
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public FontStyle fontStyle;
		public GUIStyleState normal = new GUIStyleState();

		internal GUIStyle() { }

		public GUIStyle( GUIStyle other )
		{
			alignment = other.alignment;
			fontStyle = other.fontStyle;
			normal.textColor = other.normal.textColor;
		}
	}

	public class GUISkin
	{
		public GUIStyle box = new GUIStyle();
	}

	public static class GUI
	{
		public delegate void WindowFunction( int id );

		/// <summary>
		/// One control drawn in a pass; rect is on the screen, from the top left.
		/// </summary>
		public struct Draw
		{
			public string kind;
			public string text;
			public Rect rect;
			public Color color;
			public string texture;

			public override string ToString()
			{
				return kind + ( text == null ? "" : " \"" + text + "\"" ) + " " + rect + " " + color + ( texture == null ? "" : " " + texture );
			}
		}

		public static Color backgroundColor { get; set; }
		public static GUISkin skin { get; } = new GUISkin();

		internal static List<Draw> last = new List<Draw>();
		static List<Draw> draws = new List<Draw>();
		internal static Vector2? pendingClick;
		static Vector2? click;
		static Vector2 origin;
		static bool inWindow;
		static bool modalDrawn;
		static bool modalShown;

		public static void Label( Rect position, string text ) { Add( "Label", position, text, null ); }
		public static void Box( Rect position, string text, GUIStyle style ) { Add( "Box", position, text, null ); }
		public static void DrawTexture( Rect position, Texture image ) { Add( "Texture", position, null, image ); }

		/// <summary>
		/// True once, in the pass after a click on it. While the frame's GUI draws a modal window,
		/// only buttons in a window take clicks.
		/// </summary>
		public static bool Button( Rect position, string text )
		{
			Rect onScreen = Add( "Button", position, text, null );
			if( click == null || ( modalShown && !inWindow ) || !onScreen.Contains( click.Value ) )
			{
				return false;
			}
			click = null;
			return true;
		}

		/// <summary>
		/// Draws the window and calls func for its controls, placed relative to the window.
		/// </summary>
		public static Rect ModalWindow( int id, Rect clientRect, WindowFunction func, string text )
		{
			Add( "Window", clientRect, text, null );
			modalDrawn = true;
			origin = new Vector2( clientRect.x, clientRect.y );
			inWindow = true;
			func( id );
			inWindow = false;
			origin = new Vector2( 0, 0 );
			return clientRect;
		}

		static Rect Add( string kind, Rect position, string text, Texture image )
		{
			Rect onScreen = new Rect( position.x + origin.x, position.y + origin.y, position.width, position.height );
			draws.Add( new Draw { kind = kind, text = text, rect = onScreen, color = backgroundColor, texture = image == null ? null : image.name } );
			return onScreen;
		}

		/// <summary>
		/// A pass without the click only finds whether a modal window is drawn.
		/// </summary>
		internal static void BeginPass( bool withClick )
		{
			draws = new List<Draw>();
			click = withClick ? pendingClick : null;
			pendingClick = withClick ? null : pendingClick;
			modalDrawn = false;
			Event.current.type = withClick ? EventType.Repaint : EventType.Layout;
		}

		internal static void EndPass()
		{
			last = draws;
			modalShown = modalDrawn;
		}

		internal static void Reset()
		{
			last = new List<Draw>();
			pendingClick = null;
			modalShown = false;
		}
	}
}
