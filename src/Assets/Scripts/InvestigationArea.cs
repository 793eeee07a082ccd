/*
 * Fades a child icon in while the player's attack-area collider is inside this trigger, and fades
 * it out otherwise. The fade-in also needs the area to be alive, the player's thought balloon to
 * have last played "Thought Out", and no NPC speech balloon or text manager to be running.
 * currentAlpha is kept on a 0–100 scale and applied as a fraction of the icon's starting alpha.
 * While the icon is visible it follows the player at followingOffset. Start caches the icon,
 * player and balloon that Update relies on.
 */
using UnityEngine;

public class InvestigationArea : MonoBehaviour {

	private float currentAlpha;
	private float startAlpha;
	public bool alive = true;
	private bool isKratOver = false;
	private Transform icon;
	public float speedIn = 100f;
	public float speedOut = 200f;

	//KRAT referance
	private Transform kratReference;
	public Vector3 followingOffset;
	private KratBalloonSpriteThought kratBalloon;

	void Start() {
		icon = transform.GetChild(0);
		// The material's original alpha is cached so that fades scale relative to it rather than
		// to full opacity.
		startAlpha = icon.renderer.material.color.a;
		kratReference = GameObject.FindWithTag("Player").transform;
		kratBalloon = GameObject.FindWithTag("KratBalloon").GetComponent<KratBalloonSpriteThought>();

		currentAlpha = 0;
		setAlpha (currentAlpha);
	}

	void Update() {

		//Investigation icon fade in and out
		if(isKratOver && alive && kratBalloon.lastAnimation == "Thought Out" && !IsAnyBalloonActive() && !IsAnyTxtActive()) {
			// currentAlpha is a percentage, so with speedIn 100 the icon reaches full strength in
			// about one second. One frame may overshoot 100 before the else branch clamps it.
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
			// Worked example: with startAlpha 0.8 and currentAlpha 50, the alpha written is 0.4.
			// Once currentAlpha sits at exactly 0, nothing is written or moved.
			setAlpha(startAlpha * currentAlpha / 100);
			icon.position = kratReference.transform.position + followingOffset;
		}
	}
	
	void OnTriggerEnter(Collider other) {
		// Entry is only registered while alive, but exit below always clears the flag.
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
		// Only these shader names are handled. The vertex shaders write alpha to materials 0 and
		// 1, so the icon needs two materials. Any other shader leaves the colour untouched.
		if(icon.renderer.material.shader.name == "Transparent/VertexLit" || icon.renderer.material.shader.name == "Transparent/Vertex Colored") {
			icon.renderer.materials[0].color = new Color(icon.renderer.materials[0].color.r, icon.renderer.materials[0].color.g, icon.renderer.materials[0].color.b, a);
			icon.renderer.materials[1].color = new Color(icon.renderer.materials[1].color.r, icon.renderer.materials[1].color.g, icon.renderer.materials[1].color.b, a);
		}
		else if(icon.renderer.material.shader.name == "Particles/Alpha Blended") {
			// This particle shader keeps its transparency in _TintColor instead of in the main
			// colour.
			icon.renderer.material.SetColor ("_TintColor", new Color(icon.renderer.material.GetColor ("_TintColor").r, icon.renderer.material.GetColor ("_TintColor").g, icon.renderer.material.GetColor ("_TintColor").b, a));
		}
	}
	
	bool IsAnyBalloonActive () {
		GameObject[] balloons = GameObject.FindGameObjectsWithTag("NpcBalloon");
		foreach (GameObject balloon in balloons) {
			// Any NPC balloon whose last animation is "Speach In" blocks the fade-in.
			if(balloon.GetComponent<NPCBalloonSpriteTalk>().lastAnimation == "Speach In")
				return true;
		}
		return false;
	}
	
	bool IsAnyTxtActive () {
		GameObject[] txtList = GameObject.FindGameObjectsWithTag("txtManager");
		foreach (GameObject txt in txtList) {
			// Objects tagged txtManager that have no TextManager are skipped.
			if(txt.GetComponent<TextManager>() != null && txt.GetComponent<TextManager>().IsRunning())
				return true;
		}
		return false;
	}

	public float CurrentAlpha() {
		return currentAlpha;
	}
}
