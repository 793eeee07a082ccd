using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class SolomonPositionalSound : MonoBehaviour {

	// o chamado do Lesser Key: mais alto quanto mais perto o Krat esta (entre o minDistance e o maxDistance do AudioSource)
	public float maxVolume = 1f;

	private Transform kratTransform;
	private bool kratGotIt;

	// Use this for initialization
	void Start () {
		kratTransform = GameObject.FindGameObjectWithTag("Player").transform;
		audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
		if(!kratGotIt)
		{
			audio.volume = Mathf.Lerp(maxVolume, 0f, (Vector3.Distance(kratTransform.position, transform.position) - audio.minDistance) / (audio.maxDistance - audio.minDistance));
		}
	}

	// o DjinnCutscene avisa quando o Krat pega o livro
	void KratGotIt()
	{
		kratGotIt = true;
		audio.Stop();
	}
}
