using UnityEngine;
using System.Collections;

public class AlphaVariationDeluxe : MonoBehaviour {

	// o alpha do material vai de maxAlpha a minAlpha e volta, cada ida levando variationTime segundos
	public float minAlpha = 0f;
	public float maxAlpha = 1f;
	public float variationTime = 1f;
	public bool isActive = true;

	private float startTime;

	// Use this for initialization (chamado tambem de fora para recomecar a variacao, ex: MiniObjectHolder ao trocar o material)
	public void Start () {
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(isActive)
		{
			float percentage = 0.5f - 0.5f * Mathf.Cos(Mathf.PI * (Time.time - startTime) / variationTime);
			SetAlpha(Mathf.Lerp(maxAlpha, minAlpha, percentage));
		}
	}

	void SetAlpha(float alpha) {
		if(renderer.material.HasProperty("_Color"))
		{
			renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, alpha);
		}
		else
		{
			renderer.material.SetColor("_TintColor", new Color(renderer.material.GetColor("_TintColor").r, renderer.material.GetColor("_TintColor").g, renderer.material.GetColor("_TintColor").b, alpha));
		}
	}

	void M_Activate() {
		isActive = true;
		startTime = Time.time;
	}

	void M_Deactivate() {
		isActive = false;
	}
}
