/*
 * Sets up the match scene and routes input each frame. Start reads mode and character choices from
 * the object tagged MainMenu, falling back to a two-player game when it is absent, then wires one
 * or two Player objects to tagged scene objects and copies face textures into them. Update
 * advances a 180-second countdown that starts on the first press and shows it only in timed mode.
 * Once time runs out, a 2-second countdown must pass before a tap returns to the menu scene.
 * Presses are mapped to a player by screen half in multiplayer, and each initialized player is
 * then updated.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Timer measured against Time.timeSinceLevelLoad; current_time holds the remaining seconds.
/// </summary>
public class CountDown
{
	float total_seconds;
	float current_time;
	float start_time;
	bool active;
	
	/// <summary>
	/// Before start the full duration is reported, so 180 reads as 3 minutes and 0 seconds.
	/// </summary>
	public CountDown(int seconds)
	{
		this.total_seconds = seconds;
		this.current_time = seconds;	
	}
	
	/// <summary>
	/// Repeat calls while active keep the first start time, so main can call this on every press.
	/// </summary>
	public void start()
	{
		if (!active)
		{
			this.start_time = Time.timeSinceLevelLoad;
			this.active = true;
		}
	}
	
	public void update()
	{
		if (active)
		{
			// Recomputes only while time remains; the last update can leave current_time slightly
			// below zero, which still truncates to 0:00 and then freezes.
			if (this.minutes_left() >0 || this.seconds_left() >0)
			{
				this.current_time = Time.timeSinceLevelLoad - this.start_time;
				this.current_time = total_seconds - this.current_time;
			}
		}
	}
	
	public int minutes_left()
	{
		// The cast applies before the division, so 125.7 seconds left gives 2 minutes here and 5
		// seconds below.
		return (int)this.current_time / 60;
	}
	
	public int seconds_left()
	{
		return (int)this.current_time % 60;
	}
	
	public void stop()
	{
		this.active = false;
	}
	
}
public class main : MonoBehaviour {
	/// <summary>
	/// countdown is the 180-second match timer; pausedcountdown delays the restart tap by 2 seconds
	/// after it ends.
	/// </summary>
	CountDown countdown;
	CountDown pausedcountdown;
	List<Player> Players;
	/// <summary>
	/// Base shot forces handed to each Player; player two gets base_up negated.
	/// </summary>
	public int base_up = 670;
	public int base_forward = 1010;
	public float random_combo=0.0f;
	bool isMultiplayer;
	bool isPlayer1Derpina;
	bool isPlayer2Derpina;
	public Texture2D sad_sad;
	public Texture2D surprised_rage_clean;
	public Texture2D troll_troll_face;
	public Texture2D happy_smile;
	public Texture2D happy_big_smile;
	public Texture2D happy_epic_win;
	public Texture2D neutral_suspicious;
	public Texture2D neutral_wait;
	public Texture2D rage_horror;
	public Texture2D rage_unhappy;
	
	private Texture2D angry_y_u_no;
	private Texture2D component_female_blonde_hair_only;
	private Texture2D component_female_brunette_hair_only;
	private Texture2D determined_challenge_accepted;
	private Texture2D happy_omega_troll_face;
	private Texture2D misc_are_you_fucking_kidding_me_clean;
	private Texture2D okay_okay_clean;
	private Texture2D rage_crazy_rage;
	private Texture2D rage_red_eyes;
	private Texture2D sad_crying;
	private Texture2D sad_forever_alone_face_only;
	
	bool TimerFinished = false;

	// Use this for initialization
	void Start () {
		this.countdown = new CountDown(180);
		this.pausedcountdown = new CountDown(2);
		
		// Requires an object tagged RestartInstructions, which stays hidden until the timer ends.
		GameObject.FindGameObjectWithTag("RestartInstructions").renderer.material.color = Color.clear;
			
		GameObject menu = GameObject.FindGameObjectWithTag("MainMenu");
		if (menu!=null)
		{
			isMultiplayer = menu.GetComponent<mainmenu>().isMultiplayer;
			isPlayer1Derpina = menu.GetComponent<mainmenu>().player1Derpina;
			isPlayer2Derpina = menu.GetComponent<mainmenu>().player2Derpina;
		}
		else
		{
			// Without a menu object the scene runs with two players, player two using the Derpina
			// hair.
			isMultiplayer = true;
			isPlayer1Derpina = false;
			isPlayer2Derpina = true;
		}
		
		this.Players = new List<Player>();
		this.Players.Add(new Player() );
		// Each tagged object must exist, since SetDerpina and the component lookups below use them
		// directly.
		this.Players[0].ballWentAway = GameObject.FindGameObjectWithTag("ballWentAway");
		this.Players[0].goal = GameObject.FindGameObjectWithTag("Goal");
		this.Players[0].goalDown = GameObject.FindGameObjectWithTag("GoalDown");
		this.Players[0].SetGuy(GameObject.FindGameObjectWithTag("Player"));
		this.Players[0].SetDerpinaHair(GameObject.FindGameObjectWithTag("PeloDerpina"));
		this.Players[0].SetBall(GameObject.FindGameObjectWithTag("Ball"));
		this.Players[0].hudScore = GameObject.FindGameObjectWithTag("HudScore");
		this.Players[0].hudCombo = GameObject.FindGameObjectWithTag("HudCombo");
		this.Players[0].hudMax = GameObject.FindGameObjectWithTag("HudMaxCombo");
		this.Players[0].base_up = base_up;
		this.Players[0].base_forward = base_forward;
		this.Players[0].SetDerpina(isPlayer1Derpina);
		// Hand offset 0.7 for player one, -0.7 for player two; setting it also marks the player
		// initialized.
		this.Players[0].SetBallrelativeStart(0.7f);
		this.Players[0].SetOkayFace(GameObject.FindGameObjectWithTag("okayFace"));
		this.Players[0].okayFace.GetComponent<CoolFaceNotRotating>().Ball=GameObject.FindGameObjectWithTag("Ball");
		this.Players[0].DerpinaHair.GetComponent<DerpinaHair>().Player=GameObject.FindGameObjectWithTag("Player");

		if (isMultiplayer)
		{
			this.Players.Add(new Player() );
			this.Players[1].ballWentAway = GameObject.FindGameObjectWithTag("ballWentAway2");
			this.Players[1].goal = GameObject.FindGameObjectWithTag("Goal2");
			this.Players[1].goalDown = GameObject.FindGameObjectWithTag("GoalDown2");
			this.Players[1].SetGuy(GameObject.FindGameObjectWithTag("Player2"));
			this.Players[1].SetDerpinaHair(GameObject.FindGameObjectWithTag("PeloDerpina2"));
			this.Players[1].SetBall(GameObject.FindGameObjectWithTag("Ball2"));
			this.Players[1].hudScore = GameObject.FindGameObjectWithTag("HudScore2");
			this.Players[1].hudCombo = GameObject.FindGameObjectWithTag("HudCombo2");
			this.Players[1].hudMax = GameObject.FindGameObjectWithTag("HudMaxCombo2");
			this.Players[1].base_up = -base_up;
			this.Players[1].base_forward = base_forward;
			this.Players[1].SetDerpina(isPlayer2Derpina);
			this.Players[1].SetBallrelativeStart(-0.7f);
			this.Players[1].SetOkayFace(GameObject.FindGameObjectWithTag("okayFace2"));
			this.Players[1].okayFace.GetComponent<CoolFaceNotRotating>().Ball=GameObject.FindGameObjectWithTag("Ball2");
			this.Players[1].DerpinaHair.GetComponent<DerpinaHair>().Player=GameObject.FindGameObjectWithTag("Player2");		
		}
		else
		{
			//destroy all multiplayer objects
			GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
			// In single-player, every object on layer 8 is destroyed, so second-player objects
			// must sit on that layer.
			foreach (GameObject go in allObjects)
			{
				if (go.layer == 8)
				{
					UnityEngine.Object.Destroy(go);		
				}
			}
			
				
		}

		
		// Face textures assigned on this component are shared by every player.
		for(int i=0;i<this.Players.Count;i++)
		{
			this.Players[i].surprised_rage_clean = surprised_rage_clean;
			this.Players[i].troll_troll_face = troll_troll_face;
			this.Players[i].happy_smile = happy_smile;
			this.Players[i].happy_big_smile = happy_big_smile;
			this.Players[i].happy_epic_win = happy_epic_win;
			this.Players[i].neutral_suspicious = neutral_suspicious;
			this.Players[i].neutral_wait = neutral_wait;
			this.Players[i].rage_horror = rage_horror;
			this.Players[i].rage_unhappy = rage_unhappy;
		}
	}
	
	/// <summary>
	/// Formats as minutes:seconds with seconds zero-padded, so 65 seconds left shows 1:05.
	/// </summary>
	void DisplayCountDown(GameObject label)
	{
		string seconds;
		
		if (this.countdown.seconds_left() <10) {
			seconds = "0" + this.countdown.seconds_left();
		} else {
			seconds = this.countdown.seconds_left().ToString();
		}
		label.GetComponent<TextMesh>().text = string.Empty + this.countdown.minutes_left() + ":"+ seconds;
	}
	// Update is called once per frame
	void Update () {
		// The countdown advances only after countdown.start, which the first press below calls.
		this.countdown.update();
		
		GameObject menu = GameObject.FindGameObjectWithTag("MainMenu");
		GameObject cd = GameObject.FindGameObjectWithTag("CountDown");
		// The label shows only in timed mode; otherwise it is deactivated, after which the tag
		// search no longer finds it.
		if (cd!=null && menu!=null && menu.GetComponent<mainmenu>().gameMode == mainmenu.game_mode.timed )
		{
			DisplayCountDown(GameObject.FindGameObjectWithTag("CountDown"));	
		}
		else if (cd!=null)
		{
			cd.SetActive(false);	
		}
		
		// Before the first press the timer still reads 3:00, so this fires only after a started
		// match runs out.
		if (this.countdown.minutes_left()==0 && this.countdown.seconds_left()==0 
				&& menu!=null && menu.GetComponent<mainmenu>().gameMode == mainmenu.game_mode.timed )
		{
			this.TimerFinished=true;
			// pausedcountdown starts once and advances while this branch keeps firing, so the
			// restart tap counts only after its 2 seconds pass.
			this.pausedcountdown.start();
			this.pausedcountdown.update();
			
			GameObject.FindGameObjectWithTag("RestartInstructions").renderer.material.color = Color.white;
			
			if (pausedcountdown.seconds_left() ==0)
			{
				if (Input.touchCount>0 || Input.GetMouseButtonDown(0))
				{
					// Resets the menu object before loading the mainmenu scene.
					menu.GetComponent<mainmenu>().Reset();
					Application.LoadLevel("mainmenu");		
				}
			}
		}

		// On Android, Escape or Menu quits and skips the rest of the frame.
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu)) {
				Application.Quit();
				return;
			}
		}
		
		
		// Input is ignored once time is up, and in multiplayer also until the instructions object
		// has faded.
		if (!TimerFinished)
		{
			if (isMultiplayer==false || GameObject.FindGameObjectWithTag("MultiInstructions").GetComponent<dissapear3seconds>().visible==false)
			{
				if (Application.platform == RuntimePlatform.WindowsEditor
				|| Application.platform == RuntimePlatform.WindowsPlayer
				|| Application.platform == RuntimePlatform.LinuxPlayer 
				|| Application.platform == RuntimePlatform.WindowsWebPlayer
				|| Application.platform == RuntimePlatform.OSXPlayer
				|| Application.platform == RuntimePlatform.OSXWebPlayer) {
							// On desktop, press and release are read as mouse-button edges; a
							// press goes to the player on the clicked half, and the other player
							// gets false, which SetTouch ignores outside hold.
							bool touched = false;
							bool touched2 = false;
							if (Input.GetMouseButtonDown(0)) {
								countdown.start();
								if (isMultiplayer)
								{
									if (Input.mousePosition.x < (Screen.width / 2)) {
										touched = true;
									} else {
										touched2 = true;
									}
								}
								else
								{
									touched = true;
								}
								
								Players[0].SetTouch(touched);
								if (Players.Count>1)
									Players[1].SetTouch(touched2);

							} else if (Input.GetMouseButtonUp(0)) {
								touched = false;
								touched2 = false;
							
								Players[0].SetTouch(touched);
								if (Players.Count>1)
									Players[1].SetTouch(touched2);

							} 
						} else if (Application.platform == RuntimePlatform.Android) {
							// On Android, state is polled each frame from all current touches, so
							// a side stays pressed while any finger is on its half and releases
							// when none is.
							bool touched = false;
							bool touched2 = false;
							if (Input.touchCount>0) {
								countdown.start();
								for(int i = 0; i < Input.touchCount;i++)
								{
									if (isMultiplayer)
									{
										if (Input.GetTouch(i).position.x < (Screen.width / 2)) {
											touched = true;
										} else {
											touched2 = true;
										}
									}
									else
									{
										touched = true;
									}
								}
							} 	
							Players[0].SetTouch(touched);
							if (Players.Count>1)
								Players[1].SetTouch(touched2);
				}
			}
		}
		// Players update after input, so a press passed to SetTouch takes effect in the same
		// frame's Update.
		for(int i=0;i<Players.Count;i++)
		{
			if (Players[i].isInitialized) { Players[i].soundOnOff(); Players[i].Update(); }
		}
	
	}
}
