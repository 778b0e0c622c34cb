/*
 * Moves the hair object to follow the assigned player each frame, copying the player's y and z (z
 * shifted by -2) while keeping its own x; ShowDerpina and HideDerpina toggle visibility by setting
 * the material color to white or clear.
 */
using UnityEngine;

public class DerpinaHair : MonoBehaviour {
	private GameObject player;
	
	public GameObject Player
	{
		get { return this.player; }
		set { this.player = value; }
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	public void ShowDerpina(){
		this.renderer.material.color = Color.white;
	}

	public void HideDerpina(){
		this.renderer.material.color = Color.clear;
	}

	// Update is called once per frame
	void Update () 
	{

			if (player != null)
			{
				Vector3 pos = player.transform.position;
				pos.z = pos.z - 2;
				pos.x = this.transform.position.x;
			    transform.localPosition = pos;
		    }

	}
}
