/*
 * Cycles the spikes forever: every spikeArrayTimer1 seconds it activates the children of
 * spikeArray1 named Spikes Corner 1, then Corner 2, 3 and 4, then the one named Spikes, and waits
 * once more before repeating. With a 1-second timer a full cycle takes 6 seconds.
 */
using UnityEngine;
using System.Collections;

public class SUR19TimedSpikes : MonoBehaviour {
	
	public GameObject spikeArray1;
	public float spikeArrayTimer1;
	
	// Use this for initialization
	void Start () {
		// Started by name, so StopCoroutine("SpikeTick") can stop it.
		StartCoroutine("SpikeTick");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	IEnumerator SpikeTick () {
		while( true ){
			yield return new WaitForSeconds(spikeArrayTimer1);
			// Children are searched again at each step, and every one with the matching name is
			// triggered; this overload only returns active Spikes components.
			foreach (Spikes spikeControl in spikeArray1.GetComponentsInChildren<Spikes>()) {
				if (spikeControl.name == "Spikes Corner 1") {
					spikeControl.SendMessage("M_Activate","Zoeira");
				}	
			}
			yield return new WaitForSeconds(spikeArrayTimer1);
			foreach (Spikes spikeControl in spikeArray1.GetComponentsInChildren<Spikes>()) {
				if (spikeControl.name == "Spikes Corner 2") {
					spikeControl.SendMessage("M_Activate","Zoeira");
				}	
			}
			yield return new WaitForSeconds(spikeArrayTimer1);
			foreach (Spikes spikeControl in spikeArray1.GetComponentsInChildren<Spikes>()) {
				if (spikeControl.name == "Spikes Corner 3") {
					spikeControl.SendMessage("M_Activate","Zoeira");
				}	
			}
			yield return new WaitForSeconds(spikeArrayTimer1);
			foreach (Spikes spikeControl in spikeArray1.GetComponentsInChildren<Spikes>()) {
				if (spikeControl.name == "Spikes Corner 4") {
					spikeControl.SendMessage("M_Activate","Zoeira");
				}	
			}
			yield return new WaitForSeconds(spikeArrayTimer1);
			foreach (Spikes spikeControl in spikeArray1.GetComponentsInChildren<Spikes>()) {
				if (spikeControl.name == "Spikes") {
					spikeControl.SendMessage("M_Activate","Zoeira");
				}	
			}
			// This sixth wait is the gap between the last step and Corner 1 of the next cycle.
			yield return new WaitForSeconds(spikeArrayTimer1);
		}
	}
}
