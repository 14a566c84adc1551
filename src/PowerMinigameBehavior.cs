/*
 * A hold-and-tap power minigame: Space lifts a marker on a vertical bar while a decay pulls it
 * down, and the boot bar loads only while the marker overlaps the threshold band. Outside the
 * band, will to live drains at 20 per second. Once loading is full, a coroutine writes the
 * remaining will to the tagged scoring object after two seconds and loads the menu scene.
 */
using UnityEngine;
using System.Collections;

public class PowerMinigameBehavior : MonoBehaviour {
	public Texture PowerBarTex;
	public Texture ThresholdTex;
	public int ThresholdHeight;
	private float _ThresholdPercentHeight;
	
	public Texture HandTex;
	public Texture LoadingBarTex;
	public Texture LoadingBarColor;
	public Texture PowerButtonDownTex;
	public Texture PowerButtonTex;
	public int PowerBarHeight;
	public float ThresholdPercentMax;
	public float ThresholdPercentMin;
	
	public float PlayBarTapIncreaseRate;
	public float PlayBarTapDecreaseRate;
	float _PlayBarIncreaseRate;
	float _PlayBarPercent;
	public float TapBarFlatIncrease;
	
	float _TapTime;
	float _TapRateModifier;
	
	public float LoadingRate;
	float _LoadingPercent;
	
	bool _bButtonDown = false;
	bool _bFinished = false;
	
	float _Will = 100;				// factor of live
	
	// Use this for initialization
	void Start () {
		// The marker's height as a fraction of the bar, e.g. 24 / 240 = 0.1; the float cast avoids
		// integer division.
		_ThresholdPercentHeight = (float) ThresholdHeight / PowerBarHeight;
	}
	
	// Update is called once per frame
	void Update () {
		if(_bFinished == true) {
			return;
		}
		
		if(Input.GetKeyDown(KeyCode.Space)) {
			_PlayBarIncreaseRate = PlayBarTapIncreaseRate;
			// A fresh press gives a flat jump and restarts the decay clock.
			_PlayBarPercent += TapBarFlatIncrease;
			_TapTime = Time.time;
			_bButtonDown = true;
		}
		else if(Input.GetKey(KeyCode.Space)) {
			_PlayBarIncreaseRate = PlayBarTapIncreaseRate;
			_bButtonDown = true;
		}
		else {
			_bButtonDown = false;
		}
		
		// The decay weight grows with the square of the time since the last press: 0.5 s gives 1,
		// 1 s gives 4, and 2 s or more caps it at 16.
		_TapRateModifier = Mathf.Clamp(Time.time - _TapTime, 0, 2)*2;
		_TapRateModifier *= _TapRateModifier;
		
		// While Space is held, the rate is reset to the tap rate each frame before this line, so
		// the decay only accumulates on released frames.
		_PlayBarIncreaseRate = Mathf.Clamp(_PlayBarIncreaseRate + PlayBarTapDecreaseRate*_TapRateModifier, -1, 1);
			
		_PlayBarPercent = Mathf.Clamp01(_PlayBarPercent + _PlayBarIncreaseRate*Time.deltaTime);
		
		// Out of band only when the marker's whole height clears the band: with height 0.1 and max
		// 0.6, a percent of 0.66 puts the lower edge at 0.61 and drains will.
		if(_PlayBarPercent - _ThresholdPercentHeight*0.5f > ThresholdPercentMax || _PlayBarPercent + _ThresholdPercentHeight*0.5f < ThresholdPercentMin) {
			_Will -= Time.deltaTime*20;
		}
		else {
			_LoadingPercent = Mathf.Clamp01(_LoadingPercent + LoadingRate*Time.deltaTime);
		}
		
		if(_LoadingPercent >= 1 && _bFinished == false) {
			_bFinished = true;
			
			StartCoroutine("EndGameCoroutine");
		}
	}
	
	IEnumerator EndGameCoroutine() {
		yield return new WaitForSeconds(2);
		
		GameObject go = GameObject.FindGameObjectWithTag("SCORING");
		
		// Set Will
		Debug.Log("WILL IS: " + go.GetComponent<ScoringBehavior>()._will);
		go.GetComponent<ScoringBehavior>()._will = (int) _Will;
		Debug.Log("WILL IS NOW: " + go.GetComponent<ScoringBehavior>()._will);
		
		Application.LoadLevel("menu2Reworking");
	}
	
	void OnGUI() {
		GUI.DrawTexture(new Rect(0, 0, 96, PowerBarHeight), PowerBarTex);
		
		GUI.DrawTexture(new Rect(24, PowerBarHeight - ThresholdPercentMax*PowerBarHeight, 48, (ThresholdPercentMax - ThresholdPercentMin)*PowerBarHeight), ThresholdTex);
		// GUI y grows downward, so a higher percent moves the marker up from the bar's bottom.
		GUI.DrawTexture(new Rect(0, PowerBarHeight - _PlayBarPercent*PowerBarHeight, 96, ThresholdHeight), ThresholdTex);
		
		if(_bButtonDown == true) {
			GUI.DrawTexture(new Rect(134, 80, 64, 64), PowerButtonDownTex);
		}
		else {
			GUI.DrawTexture(new Rect(134, 80, 64, 64), PowerButtonTex);
		}
		
		GUI.DrawTexture(new Rect(180 - (_bButtonDown==true?16:0), 112 - (_bButtonDown==true?16:0), 128, 128), HandTex);
		
		// Stage 1
		if(_bFinished == false) {
			GUI.Label(new Rect(180, 280, 256, 48), "BOOTING...");
		}
		// Stage 2
		else {
			GUI.Label(new Rect(180, 280, 256, 48), "BOOTED!");
		}
		
		GUI.DrawTexture(new Rect(180, 300, 256*_LoadingPercent, 48), LoadingBarColor);
		GUI.DrawTexture(new Rect(180, 300, 256, 48), LoadingBarTex);
		
		GUI.Label(new Rect(180, 356, 256, 65), "WILL TO LIVE: " + (int) _Will + "%");
	}
}
