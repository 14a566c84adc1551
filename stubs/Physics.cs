// Stand-in for the Unity engine's 2D physics (Rigidbody2D, circle colliders and their triggers)
// and CharacterController. Written for this project from the scripts' calls; not the engine's
// code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public float mass = 1;
		public float gravityScale = 1;
		internal Vector2 force;

		/// <summary>
		/// The force acts over the next physics step: velocity change = force * frame time / mass.
		/// </summary>
		public void AddForce( Vector2 added )
		{
			force = new Vector2( force.x + added.x, force.y + added.y );
		}
	}

	/// <summary>
	/// A circle of the given radius about the object's position.
	/// </summary>
	public class Collider2D : Component
	{
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public enum CollisionFlags
	{
		None = 0,
		CollidedBelow = 4
	}

	/// <summary>
	/// Moves its object; the only ground is a flat floor at y = 0.
	/// </summary>
	public class CharacterController : Component
	{
		public Vector3 velocity { get; private set; }

		public CollisionFlags Move( Vector3 motion )
		{
			Vector3 start = transform.position;
			Vector3 end = start + motion;
			CollisionFlags flags = CollisionFlags.None;
			if( end.y < 0 )
			{
				end.y = 0;
				flags = CollisionFlags.CollidedBelow;
			}
			transform.position = end;
			velocity = ( end - start ) / Time.deltaTime;
			return flags;
		}
	}

	static class Physics2D
	{
		const float gravity = 9.81f;
		internal static readonly HashSet<KeyValuePair<Collider2D, Collider2D>> touching = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

		/// <summary>
		/// Moves each body by gravity and its forces, then sends OnTriggerEnter2D to both objects
		/// of each pair of colliders that starts to overlap where one is a trigger.
		/// </summary>
		internal static void Step()
		{
			List<GameObject> scene = Engine.Objects;
			float dt = Time.deltaTime;
			foreach( Rigidbody2D body in scene.Select( o => o.GetComponent<Rigidbody2D>() ).Where( b => b != null ) )
			{
				Vector2 v = body.velocity;
				body.velocity = new Vector2( v.x + body.force.x * dt / body.mass, v.y + ( body.force.y / body.mass - gravity * body.gravityScale ) * dt );
				body.force = new Vector2( 0, 0 );
				body.transform.position += (Vector3)( body.velocity * dt );
			}

			List<Collider2D> colliders = scene.Select( o => o.GetComponent<Collider2D>() ).Where( c => c != null ).ToList();
			for( int i = 0; i < colliders.Count; i++ )
			{
				for( int j = i + 1; j < colliders.Count; j++ )
				{
					Collider2D a = colliders[i];
					Collider2D b = colliders[j];
					KeyValuePair<Collider2D, Collider2D> pair = new KeyValuePair<Collider2D, Collider2D>( a, b );
					Vector3 apart = a.transform.position - b.transform.position;
					float reach = a.radius + b.radius;
					if( apart.x * apart.x + apart.y * apart.y >= reach * reach )
					{
						touching.Remove( pair );
					}
					else if( ( a.isTrigger || b.isTrigger ) && touching.Add( pair ) )
					{
						a.gameObject.SendMessage( "OnTriggerEnter2D", b );
						b.gameObject.SendMessage( "OnTriggerEnter2D", a );
					}
				}
			}
		}
	}
}
