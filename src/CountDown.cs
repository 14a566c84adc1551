using UnityEngine;

public class CountDown : MonoBehaviour {

	public float timer;
	public UILabel label;
	
	private float currentTime;
	private float endTime;
	
	// Use this for initialization
	void Start () {
		endTime = Time.timeSinceLevelLoad + timer;
	}
	
	// Update is called once per frame
	void Update () {
		// Reaching the end time is always a loss: 553 goes to futility and is taken off will.
		if(Time.timeSinceLevelLoad >= endTime){
			label.text = "TIME OUT!";
			GameObject scoring = GameObject.FindGameObjectWithTag("SCORING");
			scoring.GetComponent<ScoringBehavior>()._futility += 553;
			scoring.GetComponent<ScoringBehavior>()._will -= 553;
			
			// no need to check because you always lose.
			Application.LoadLevel(1);
		}else{
			// Shows the remaining seconds unrounded.
			label.text = (endTime - Time.timeSinceLevelLoad).ToString();
		}
	}
}
