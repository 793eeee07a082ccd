using UnityEngine;
using System.Collections;

public class AutoTile : MonoBehaviour {

	// o material que a superficie usa, compartilhado por ela (quem muda a cor dele muda a superficie)
	public Material referenceMaterial;

	// Use this for initialization
	void Start () {
		renderer.sharedMaterial = referenceMaterial;
	}
}
