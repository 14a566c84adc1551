using UnityEngine;
using System.Collections;

public class MemoryBoard : MonoBehaviour
{
	public int lastClickedCard;
	public GameObject lastClickedCardObject;
	
	/// <summary>
	/// Each row holds five card GameObjects; Swap and Randomize use indices 0 to 4.
	/// </summary>
	public ArrayList TopRow = new ArrayList();
	public ArrayList BottomRow = new ArrayList();

	public int pairsFound;
	public int totalClicks;
	
	public GameObject youWin;
	
	private bool randomized;
	
	// Use this for initialization
	void Start()
	{
		lastClickedCard = -1;
		pairsFound = 0;
	}

	// spot (0-4) row indifies top or bottom row
	void Swap(int spot1, int spot2, bool topRow)
	{
		if ( !topRow ) //bottom row
		{	
			GameObject card1 = (GameObject)BottomRow[spot1];
			GameObject card2 = (GameObject)BottomRow[spot2];
			    
		    // Swap the positions.
		    Vector3 temp = card1.transform.position;
		    card1.transform.position = card2.transform.position;
		    card2.transform.position = temp;
		}
		else
		{
			GameObject card1 = (GameObject)TopRow[spot1];
			GameObject card2 = (GameObject)TopRow[spot2];
			    
		    // Swap the positions.
		    Vector3 temp = card1.transform.position;
		    card1.transform.position = card2.transform.position;
		    card2.transform.position = temp;
		}
		
	}

	void Randomize()
	{
		for (int i = 0; i < 5; i++)
		{
			// Random.value can return 1.0, which would give index 5; it wraps to 0.
			int swapSpot = (int)(Random.value * 5.0) % 5;
			Swap(i, swapSpot, true);
		}
		
		for (int i = 0; i < 5; i++)
		{
			int swapSpot2 = (int)(Random.value * 5.0) % 5;
			Swap(i, swapSpot2, false);
		}
	}
		
	// Update is called once per frame
	void Update()
	{
		// An even click count means a pair was just completed, so the next click starts a new
		// pair.
		if ( totalClicks % 2 == 0) //next click is going to be a first click, sets lastclickedcardobject back
		{
			lastClickedCard = -1;
		}

		// Four pairs shows the win object; it is activated again on each later frame.
		if ( pairsFound >= 4)
		{
			youWin.SetActive(true);
		}
		
		// Shuffle waits one second after load, and the flag ensures it runs only once.
		if (!randomized && Time.timeSinceLevelLoad > 1.0f)
		{
			Randomize();
			randomized = true;
		}
	}
}
