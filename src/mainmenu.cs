/*
 * Keeps one menu object alive across scenes and turns presses on tagged scene objects into stored
 * choices, until StartGame sets the stop flag. A press is the held left mouse button, or any touch
 * on Android, cast as a ray from the main camera against each tagged collider in turn. Mode
 * buttons store gameMode and open character selection. Character and multiplayer buttons set the
 * player flags and load the main game, where the kept fields can still be read.
 */
using UnityEngine;

public class mainmenu : MonoBehaviour {
	public bool player1Derpina;
	public bool player2Derpina;
	public bool isMultiplayer;
	public game_mode gameMode;
	private bool left;
	public enum game_mode{free_style, timed, multiplayer};
	public bool derpina = false;
	public bool soundActive = true;
	// Use this for initialization
	void Start () {
	}
	
	public void Reset()
	{
		player1Derpina = false;
		player2Derpina = false;
		isMultiplayer = false;
		soundActive = true;
		left = false;
		derpina = false;
	}

	void Awake(){
		// Keeps this menu object alive across scene loads so the chosen mode and characters can
		// still be read in the next scene. When the menu scene loads again, the kept object stays
		// and the scene's new copy goes.
		if (FindObjectsOfType(typeof(mainmenu)).Length > 1)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(this);
	}

	public void character_select(){
		Debug.Log("go to character select");
		Application.LoadLevel("character_selection");
	}

	public void StartGame(){
		// Once set, Update no longer checks the tagged buttons; only the Android quit keys stay
		// active.
		left = true;
	}

	void Update(){
		
		if (Application.platform == RuntimePlatform.Android)
	    {
	        // GetKey is true while the key is held, so holding back or menu quits before any
	        // button is checked.
	        if ( Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu)) {
				Application.Quit ();
				return;
			}
		}

		if (!left)
		{
			RaycastHit hit;
			// Looked up every frame; a tag with no object in the current scene gives null and that
			// button is skipped.
			GameObject freeStyleStart = GameObject.FindGameObjectWithTag("StartFreeStyle");
			GameObject timedstart = GameObject.FindGameObjectWithTag("StartTimed");
			GameObject exitgame = GameObject.FindGameObjectWithTag("ExitGame");
			GameObject derpStart = GameObject.FindGameObjectWithTag("StartDerp");
			GameObject derpinaStart = GameObject.FindGameObjectWithTag("StartDerpina");
			GameObject multiStart = GameObject.FindGameObjectWithTag("StartMultiplayer");
			bool pressed = Input.GetMouseButton(0);
			Vector3 mousePosition = Input.mousePosition;

			if (Application.platform == RuntimePlatform.Android) 
			{
				pressed = Input.touchCount > 0;
				if (pressed)
					mousePosition = Input.GetTouch (0).position;
			}
			if(pressed)
			{
				// The first hit in this chain wins, so the order sets priority when a ray crosses
				// several buttons.
				if(freeStyleStart!=null && freeStyleStart.collider.Raycast (Camera.main.ScreenPointToRay (mousePosition), out hit, Mathf.Infinity))  
				{
					gameMode = game_mode.free_style;
					character_select();
				}
				else if(timedstart!=null && timedstart.collider.Raycast (Camera.main.ScreenPointToRay (mousePosition), out hit, Mathf.Infinity)) 
				{
					gameMode = game_mode.timed;
					character_select();
				}
				else if (exitgame!=null && exitgame.collider.Raycast (Camera.main.ScreenPointToRay (mousePosition), out hit, Mathf.Infinity))
				Application.Quit();
				else if (derpStart != null && derpStart.collider.Raycast (Camera.main.ScreenPointToRay (mousePosition), out hit, Mathf.Infinity)) 
				{
					player1Derpina = false;
					Application.LoadLevel("maingame");
				}
				else if (derpinaStart != null && derpinaStart.collider.Raycast (Camera.main.ScreenPointToRay (mousePosition), out hit, Mathf.Infinity)) 
				{
					player1Derpina = true;
					Application.LoadLevel("maingame");
				}
				else if (multiStart != null && multiStart.collider.Raycast (Camera.main.ScreenPointToRay (mousePosition), out hit, Mathf.Infinity)) 
				{
					// Multiplayer sets player2Derpina true and player1Derpina false regardless of
					// earlier picks.
					isMultiplayer = true;
					player1Derpina = false;
					player2Derpina = true;
					Application.LoadLevel("maingame");
				}
			}	
		}
	}
}
