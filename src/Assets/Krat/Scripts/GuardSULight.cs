/*
 * Each frame, tints this object's light to match the AI state of the Guard on its parent, and
 * fades the light out once that guard dies.
 */
using UnityEngine;

public class GuardSULight : MonoBehaviour {

	Guard parentReference;
	public Color patrolColor;
	public Color listenColor;
	public Color pursuitColor;
	public Color checkLadosColor;
	public Color attackColor;

	// Use this for initialization
	void Start () {
		// The parent must carry a Guard component; Start runs before the first Update, so the
		// reference is ready when Update reads it.
		parentReference = transform.parent.GetComponent<Guard> ();
	}
	
	// Update is called once per frame
	void Update () {
		// States not matched below leave whatever color was last set.
		if (parentReference.currentState == Guard.States.Patrol)
			light.color = patrolColor;
		else if (parentReference.currentState == Guard.States.Search || parentReference.currentState == Guard.States.HUH1)
			light.color = listenColor;
		else if (parentReference.currentState == Guard.States.Pursuit || parentReference.currentState == Guard.States.Hey)
			light.color = pursuitColor;
		else if (parentReference.currentState == Guard.States.CheckLados)
			light.color = checkLadosColor;
		else if (parentReference.currentState == Guard.States.Die)
			light.intensity = Mathf.Lerp (light.intensity, 0, Time.deltaTime);
	}


}
