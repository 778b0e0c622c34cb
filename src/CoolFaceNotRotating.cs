/*
 * Makes its object follow an assigned ball while starting invisible; other code shows or hides it
 * by switching the material color between white and clear.
 */
using UnityEngine;

public class CoolFaceNotRotating : MonoBehaviour {
	public GameObject ball;
	
	public GameObject Ball{
		get{return ball;}
		set{ball = value;}
	}
	// Use this for initialization
	void Start () {
		this.renderer.material.color = Color.clear;
	}
	
	public void ShowCoolface(){
		this.renderer.material.color = Color.white;
	}

	public void HideCoolface(){
		this.renderer.material.color = Color.clear;
	}

	// Update is called once per frame
	void Update () {
	
	
		if (ball != null)
		{
			Vector3 pos = ball.transform.position;
			pos.z = pos.z - 2;

			// Writes the ball's world position, shifted by -2 on z, into localPosition each frame
			// while a ball is set.
			transform.localPosition = pos;
		}

	}
}
