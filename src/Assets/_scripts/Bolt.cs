using UnityEngine;

public class Bolt : MonoBehaviour {

	// Part of the components of the frozen shit 

	void OnParticleCollision(GameObject other) {
		// when this tiny thingy hit the ground, it should stop, so the air don't
		// keep hitting the ground and keepng the sound going on and on and on and on
		GetComponent<ParticleEmitter>().emit = false;
	}
}
