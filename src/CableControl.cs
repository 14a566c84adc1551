/*
 * Runs a 2D flap-style round for each sprite in Sprites. Each cable first waits two seconds with
 * gravity off, then Space flaps upward while a constant force pushes it right, with speeds
 * clamped. Outside callers end a cable through Connected or Missed: both freeze the body, add rage
 * and call NextCable, which resets the position and starts the next warmup. After the last sprite,
 * the rage is handed to a tagged scoring object and another scene is loaded.
 */
using UnityEngine;
using System.Collections;

public class CableControl : MonoBehaviour
{
	public Sprite[] Sprites;
	
	public float MaxSpeed = 2.0f;
	public float MaxUpSpeed = 5.0f;
	public float MoveForce = 360.0f;
	public float FlapForce = 2000.0f;
	
	/// <summary>
	/// Indexes Sprites; NextCable moves it on and ends the game once it reaches Sprites.Length.
	/// </summary>
	private int _spriteIndex = 0;
	
	private bool _bConnected = false;
	public int PortNumber;
	
	private SpriteRenderer _spriteRenderer;
	
	public GameObject PluggedInPrefab;
	
	private Vector2 _startPosition;
	
	/// <summary>
	/// Rises 25 for a wrong port and 50 for a miss, with no cap: one miss plus two wrong ports
	/// gives 100.
	/// </summary>
	private float _rage = 0.0f;
	
	private bool _bPreStart = true;
	private bool _bFinished = false;
	
	// Use this for initialization
	void Start ()
	{
		_startPosition = transform.position;
		
		_spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		
		StartCoroutine("WarmupCoroutine");
	}
	
	private IEnumerator WarmupCoroutine()
	{
		_spriteRenderer.sprite = Sprites[_spriteIndex];
		
		rigidbody2D.gravityScale = 0;
		
		yield return new WaitForSeconds(2);
		
		_bPreStart = false;
		// _bConnected is cleared only here, so repeat Connected calls stay ignored until the next
		// cable is live.
		_bConnected = false;
		rigidbody2D.gravityScale = 1;
	}
	
	void OnGUI()
	{
		GUI.Label( new Rect(8, 8, 256, 48), "RAGE: " + (int)_rage + "%" );
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(_bFinished || _bPreStart || _bConnected)
		{
			return;
		}
		
		// Flap!
		if (Input.GetKeyDown(KeyCode.Space))
		{
			// Less than our desired velocity, add just extra to meet it.
			if(rigidbody2D.velocity.y < MaxSpeed)
			{
				// Zeroing a fall first makes every flap start its lift from rest rather than
				// fighting downward speed.
				if(rigidbody2D.velocity.y < 0)
				{
					rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
				}
				
				rigidbody2D.AddForce(Vector2.up * FlapForce);
			}
			else if(Mathf.Abs(rigidbody2D.velocity.y) > MaxUpSpeed)
			{
				// Lower to our velocity limit.
				rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, Mathf.Sign(rigidbody2D.velocity.y) * MaxUpSpeed);
			}
		}
		
		
		// A little more horizontal control.
		if(rigidbody2D.velocity.x < MaxSpeed)
		{
			rigidbody2D.AddForce(Vector2.right * MoveForce);
		}
		
		// Clamps both directions, since Mathf.Sign keeps the sign of the current x speed.
		if(Mathf.Abs(rigidbody2D.velocity.x) > MaxSpeed)
		{
			rigidbody2D.velocity = new Vector2(Mathf.Sign(rigidbody2D.velocity.x)  * MaxSpeed, rigidbody2D.velocity.y);
		}		
	}
	
	private void NextCable()
	{
		transform.position = _startPosition;
		
		_spriteIndex++;
		PortNumber++;
		
		_bPreStart = true;
		
		if (_spriteIndex == Sprites.Length)
		{
			_bFinished = true;
			rigidbody2D.velocity = new Vector2(0, 0);
			rigidbody2D.gravityScale = 0;
			
			StartCoroutine("EndGameCoroutine");
			
		}
		else
		{
			StartCoroutine("WarmupCoroutine");
		}
	}
	
	private IEnumerator EndGameCoroutine()
	{
		yield return new WaitForSeconds(2);
		
		GameObject go = GameObject.FindGameObjectWithTag("SCORING");
		go.GetComponent<ScoringBehavior>()._rage = (int)_rage;
		
		Application.LoadLevel("menu2Reworking");
	}
	
	public void Connected(GameObject port, bool bCorrect)
	{
		// Touching two port colliders at once would otherwise score and advance twice.
		if(_bConnected)
		{
			// Stop double colliders.
			return;
		}
		
		rigidbody2D.velocity = new Vector2(0, 0);
		rigidbody2D.gravityScale = 0;
		_bConnected = true;
		
		GameObject go = Instantiate(PluggedInPrefab, port.transform.position, port.transform.rotation) as GameObject;
		
		go.GetComponent<SpriteRenderer>().sprite = _spriteRenderer.sprite;
	
		go.GetComponent<SpriteRenderer>().sortingLayerName = "Characters";
		
		
		if(!bCorrect)
		{
			_rage += 25;
		}
		
		NextCable();
	}
	
	public void Missed()
	{
		rigidbody2D.velocity = new Vector2(0, 0);
		rigidbody2D.gravityScale = 0;
		
		_rage += 50;
		
		NextCable();
	}
}
