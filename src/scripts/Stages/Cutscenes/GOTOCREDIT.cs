using UnityEngine;

public class GOTOCREDIT : MonoBehaviour {

	private GameObject kratReference;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Keeps this object alive across scene loads.
	/// </summary>
	private void M_Activate(){
		DontDestroyOnLoad(this);
	}
}
