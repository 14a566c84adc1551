/*
 * A Wi-Fi login minigame drawn with immediate-mode GUI. Every OnGUI pass lists the networks from
 * SSIDList; clicking one loads its hint and password as char arrays, and EnterPassword then draws
 * hint letters to pick and password slots to fill. LOGIN compares the slots with the password and
 * opens a confirm window. Its button stores the elapsed seconds as angst on the tagged scoring
 * object and loads the menu scene.
 */
using UnityEngine;

public class MainGameBehavior : MonoBehaviour {
	/// <summary>
	/// Per-hint-letter button state; bUsed turns a hint button red once it has been clicked.
	/// </summary>
	private struct ButtonInfo {
		public bool bUsed;
		
		private int usedIndex;
		private char letter;
	}
	
	public SSIDContainer SSIDList;
	public Texture BackgroundTex;
	public Texture PasswordBackgroundTex;
	
	ButtonInfo[] hintButtons;
	char[] hintLetters;
	char[] passwordLetters;
	/// <summary>
	/// The player's entries, one per password position, starting as '\0' except for the spaces
	/// copied from the password.
	/// </summary>
	char[] lockedLetters;
	
	char selectedLetter;
	
	// State is the network list is "opened" and passwords was chosen
	int state;
	/// <summary>
	/// -1 until a network is clicked; EnterPassword only runs once state &gt; 0, and by then this
	/// is a valid index.
	/// </summary>
	int chosenID = -1;
	
	private int _PasswordLeft = 354;
	private int _PasswordTop = 172;
	private int _NetworkLeft = 64;
	private int _NetworkTop = 196;
	
	string confirmString = string.Empty;
	string confirmTitle = string.Empty;
	
	public float TimeLimit;
	float duration;
	bool bFailed = false;
	
	bool bShowConfirmWindow = false;
	
	// Use this for initialization
	void Start () {
		duration = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Angst rises by one point per second of play; past TimeLimit the attempt has failed.
		duration += Time.deltaTime;
		if(duration > TimeLimit) bFailed = true;
	}
	
	void OnGUI() {
		GUI.DrawTexture(new Rect(0, 0, 768, 512), BackgroundTex);
	
		SelectNetwork();
		
		if(state > 0) {
			EnterPassword();
		}
		
		GUI.Label(new Rect(_PasswordLeft + 160, _PasswordTop - 24, 312, 64), "ANGST: " + (int) duration + "%");
		
		if(bFailed == true) {
			GUI.ModalWindow(0, new Rect(128, 128, 256, 256), OnTimeoutWindow, "OUT OF TIME!");
		}
		
		// GUI.backgroundColor is shared state, so the confirm window takes green or red here, and
		// EnterPassword resets it to white.
		if(bShowConfirmWindow == true) {
			if(confirmString == "OK") {
				GUI.backgroundColor = Color.green;
			}
			else {
				GUI.backgroundColor = Color.red;
			}
		
			GUI.ModalWindow(0, new Rect(256, 192, 256, 160), OnCheckWindow, confirmTitle);
		}
	}
	
	void OnTimeoutWindow(int windowID) {
		if(GUI.Button(new Rect(64, 128, 128, 64), "TRY AGAIN")) {
			ResetAttempt();
		}
	}
	
	void OnCheckWindow(int windowID) {
		// Whichever label the button shows, clicking it records angst as whole seconds (42.7
		// becomes 42) and loads the menu.
		if(GUI.Button(new Rect(64, 64, 128, 64), confirmString)) {
			bShowConfirmWindow = false;
			
			GameObject go = GameObject.FindGameObjectWithTag("SCORING");
			
			// Set angst
			go.GetComponent<ScoringBehavior>()._angst = (int) duration;
			
			Application.LoadLevel("menu2Reworking");
		}
	}
	
	void ResetAttempt() {
		bFailed = false;
		duration = 0;
	}
	
	/// <summary>
	/// Joins the chars into a string; used only for the debug log in CheckPassword.
	/// </summary>
	string GetString(char[] chars) {
		string returnVal = string.Empty;
		
		for(int i = 0; i < chars.Length; i++) {
			returnVal += chars[i];
		}
		
		return returnVal;
	}
	
	void EnterPassword() {
		GUI.backgroundColor = Color.white;
		
		GUIStyle boxTitleStyle = new GUIStyle(GUI.skin.box);
      boxTitleStyle.alignment = TextAnchor.UpperLeft;
		boxTitleStyle.fontStyle = FontStyle.Bold;
		boxTitleStyle.normal.textColor = Color.white;
		
		GUI.DrawTexture(new Rect(_PasswordLeft, _PasswordTop, 402, 300), PasswordBackgroundTex);
	
			GUI.Label(new Rect(_PasswordLeft + 20, _PasswordTop + 20, 320, 40), "CONNECTING TO: \"" + SSIDList.names[chosenID] + "\"...");
			
			GUI.Box(new Rect(_PasswordLeft + 20, _PasswordTop + 54, 362, 50), "Hint:", boxTitleStyle);
		
			
			// Letters advance 24 pixels and spaces 12; for the hint "AB C" the buttons start at
			// 378, 402 and 438.
			int left = _PasswordLeft + 24;
			
			// Print Letters
			for(int i = 0; i < hintLetters.Length; i++) {
				if(hintLetters[i] == ' ') {
					left += 12;
				}
				else {
					// Color Button
					if(hintButtons[i].bUsed) {
						GUI.backgroundColor = Color.red;
					}
					else {
						GUI.backgroundColor = Color.white;
					}
					
					//Button
					if(GUI.Button(new Rect(left, _PasswordTop + 76, 24, 24), "" + hintLetters[i])) {
						selectedLetter = hintLetters[i];
						// Hint indexes include spaces, matching hintButtons, which is sized from
						// hintLetters.
						hintButtons[i].bUsed = true;
					}
					
					left += 24;
				}
			}
			
			GUI.backgroundColor = Color.white;
			
			left = _PasswordLeft + 24;
			
			GUI.Box(new Rect(_PasswordLeft + 20, _PasswordTop + 112, 362, 50), "Password:", boxTitleStyle);
			
			// Print Letters
			for(int i = 0; i < passwordLetters.Length; i++) {
				if(passwordLetters[i] == ' ') {
					left += 12;
				}
				else {
					//Button
					if(GUI.Button(new Rect(left, _PasswordTop + 134, 24, 24), "" + lockedLetters[i])) {
						// Clicking a slot copies the last picked hint letter; a hint letter can be
						// placed any number of times.
						if(selectedLetter != ' ') {
							lockedLetters[i] = selectedLetter;
						}
					}
					
					left += 24;
				}
			}
			
			if(GUI.Button(new Rect(_PasswordLeft + 137, _PasswordTop + 196, 128, 48), "LOGIN")) {
				// The window opens on either outcome; only its title and button label differ.
				bShowConfirmWindow = true;
				
				if(CheckPassword()) {
					Debug.Log("Password accepted.");
					
					confirmString = "OK";
					confirmTitle = "Password Accepted";
				}
				else {
					Debug.Log("Password rejected.");
					
					confirmString = "TRY AGAIN";
					confirmTitle = "Password Rejected";
				}
			}
	}
	
	bool CheckPassword() {
		string currPass = GetString(passwordLetters);
		string currLock = GetString(lockedLetters);
		
		Debug.Log("PW: " + currPass + " LW: " + currLock);
		
		// Check
		for(int i = 0; i < lockedLetters.Length; i++) {
			// A position-by-position match that includes the spaces copied into lockedLetters.
			if(passwordLetters[i] != lockedLetters[i]) {
				Debug.Log("password rejected at letter " + lockedLetters[i]);
				return false;
			}
		}
		
		return true;
	}
	
	void SelectNetwork() {
		// Create Buttons & Box
		for(int i = 0; i < SSIDList.names.Length; i++) {
			if(chosenID == i) {
				GUI.backgroundColor = Color.green;
			}
			else {
				GUI.backgroundColor = Color.white;
			}
			
			if(GUI.Button(new Rect(_NetworkLeft, _NetworkTop + 64*i, 256, 48), SSIDList.names[i])) {
				// Every click adds one, so state only marks that a network has been chosen at
				// least once.
				state++;
				
				chosenID = i;
				// names, hints and passwords are read at the same index, so the three arrays must
				// line up.
				hintLetters = SSIDList.hints[chosenID].ToCharArray();
				passwordLetters = SSIDList.passwords[chosenID].ToCharArray();
				lockedLetters = new char[SSIDList.passwords[chosenID].Length];
				
				AddSpaces(lockedLetters, passwordLetters);
				
				hintButtons = new ButtonInfo[hintLetters.Length];
			}
		}
	}
	
	// Utility
	void AddSpaces(char[] addToMe, char[] takeFromMe) {
		// Copies each space of the password into the same position, so spaces never need entering;
		// takeFromMe must be at least as long as addToMe.
		for(int i = 0; i < addToMe.Length; i++) {
			if(takeFromMe[i] == ' ') {
				addToMe[i] = takeFromMe[i];
			}
		}
	}
}
