using UnityEngine;
using System.Collections;

// Mantem o objeto (ex: o balao de fala) sobre o transform seguido (quem fala), a cada frame.
public class FollowTransform : MonoBehaviour {

	public Transform transformToFollow;

	void LateUpdate () {
		transform.position = transformToFollow.position;
	}
}
