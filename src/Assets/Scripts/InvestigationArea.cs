using UnityEngine;

public class InvestigationArea : MonoBehaviour {

	private float currentAlpha;
	private float startAlpha;
	public bool alive = true;
	private bool isKratOver = false;
	private Transform iconMaterial;
	public float speedIn = 100f;
	public float speedOut = 200f;

	//KRAT referance
	private Transform kratReference;
	public Vector3 followingOffset;
	private KratBalloonSpriteThought kratBalloon;

	void Start() {
		iconMaterial = transform.GetChild(0);
		startAlpha = iconMaterial.renderer.material.color.a;
		kratReference = GameObject.FindWithTag("Player").transform;
		kratBalloon = GameObject.FindWithTag("KratBalloon").GetComponent<KratBalloonSpriteThought>();

		currentAlpha = 0;
		setAlpha (currentAlpha);
	}

	void Update() {

		//Investigation icon fade in and out
		if(isKratOver && alive && kratBalloon.lastAnimation == "Thought Out" && !IsAnyBalloonActive() && !IsAnyTxtActive()) {
			if (currentAlpha < 100)
				currentAlpha += speedIn * Time.deltaTime;
			else
				currentAlpha = 100;
		}
		else {
			if (currentAlpha > 0)
				currentAlpha -= speedOut * Time.deltaTime;
			else
				currentAlpha = 0;
		}

		if(currentAlpha != 0) {
			setAlpha(startAlpha * currentAlpha / 100);
			iconMaterial.position = kratReference.transform.position + followingOffset;
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if(alive) {
			if(other.tag == "KratAttackArea") {
				isKratOver = true;
			}
		}
	}
	
	void OnTriggerExit(Collider other) {
		if(other.tag == "KratAttackArea") {
			isKratOver = false;
		}
	}
	
	public void setAlpha(float a) {
		if(iconMaterial.renderer.material.shader.name == "Transparent/VertexLit" || iconMaterial.renderer.material.shader.name == "Transparent/Vertex Colored") {
			iconMaterial.renderer.materials[0].color = new Color(iconMaterial.renderer.materials[0].color.r, iconMaterial.renderer.materials[0].color.g, iconMaterial.renderer.materials[0].color.b, a);
			iconMaterial.renderer.materials[1].color = new Color(iconMaterial.renderer.materials[1].color.r, iconMaterial.renderer.materials[1].color.g, iconMaterial.renderer.materials[1].color.b, a);
		}
		else if(iconMaterial.renderer.material.shader.name == "Particles/Alpha Blended") {
			iconMaterial.renderer.material.SetColor ("_TintColor", new Color(iconMaterial.renderer.material.GetColor ("_TintColor").r, iconMaterial.renderer.material.GetColor ("_TintColor").g, iconMaterial.renderer.material.GetColor ("_TintColor").b, a));
		}
	}
	
	bool IsAnyBalloonActive () {
		GameObject[] balloons = GameObject.FindGameObjectsWithTag("NpcBalloon");
		foreach (GameObject balloon in balloons) {
			if(balloon.GetComponent<NPCBalloonSpriteTalk>().lastAnimation == "Speach In")
				return true;
		}
		return false;
	}
	
	bool IsAnyTxtActive () {
		GameObject[] txtList = GameObject.FindGameObjectsWithTag("txtManager");
		foreach (GameObject txt in txtList) {
			if(txt.GetComponent<TextManager>() != null && txt.GetComponent<TextManager>().IsRunning())
				return true;
		}
		return false;
	}

	public float CurrentAlpha() {
		return currentAlpha;
	}
}
