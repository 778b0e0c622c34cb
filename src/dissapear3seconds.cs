using UnityEngine;


public class dissapear3seconds : MonoBehaviour {
	public bool visible=true;
	private float alfa=1;
	// Use this for initialization
	void Start () 
	{
		visible=true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Debug.Log(this.renderer.material.color);
		// After 4 s, alpha drops by 0.05 per frame, so it falls below 0 in about 20 frames.
		if (Time.timeSinceLevelLoad > 4)
		{
			Color newColor =  this.renderer.material.color;
		    alfa-=.05f;
		    newColor.a = alfa;
		
		    this.renderer.material.color=newColor;
		}
		// Setting visible to false is what lets main start reading multiplayer input.
		if (alfa <0)
		{
			this.enabled=false;
			visible=false;
		}
	}
	
}
