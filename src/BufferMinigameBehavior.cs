/*
 * A video-player minigame: Space taps push the play head while a coroutine feeds the buffer bar at
 * random rates. Update advances both bars, stalls playback when the play head reaches the buffer,
 * and ends the round in a crash when the buffer leads by more than 0.2, or when playback finishes.
 * After two seconds an end coroutine writes futility to the tagged scoring object and loads the
 * menu scene.
 */
using UnityEngine;
using System.Collections;

public class BufferMinigameBehavior : MonoBehaviour {
	public int BufferBarWidthMax;
	public int PlayBarWidthMax;
	public int BufferBarHeightMax;
	public int PlayBarHeightMax;
	public float BufferBarIncreaseRateMin;
	public float BufferBarIncreaseRateMax;
	public float PlayBarTapIncreaseRate;
	public float PlayBarTapDecreaseRate;
	
	public Texture VideoPlayerBackground;
	public Texture PlaybackTex;
	public Texture BufferTex;
	public Texture PlaybackCircleTex;
	
	public Texture[] NoiseTex;
	
	float NoiseIndex = 0;
	
	float CurrentBufferRate;
	float BufferBarPercent;
	float PlayBarPercent;
	float PlayBarIncreaseRate;
	
	public float BufferingDuration;
	/// <summary>
	/// Seconds spent in the current stall; -1 means playing, and 0 or more means buffering with
	/// both bars frozen.
	/// </summary>
	float _Buffering = -1;
	
	float _BufferStart;
	/// <summary>
	/// Futility score: the buffer-to-play gap summed every frame, plus 100 for each stall.
	/// </summary>
	float _BufferDelta;
	
	bool bCrashed = false;
	bool bFinished = false;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(BufferRateCoroutine());
	}
	
	// Update is called once per frame
	void Update () {
		if((bCrashed == true) || (bFinished == true)) {
			return;
		}
	
		if(Input.GetKeyDown(KeyCode.Space)) {
			PlayBarIncreaseRate = PlayBarTapIncreaseRate;
		}
		
		// A tap sets the rate outright, then PlayBarTapDecreaseRate is added every frame and the
		// result is kept in [-0.2, 1].
		PlayBarIncreaseRate = Mathf.Clamp(PlayBarIncreaseRate + PlayBarTapDecreaseRate, -0.2f, 1);
	
		if((_Buffering < 0) && (PlayBarPercent < 1) && (bCrashed == false)) {
			PlayBarPercent = Mathf.Clamp01(PlayBarPercent + PlayBarIncreaseRate*Time.deltaTime);
			BufferBarPercent = Mathf.Clamp01(BufferBarPercent + CurrentBufferRate*Time.deltaTime);
		}
		
		// The play head has caught the buffer: pin it there and start a stall of BufferingDuration
		// seconds.
		if(PlayBarPercent > BufferBarPercent) {
			PlayBarPercent = BufferBarPercent;
			_Buffering = 0;
			_BufferStart = Time.time;
			_BufferDelta += 100;	// punish player a lot.
		}
		else {
			_BufferDelta += BufferBarPercent - PlayBarPercent;
		}
		
		if(_Buffering >= 0) {
			_Buffering += Time.deltaTime;
		}
		
		if(Time.time > _BufferStart + BufferingDuration) {
			_Buffering = -1;
		}
		
		// Example: buffer 0.65 and play 0.4 give a gap of 0.25, which crashes the player.
		if(BufferBarPercent - PlayBarPercent > 0.2f) {
			bCrashed = true;
			StartCoroutine("EndGameFailureCoroutine");
		}
		else if(PlayBarPercent >= 1) {
			bFinished = true;
			
			StopCoroutine("BufferRateCoroutine");
			StartCoroutine("EndGameCoroutine");
		}
	}
	
	void OnGUI() {
		if(bCrashed == true) {
			// OnGUI runs for each event of a frame, and only the repaint moves the noise on.
			if(Event.current.type == EventType.Repaint) {
				NoiseIndex += Time.deltaTime*2;
			}
			GUI.DrawTexture(new Rect(0, 0, 800, 450), NoiseTex[(int) NoiseIndex % NoiseTex.Length]);
			Debug.Log("NoiseIndex: " + NoiseIndex);
		}
		else {
			GUI.DrawTexture(new Rect(0, 0, 800, 450), VideoPlayerBackground);
		}
	
		GUI.DrawTexture(new Rect(154, 416, PlayBarWidthMax*BufferBarPercent, 4), BufferTex);
		GUI.DrawTexture(new Rect(154, 416, PlayBarWidthMax*PlayBarPercent, 4), PlaybackTex);
		// Offsets 146 = 154 - 8 and 410 = 416 - 6 center the 16-pixel circle on the play head end
		// and on the 4-pixel bar.
		GUI.DrawTexture(new Rect(146 + PlayBarPercent*PlayBarWidthMax, 416 - 6, 16, 16), PlaybackCircleTex);
		
		if(_Buffering >= 0) {
			string dot = string.Empty;
			// _Buffering is a float, so 1.4 seconds gives two dots and 2.5 gives three.
			for(int i = 0; i < _Buffering % 3; i++) {
				dot += ".";
			}
		
			GUI.Button(new Rect(300, 200, 200, 50), "BUFFERING" + dot);
		}
		
		GUI.Label(new Rect(16, 16, 256, 32), "FUTILITY: " + ((bCrashed==false)?((int) _BufferDelta + "%"):("IMMEASUREABLE")));
	}
	
	IEnumerator EndGameFailureCoroutine() {
		yield return new WaitForSeconds(2);
		
		GameObject go = GameObject.FindGameObjectWithTag("SCORING");
		
		go.GetComponent<ScoringBehavior>()._futility = 65535;
		
		Application.LoadLevel("menu2Reworking");
	}
	
	IEnumerator EndGameCoroutine() {
		yield return new WaitForSeconds(2);
		
		GameObject go = GameObject.FindGameObjectWithTag("SCORING");
		
		go.GetComponent<ScoringBehavior>()._futility = (int) _BufferDelta;
		
		Application.LoadLevel("menu2Reworking");
	}
	
	IEnumerator BufferRateCoroutine() {
		// Picks a new buffer rate at random every 0.5 to 2 seconds until the buffer is full.
		while(BufferBarPercent < 1) {
			CurrentBufferRate = Random.Range(BufferBarIncreaseRateMin, BufferBarIncreaseRateMax);
			
			yield return new WaitForSeconds(Random.Range(0.5f, 2));
		}
	}
}
