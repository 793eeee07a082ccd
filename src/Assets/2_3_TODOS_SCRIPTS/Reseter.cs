using UnityEngine;

public class Reseter : MonoBehaviour {

	public bool alphaReseter;

	void Awake () 
	{
		// Keeps this object alive across scene loads.
		DontDestroyOnLoad(this);
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
