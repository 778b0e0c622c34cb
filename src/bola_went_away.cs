using UnityEngine;

public class bola_went_away : MonoBehaviour {
	public bool collided;
	public int frame_counter;
	
	// Use this for initialization
	void Start () 
	{
		frame_counter = 0; 
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Keeps the flag up for about ten frames after a trigger, then clears it.
		if (collided)
		{
			frame_counter+=1;
		}
		if (frame_counter >10)
		{
			frame_counter = 0;
			collided = false;
		}
	}
	
	void OnTriggerEnter(Collider other) 
	{
		collided = true;
	}
	
}
