/*
 * Shows one of two spike sets and tints a point light according to the overlord's a3_R5_polarity:
 * false means Spikes A and colorA, true means Spikes B and colorB. The spikes are set only in
 * Start, while Update keeps the light colour in step with the flag.
 */
using UnityEngine;

public class A3R5Gambit : MonoBehaviour {
	private GameManager2 overlordReference;
	private GameObject spikesA; 
	private GameObject spikesB;
	private Light pointLight;

	public Color colorA;
	public Color colorB;

	void Awake() {
		overlordReference = GameObject.Find("OverLord").GetComponent<GameManager2>();
		spikesA = GameObject.Find("Spikes A");
		spikesB = GameObject.Find("Spikes B");
		pointLight = GameObject.Find("Point Light Spikes").GetComponent<Light>();

	}
	
	// Use this for initialization
	void Start () {
		if (overlordReference.a3_R5_polarity == false) {
			GameObjectHelper.SetActiveRecursively(spikesA, true);
			GameObjectHelper.SetActiveRecursively(spikesB, false);
			pointLight.color = colorA;
		} else {
			GameObjectHelper.SetActiveRecursively(spikesA, false);
			GameObjectHelper.SetActiveRecursively(spikesB, true);
			pointLight.color = colorB;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (overlordReference.a3_R5_polarity == false) {
			pointLight.color = colorA;
		} else {
			pointLight.color = colorB;
		}
	}
}
