using UnityEngine;

/// <summary>
/// Holds two face textures set in the inspector and has no behaviour of its own.
/// </summary>
public class facesScript : MonoBehaviour {

	public Texture2D neutral_suspicious;
	public Texture2D neutral_why;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
