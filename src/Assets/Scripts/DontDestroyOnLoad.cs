/*
 * Keeps this object alive across scene loads until an object tagged Player enters its trigger,
 * which destroys it.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {
	
	public Collider autoDestructCollider;
	
	// Use this for initialization
	void Start () {
		
		DontDestroyOnLoad(this);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player") 
		{
			Destroy(gameObject);
		}
	}
}
