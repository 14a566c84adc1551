// Stand-in for the Unity engine's objects and components, written for this project from the
// scripts' calls; not the engine's code. Texture, Material and Sprite are blank named placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Copies original (a GameObject, usually a prefab kept out of the scene) into a new active
		/// scene object, each component with its field values.
		/// </summary>
		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation )
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject( source.name + "(Clone)" );
			copy.tag = source.tag;
			foreach( Component component in source.components )
			{
				Component clone = component is Transform ? copy.transform : copy.Attach( component.GetType() );
				for( Type t = component.GetType(); t != typeof( Component ) && t != typeof( MonoBehaviour ); t = t.BaseType )
				{
					foreach( FieldInfo field in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
					{
						field.SetValue( clone, field.GetValue( component ) );
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Keeps the object when the next level loads.
		/// </summary>
		public static void DontDestroyOnLoad( Object target )
		{
			( (GameObject)target ).kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();

		/// <summary>
		/// A new object is active, has a Transform and is in the scene.
		/// </summary>
		public GameObject( string name )
		{
			this.name = name;
			Attach( typeof( Transform ) );
			Engine.objects.Add( this );
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public bool activeSelf { get { return active; } }

		public void SetActive( bool value )
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent( typeof( T ) );
		}

		/// <summary>
		/// Adds first each component that the type's [RequireComponent] names and the object lacks.
		/// </summary>
		public Component AddComponent( Type type )
		{
			foreach( RequireComponent required in type.GetCustomAttributes( typeof( RequireComponent ), true ) )
			{
				if( GetComponent( required.type ) == null )
				{
					AddComponent( required.type );
				}
			}
			return Attach( type );
		}

		internal Component Attach( Type type )
		{
			Component component = (Component)Activator.CreateInstance( type, true );
			component.gameObject = this;
			components.Add( component );
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent( typeof( T ) );
		}

		/// <summary>
		/// The first component of the type or of a type derived from it, or null.
		/// </summary>
		public Component GetComponent( Type type )
		{
			return components.Find( type.IsInstanceOfType );
		}

		/// <summary>
		/// Calls the method of that name, whatever its access, on each behaviour of the object.
		/// </summary>
		public void SendMessage( string methodName, object value = null )
		{
			foreach( MonoBehaviour behaviour in components.ToArray().OfType<MonoBehaviour>() )
			{
				behaviour.Call( methodName, value );
			}
		}

		public static GameObject Find( string name )
		{
			return Engine.Objects.Find( o => o.name == name );
		}

		public static GameObject FindGameObjectWithTag( string tag )
		{
			return Engine.Objects.Find( o => o.tag == tag );
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent( Type type ) { return gameObject.GetComponent( type ); }
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
	}

	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
	public class RequireComponent : Attribute
	{
		internal readonly Type type;

		public RequireComponent( Type type )
		{
			this.type = type;
		}
	}

	/// <summary>
	/// A script. The engine calls its Awake, Start, Update and OnGUI, whatever their access.
	/// </summary>
	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;

		/// <summary>
		/// Calls the named method if the script has one; an exception in it is logged and the game
		/// goes on, as in the engine.
		/// </summary>
		internal object Call( string methodName, object value = null )
		{
			MethodInfo method = Method( methodName );
			if( method == null )
			{
				return null;
			}
			try
			{
				return method.Invoke( this, method.GetParameters().Length == 0 ? null : new[] { value } );
			}
			catch( TargetInvocationException e )
			{
				Console.Error.WriteLine( e.InnerException );
				return null;
			}
		}

		MethodInfo Method( string methodName )
		{
			for( Type t = GetType(); t != typeof( MonoBehaviour ); t = t.BaseType )
			{
				MethodInfo method = t.GetMethod( methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );
				if( method != null )
				{
					return method;
				}
			}
			return null;
		}

		public void StartCoroutine( IEnumerator routine )
		{
			Engine.StartCoroutine( this, routine, null );
		}

		public void StartCoroutine( string methodName )
		{
			Engine.StartCoroutine( this, (IEnumerator)Call( methodName ), methodName );
		}

		public void StopCoroutine( string methodName )
		{
			Engine.coroutines.RemoveAll( c => c.owner == this && c.name == methodName );
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public string sortingLayerName = "Default";
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	/// <summary>
	/// ScreenToWorldPoint is a plain orthographic mapping: 100 screen pixels a world unit, the
	/// screen's centre on the camera's position, screen y upwards; the camera's rotation is ignored.
	/// </summary>
	public class Camera : Component
	{
		/// <summary>
		/// The active camera tagged MainCamera, or null.
		/// </summary>
		public static Camera main
		{
			get
			{
				GameObject tagged = GameObject.FindGameObjectWithTag( "MainCamera" );
				return tagged == null ? null : tagged.GetComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint( Vector3 position )
		{
			Vector3 centre = transform.position;
			return new Vector3( centre.x + ( position.x - Screen.width / 2 ) / 100f, centre.y + ( position.y - Screen.height / 2 ) / 100f, centre.z + position.z );
		}
	}

	public class Texture : Object
	{
		public Texture( string name ) { this.name = name; }
	}

	public class Material : Object
	{
		public Material( string name ) { this.name = name; }
	}

	public class Sprite : Object
	{
		public Sprite( string name ) { this.name = name; }
	}
}
