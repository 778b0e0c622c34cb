/*
 * Drives one shooter through a per-frame state machine. SetTouch moves start to click on a press
 * and hold to release on a lift, and Update applies the jump, keeps the ball at the hand, fires
 * it, then waits for the goal triggers or a floor hit before resetting. A point needs both goal
 * and goalDown to report collided during waiting, and a floor hit without a point zeroes the
 * combo. Combo tiers and bounce flags pick the face texture shown on guy. Enlarged HUD labels
 * shrink back by 0.05 per frame.
 */
using UnityEngine;

public class Player
{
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
	/// <summary>
	/// States advance start, click, hold, release, waiting, reset and back to start; click and
	/// release are entered only from SetTouch, the others only from Update.
	/// </summary>
	public enum States {start, click, hold, release, waiting, reset};
	
	/// <summary>
	/// Marks a press in progress, so a press is taken only once and a lift counts only after a
	/// press.
	/// </summary>
	private bool isTouch = false;
	
	private float shot_x;
	private float shot_y;
	private float shot_torque;
	private float random_combo;
	public bool combo20 = false;
	public bool combo15 = false;
	public bool combo10 = false;
	public bool combo5 = false;
	public bool fail20 = false;
	public bool fail15 = false;
	public bool fail10 = false;
	public bool fail5 = false;
	public bool bouncedalot = false;
	public bool bouncedmissed = false;
	public bool bouncedhit = false;
	public bool combobreaker = false;
	public bool failbreaker = false;

	/// <summary>
	/// scored lets the waiting branch add a point at most once per shot; failed latches the
	/// ball-went-away outcome until reset.
	/// </summary>
	private bool scored = false;
	private bool failed = false;

	public int maxCombo = 0;
	public int nowCombo = 0;
	public float upRandom;
	public float forwardRandom;
	public float torqueRandom;

	private States state;
	
	/// <summary>
	/// Captured by SetGuy and restored to guy on every reset.
	/// </summary>
	private Vector3 startPosition;

	private bool soundActive = true;
	
	public bool isInitialized = false;
	public GameObject guy;
	public GameObject ball;
	public GameObject DerpinaHair;
	public GameObject hudCombo;
	public GameObject hudScore;
	public GameObject hudMax;
	public GameObject goal;
	public GameObject goalDown;
	public GameObject ballWentAway;
	public GameObject okayFace;
	public int score=0;
	public int shots=0;
	
	/// <summary>
	/// Base shot forces, set by main before play; player two receives a negated base_up.
	/// </summary>
	public int base_up=0;
	public int base_forward=0;
	public int player_jump = 1190;
	public float ball_relative_start;
	
	/// <summary>
	/// Scale given to a HUD label when its value changes; UpdateHudAnimation shrinks it back toward
	/// 1.
	/// </summary>
	public float bigscore = 1.2f;

	public Player()
	{
		this.state = States.start;
	}

	/// <summary>
	/// Requires DerpinaHair to be set and to carry a DerpinaHair component.
	/// </summary>
	public void SetDerpina(bool enabled)
	{
		if (enabled)
			this.DerpinaHair.GetComponent<DerpinaHair>().ShowDerpina();
		else
			this.DerpinaHair.GetComponent<DerpinaHair>().HideDerpina();
	}
	/// <summary>
	/// Called each frame from Update; any label above scale 1 loses 0.05 on every axis per call, so
	/// 1.2 falls back to about 1.0 in four calls.
	/// </summary>
	public void UpdateHudAnimation()
	{

		if (hudCombo != null)
		{
			Vector3 scale = hudCombo.transform.localScale;
			if (scale.x > 1)
			{
				hudCombo.transform.localScale = new Vector3(
						hudCombo.transform.localScale.x -.05f,
						hudCombo.transform.localScale.y -.05f,
						hudCombo.transform.localScale.z -.05f);
			}
		}
		
		if (hudScore!=null)
		{
			Vector3 scale = hudScore.transform.localScale;
			if (scale.x > 1)
			{
				hudScore.transform.localScale = new Vector3(
						hudScore.transform.localScale.x -.05f,
						hudScore.transform.localScale.y -.05f,
						hudScore.transform.localScale.z -.05f);
			}
		}
		
		if (hudMax!=null)
		{
			Vector3 scale = hudMax.transform.localScale;
			if (scale.x > 1)
			{
				hudMax.transform.localScale = new Vector3(
						hudMax.transform.localScale.x -.05f,
						hudMax.transform.localScale.y -.05f,
						hudMax.transform.localScale.z -.05f);
			}
		}
	}
	public void Update()
	{

		UpdateHudAnimation();
		switch (this.state)
		{
				// en caso que esté listo, presiona y espera para quitarle la gravedad
			case States.click:
				//empieza a agarrar la pelota, da una pequena pichada y suelta la pelota
				this.guy.transform.rigidbody.AddForce(0,player_jump,0);
				// Hold begins on the next Update, so the upward jump force is applied once per
				// press.
				this.state = States.hold;
				break;
				
				// Una vez que le quita la gravedad el estado debe ser HOLD
				// poner la posicion de la pelota en la mano mientras
			case States.hold:
				// Pins the ball to the guy's hand every frame while held: x offset by
				// ball_relative_start, 0.8 above, fixed z of 8.
				ball.transform.position = new Vector3(
				this.guy.transform.position.x + ball_relative_start, 
				this.guy.transform.position.y + 0.8f, 
				8); 
				break;
				
				//al soltar la pelota, se le aplica fuerza hacia arriba
			case States.release:
				// Spread grows with the current combo and caps at 10: combo 0 gives exactly the
				// base forces, combo 4 scales each random range by 0.4 (upRandom about -20 to 20),
				// and combo 10 or more uses the full ranges.
				random_combo = Mathf.Min(10,nowCombo) / 10.0f;
				upRandom = Random.Range(-50,50) * random_combo;
				forwardRandom = Random.Range(-25,25) * random_combo;
				torqueRandom = Random.Range(-150,150) * random_combo;
				
				shot_y=base_up + upRandom;
				shot_x=base_forward + forwardRandom;
				// The ball becomes a physics body only here, so force and torque act on it from
				// release onward.
				this.ball.transform.rigidbody.isKinematic = false;
				this.ball.transform.rigidbody.AddForce(shot_y,shot_x,0);
				this.ball.transform.rigidbody.AddTorque(new Vector3(0,0,torqueRandom));
				this.state = States.waiting;
				break;
				
				//regresa la pelota a la mano, hace cinematica a mieno y
				//regresa al estado start
			case States.reset:
				// A shot that ended without scoring breaks the combo and still counts as a shot; a
				// scored shot was already counted in waiting.
				if (!scored) 
				{
					nowCombo = 0;
					HudUpdateScore(score,++shots);
				}
				scored = false;
				this.guy.renderer.material.mainTexture = neutral_suspicious;
				this.guy.transform.position = startPosition;
				this.guy.transform.rigidbody.isKinematic = true;
				ball.transform.position = new Vector3(
					guy.transform.position.x + ball_relative_start, 
					guy.transform.position.y + 0.8f, 
					8); 
				this.ball.transform.rigidbody.isKinematic = true;
				// Goal flags are cleared here, or the next shot would score as soon as it entered
				// waiting.
				this.goal.GetComponent<goalScript>().collided = false;
				this.goalDown.GetComponent<goalScript>().collided = false;
				HudCombo(nowCombo);
				this.state = States.start;
				ball.GetComponent<ballScript>().ResetBounces();
				failed = false;
				combo20 = false;
				combo15 = false;
				combo10 = false;
				combo5 = false;
				fail20 = false;
				fail15 = false;
				fail10 = false;
				fail5 = false;
				
				bouncedalot = false;
				bouncedmissed = false;
				bouncedhit = false;
				combobreaker = false;
				failbreaker = false;

				this.okayFace.GetComponent<CoolFaceNotRotating>().HideCoolface();
				break;
				
			case States.start:
				break;
				
			case States.waiting:
				// A point needs both triggers flagged during this shot; scored stops the same shot
				// from adding again on later frames.
				if (goal.GetComponent<goalScript>().collided && !scored && goalDown.GetComponent<goalScript>().collided)
				{
					scored = true;
					HudUpdateScore(++score, ++shots);
					// Score and shots are incremented before display, and the label is enlarged
					// for UpdateHudAnimation to shrink.
					hudScore.transform.localScale=new Vector3(bigscore,bigscore,bigscore);
					if(soundActive == true)
					{
					goal.audio.Play();
					}
					nowCombo +=1;
					hudCombo.transform.localScale=new Vector3(bigscore,bigscore,bigscore);
					if (nowCombo > maxCombo)
					{
						maxCombo = nowCombo;
						hudMax.transform.localScale=new Vector3(bigscore,bigscore,bigscore);
					}
					// Only one tier flag is true per shot, because reset clears all of them; for
					// example nowCombo 7 sets combo5 and 12 sets combo10.
					if (nowCombo > 19)
					{
						combo20 = true;
					}
					else if (nowCombo > 14)
					{
						combo15 = true;
					}
					else if (nowCombo > 9)
					{
						combo10 = true;
					}
					else if (nowCombo > 4)
					{
						combo5 = true;
					}
						
					HudCombo(nowCombo);
					HudMax(maxCombo);
				}
				// TouchedFloor clears itself when read as true, so this read consumes the floor
				// hit.
				if (ball.GetComponent<ballScript>().TouchedFloor)
				{
					state = States.reset;
				}
				
				// More than three collisions of the ball during this shot; bounces is zeroed at
				// reset.
				if (ball.GetComponent<ballScript>().bounces > 3 )
				{
					bouncedalot = true;
					
				}
				// Later checks overwrite earlier textures, so the last matching rule sets the face
				// each frame.
				if (combo5)
				{
					this.guy.renderer.material.mainTexture = happy_smile;
				}
				if (combo10)
				{
					this.guy.renderer.material.mainTexture = happy_big_smile;
				}
				
				if (combo15 || combo20)
				{
					this.guy.renderer.material.mainTexture = happy_epic_win;
				}
				// After many bounces the face shows surprise unless the shot scored; if the ball
				// has entered the went-away trigger, failed latches, the cool face appears and
				// this block stops running until reset.
				if (bouncedalot && !failed)
				{
					this.guy.renderer.material.mainTexture = surprised_rage_clean;
					if (scored)
					{
						this.guy.renderer.material.mainTexture = happy_big_smile;
					}
					else if (ballWentAway.GetComponent<bola_went_away>().collided)
					{
						failed = true;
						okayFace.GetComponent<CoolFaceNotRotating>().ShowCoolface();
						this.guy.renderer.material.mainTexture = neutral_wait;
					}
				}
				break;
		}
	
	}
	/// <summary>
	/// Copies the Speaker object's setting into the ball and then into this player, so both ball
	/// and goal sounds follow it; main calls this every frame, and an object tagged Speaker must
	/// exist.
	/// </summary>
	public void soundOnOff()
	{
		ball.GetComponent<ballScript>().soundActive = GameObject.FindGameObjectWithTag("Speaker").GetComponent<speaker>().soundActive;
		soundActive = ball.GetComponent<ballScript>().soundActive;
	}

	
	/// <summary>
	/// A press is accepted only in start and a lift only in hold; main may pass the same value on
	/// many frames, and the isTouch check ignores the repeats.
	/// </summary>
	public void SetTouch(bool touched)
	{
		if (!this.isTouch && touched != false && this.state == States.start)
		{
			this.isTouch = true;
			//apenas toca, se quita la gravedad
			this.guy.transform.rigidbody.isKinematic = false;
			
			this.state = States.click;
		}
		else if (this.isTouch && touched == false && this.state == States.hold)
		{
			this.isTouch = false;
			// al soltar, debe arrojar la pelota y regresar todo al estado inicial
			state=States.release;
		}
	}
	
	/// <summary>
	/// Must run before any reset, since startPosition is the guy's position at the time of this
	/// call.
	/// </summary>
	public void SetGuy(GameObject guy)
	{
		this.guy = guy;
		this.startPosition = guy.transform.position;
	}
	/// <summary>
	/// Setting the hand offset marks the player ready; main updates only initialized players.
	/// </summary>
	public void SetBallrelativeStart(float relativeStart)
	{
		ball_relative_start = relativeStart;
		isInitialized = true;
	}
	
	/// <summary>
	/// Pads single digits to two characters, so 7 shows as 07 and 12 as 12.
	/// </summary>
	private void HudUpdateScore(int score, int total)
	{
		string prefix= string.Empty;
		if (score<10)
		{
			prefix = "0";
		}
			
		hudScore.GetComponent<TextMesh>().text = 
			prefix + score.ToString();
	}

	/// <summary>
	/// Same two-digit padding, applied to the combo label.
	/// </summary>
	private void HudCombo(int value)
	{
		string prefix= string.Empty;
		if (value<10)
		{
			prefix = "0";
		}
			
		hudCombo.GetComponent<TextMesh>().text = 
			prefix + value.ToString();
	}
	private void HudMax(int value)
	{
		string prefix= string.Empty;
		if (value<10)
		{
			prefix = "0";
		}
			
		hudMax.GetComponent<TextMesh>().text = 
			prefix + value.ToString();
	}

	public void SetDerpinaHair(GameObject derpinaHair)
	{
		this.DerpinaHair = derpinaHair;
	}
	
	
	
	public void SetBall(GameObject ball)
	{
		this.ball = ball;
	}
	public void SetOkayFace(GameObject okayFace)
	{
		this.okayFace = okayFace;
	}
}
