using UnityEngine;
using System.Collections;

public class Spikes : MonoBehaviour {
	
	// quanto tempo os espinhos ficam levantados
	public float upTime = 1f;
	
	private bool isUp;
	private PackedSprite spikesSprite;
	
	// Use this for initialization
	void Start () {
		spikesSprite = GetComponent<PackedSprite>();
	}
	
	// quem ativou (Player, Children, Zoeira...) nao muda nada: sobem e descem
	IEnumerator M_Activate(string activator) {
		if(!isUp)
		{
			isUp = true;
			spikesSprite.DoAnim("Up");
			yield return new WaitForSeconds(upTime);
			spikesSprite.DoAnim("Down");
			isUp = false;
		}
	}
	
	// a alavanca, ao desligar, abaixa os espinhos
	void M_Deactivate() {
		// Cancels a pending rise/fall cycle so its later Down and isUp reset cannot run after
		// this.
		StopAllCoroutines();
		if(isUp)
		{
			spikesSprite.DoAnim("Down");
			isUp = false;
		}
	}
	
	void OnTriggerStay(Collider other) {
		if(isUp && other.tag == "Player")
		{
			// Sent on every physics step while the player stays inside and the spikes are up, with
			// the current time.
			other.SendMessage("activateMessage", Time.time);
		}
	}
}
