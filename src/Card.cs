using UnityEngine;

/// <summary>
/// A memory card; cards match when their numbers are equal modulo 5 but different.
/// </summary>
public class Card : MonoBehaviour {

	public GameObject memoryBoard;
	public int cardNumber;
	
	/// <summary>
	/// How long a revealed card stays face up, in seconds.
	/// </summary>
	private float cardUpTimeDuration;///duration for the card to stay up
	/// <summary>
	/// A level time of -1 means no hide is pending.
	/// </summary>
	private float cardUpTimeOut;///which time will it be down
	private bool waitingToDelete;
	/// <summary>
	/// The card this one matched, kept at the match because the board's last clicked card changes
	/// with the next click.
	/// </summary>
	private GameObject partner;
	public bool done;
	
	public Material cardDoneMaterial;
	
	// Use this for initialization
	void Start () {
		done = false;
		cardUpTimeDuration = 1f;
		cardUpTimeOut = -1f;
		renderer.enabled = false;
		waitingToDelete = false;
		//set memoryboard lists
		if(cardNumber <= 5){
			//first row
			memoryBoard.GetComponent<MemoryBoard>().TopRow.Add(gameObject);
		}
		else{
			memoryBoard.GetComponent<MemoryBoard>().BottomRow.Add(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// When the reveal times out the card hides; on a pending match both cards stay shown as
		// done.
		if(Time.timeSinceLevelLoad >= cardUpTimeOut && cardUpTimeOut > 0 ){
			renderer.enabled = false;
			if(waitingToDelete == true){
				partner.renderer.material = cardDoneMaterial;
				partner.collider.isTrigger = false;
				partner.GetComponent<Card>().done = true;
				partner.renderer.enabled = true;
				
				// The matched card becomes the last clicked, so it can still be paired against.
				memoryBoard.GetComponent<MemoryBoard>().lastClickedCard = cardNumber;
				memoryBoard.GetComponent<MemoryBoard>().totalClicks++;
				
				gameObject.renderer.material = cardDoneMaterial;
				gameObject.collider.isTrigger = false;
				renderer.enabled = true;
				done = true;
				waitingToDelete = false;
			}
			cardUpTimeOut = -1;
		}
	}
	
	void OnMouseDown(){
		if(done == true){return;}
		renderer.enabled = true;
		cardUpTimeOut = Time.timeSinceLevelLoad + cardUpTimeDuration;
		int lastClicked = memoryBoard.GetComponent<MemoryBoard>().lastClickedCard;
		// Card 2 matches card 7 because both are 2 modulo 5.
		if(lastClicked >= 0 && lastClicked%5 == cardNumber%5 && lastClicked != cardNumber){
			Debug.Log("foo");
			memoryBoard.GetComponent<MemoryBoard>().pairsFound ++;
			partner = memoryBoard.GetComponent<MemoryBoard>().lastClickedCardObject;
			waitingToDelete = true;
			return;
		}
		memoryBoard.GetComponent<MemoryBoard>().lastClickedCard = cardNumber;
		memoryBoard.GetComponent<MemoryBoard>().lastClickedCardObject = gameObject;
		memoryBoard.GetComponent<MemoryBoard>().totalClicks++;
		
	}
}
