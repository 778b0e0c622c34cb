/*
 * Flips soundActive when a click hits this object's collider and shows the matching texture.
 */
using UnityEngine;

public class speaker : MonoBehaviour {
	public Texture2D speaker_on;
	public Texture2D speaker_off;
	public bool soundActive = true;
	// Use this for initialization
	void Start () {
		}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			if(this.collider.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit, Mathf.Infinity))  
			{
				soundActive = !soundActive;
			}
			// Runs on every click, even a miss, so the texture matches soundActive afterward.
			if (soundActive) {
					this.renderer.material.mainTexture = speaker_on;
			} 
			else 
			{
					this.renderer.material.mainTexture = speaker_off;
			}
			
		}
	}
}
