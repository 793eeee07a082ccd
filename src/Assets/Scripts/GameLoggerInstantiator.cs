using UnityEngine;

public class GameLoggerInstantiator : MonoBehaviour {

    public GameObject GameLoggerPrefab;
	// Use this for initialization
	void Start () {
        if (Application.isEditor)
        {
            // Spawns the logger only if none tagged GameLogger exists, so reloading a scene does
            // not duplicate the persistent instance.
            if (GameObject.FindGameObjectWithTag("GameLogger") == null)
            {

                Instantiate(GameLoggerPrefab);

            }
        }
        else
        {
            //Si es la build se cancela esta instancia del GameLogger
            GameObject.Destroy(this.gameObject);
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
}
