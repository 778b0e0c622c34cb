/*
 * Counts every collision of the ball and flags contact with the object tagged Floor, playing the
 * ball's audio on each collision while sound is enabled.
 */
using UnityEngine;

public class ballScript : MonoBehaviour {
	public int bounces;
	private bool touchedFloor;
	public bool soundActive=true;

	public bool TouchedFloor{
		get{
			// Reading the property consumes the flag: a true read clears it, so only the first
			// reader after a floor hit sees true.
			if (touchedFloor)
			{
				touchedFloor = false;
				return true;
			}
			else
			{
				return false;
			}

		}
		set{ touchedFloor=value; }
	}
	// Use this for initialization
	void Start () {
		bounces = 0;
	}

	public void ResetBounces(){
		bounces = 0;
	}

	// Update is called once per frame
	void Update () {
	}

	void OnCollisionEnter(Collision other){
		
		if(soundActive ==true)
		{
		this.audio.Play ();
		}
			
		this.bounces += 1;
		GameObject floor = GameObject.FindGameObjectWithTag("Floor");
		if (other.gameObject == floor)
		{
			touchedFloor = true;
		}
	}
}
