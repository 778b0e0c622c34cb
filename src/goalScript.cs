using UnityEngine;

public class goalScript : MonoBehaviour {
	public bool collided;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Any trigger entry sets the flag. Player clears it on reset; this script never does.
	/// </summary>
	void OnTriggerEnter(Collider other) 
	{
		this.collided = true;
	}
}
