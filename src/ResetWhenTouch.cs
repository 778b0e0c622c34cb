using UnityEngine;

public class ResetWhenTouch : MonoBehaviour {	
	public bool collided;
	
	// Use this for initialization
	void Start ()	
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnCollisionEnter(Collision other)
	{
		// Box colliders are skipped by comparing the runtime type name. Any other collider raises
		// the flag, and nothing here clears it.
		if (other.collider.GetType().ToString() != "UnityEngine.BoxCollider")
		{
			collided = true;
		}
	}	
}
