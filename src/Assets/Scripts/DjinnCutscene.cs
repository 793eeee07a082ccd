/*
 * Runs a staged cutscene whose progress is stored as djiinCutsceneLevel on the OverLord
 * GameManager2. Start hides the Lesser renderer and the silver palace, then replays every stage up
 * to the saved level, so a reloaded scene matches earlier progress. Update moves play forward: the
 * finished bottle text sets level 2, seeing the key sets level 4, and the djinn is hidden once
 * cutscene2 ends. The moveTo methods choose the index id, and Update eases the djinn toward that
 * waypoint. CrossFadePalace uses SetAlphaAndIntensityRecursively to fade the golden palace
 * hierarchy out while the silver one fades in.
 */
using UnityEngine;
using System.Collections;

public class DjinnCutscene : MonoBehaviour {

	public TextManager bottleText;
	public GameObject bottleInvArea;

	public TextManager cutscene1;
	public TextManager cutscene2;

	public GameObject djinn;
	/// <summary>
	/// djinnPositions and djinnMoveSpeed share the index id, which reaches 3 through moveTo4, so
	/// both arrays need at least four entries.
	/// </summary>
	public Vector3[] djinnPositions;
	private int id;
	public float[] djinnMoveSpeed;

	public GameObject lesserKeyOfSalomon;

	public GameObject silverPalace;
	public GameObject goldenPalace;
	public AnimationCurve palaceFadeCurve;
	public float palaceFadeTime;
	public Light directionalLightSilver;
	public GameObject directionalFaridFlick;
	public GameObject puzzleTable;

	public GameObject timeToGoText;

	public PackedSprite djinnBootle;
	public SameRoomChanger portas;

	private MeshRenderer lesserKratAnimation;

	private GameObject lightsManagerReference;

	public GameObject Entrada;

	public GameObject hugeSword;

	public LightningsManager lightningsManagerReference;
	public LightningsManager lightningsManager2;

	public SolomonPositionalSound solomonSoundReference;

	// Use this for initialization
	void Start () {
		// The alpha is set to zero so FadeInLesserKeyOfSalomon can fade it in from invisible.
		// Update reads this renderer's enabled flag to decide whether the key stage has already
		// run.
		lesserKratAnimation = GameObject.Find ("Lesser").GetComponent<MeshRenderer> ();
		lesserKratAnimation.material.color = new Color (lesserKratAnimation.material.color.r, lesserKratAnimation.material.color.g, lesserKratAnimation.material.color.b, 0f);

		silverPalace.SetActive (false);
		SetAlphaAndIntensityRecursively (silverPalace, 0f, 0f);
		silverPalace.SetActive (false);
		directionalLightSilver.gameObject.SetActive (false);

		lightsManagerReference = GameObject.Find ("LIGHTSMANAGER");

		// The saved level is replayed here, after the palace reset above, so that the level 3
		// crossfade starts from zeroed values.
		SetCutsceneLevel (GameObject.Find ("OverLord").GetComponent<GameManager2> ().djiinCutsceneLevel);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(bottleText != null && bottleText.gameObject.activeSelf && bottleText.done)
		{
			bottleText.gameObject.SetActive(false);
			bottleInvArea.SetActive(false);
			cutscene1.gameObject.SetActive(true);
			// Storing level 2 makes a reload skip straight to the puzzle table state.
			GameObject.Find ("OverLord").GetComponent<GameManager2> ().djiinCutsceneLevel = 2;
		}

		if(djinn != null)
		{
			// Only x and z move and y is left unchanged. The lerp factor deltaTime times speed
			// closes a fraction of the remaining gap each frame; with speed 2 at 60 fps that is
			// about 3.3%. Mathf.Lerp clamps the factor at 1, so a large factor snaps the djinn
			// onto the waypoint.
			djinn.transform.localPosition = new Vector3(Mathf.Lerp (djinn.transform.localPosition.x, djinnPositions[id].x, Time.deltaTime * djinnMoveSpeed[id]), djinn.transform.localPosition.y, 
			                                            Mathf.Lerp (djinn.transform.localPosition.z, djinnPositions[id].z, Time.deltaTime * djinnMoveSpeed[id]));
		}

		// Enabling the renderer inside the block keeps the block from running a second time.
		if(!lesserKratAnimation.enabled && GameObject.Find ("MObjectsInGame").GetComponent<MObjectsInGame>().HasBeenSeen("The Lesser Key of Solomon"))
		{
			lesserKratAnimation.enabled = true;
			StartCoroutine (FadeInLesserKeyOfSalomon());

			solomonSoundReference.SendMessage("KratGotIt");

			lesserKeyOfSalomon.SetActive (false);

			timeToGoText.SetActive(true);

			GameObject.FindGameObjectWithTag ("Player").GetComponent<KratSpriteManager> ().objectHolding = MiniObjectHolder.MiniObject.LesserKey;

			GameObject.Find ("OverLord").GetComponent<GameManager2> ().djiinCutsceneLevel = 4;
			portas.SendMessage("M_Activate");
		}

		if(cutscene2.gameObject.activeSelf && cutscene2.done)
		{
			djinn.gameObject.SetActive(false);
			foreach(GameObject ps in djinn.GetComponent<Djiin>().particleSystems)
			{
				ps.SetActive(false);
			}
		}
	}

	/// <summary>
	/// These methods only change the target index. The actual movement happens in Update.
	/// </summary>
	void moveTo1()
	{
		id = 0;
	}

	void moveTo2()
	{
		id = 1;
	}

	void moveTo3()
	{
		id = 2;
	}

	void moveTo4()
	{
		id = 3;
	}

	void ChangePalace()
	{
		StartCoroutine (CrossFadePalace ());
	}

	IEnumerator FadeInLesserKeyOfSalomon()
	{
		while (lesserKratAnimation.material.color.a < 1f) {
			// Each frame the alpha closes a deltaTime fraction of its gap to 1, which is about
			// 1.7% at 60 fps, so it eases in rather than rising linearly.
			lesserKratAnimation.material.color = new Color(lesserKratAnimation.material.color.r, lesserKratAnimation.material.color.g, lesserKratAnimation.material.color.b, Mathf.Lerp(lesserKratAnimation.material.color.a, 1f, Time.deltaTime));
			yield return null;
		}
	}

	IEnumerator CrossFadePalace()
	{
		lightningsManager2.SendMessage("M_SingleLightning", 2);
		
		// Progress is measured from elapsed Time.time, so the fade lasts palaceFadeTime seconds at
		// any frame rate. For example, 1 s into a 2 s fade gives 0.5.
		float fadeStartTime = Time.time;
		float currPercentage = 0f;
		
		// The scene lights stay off during the fade and are switched back on after the loop.
		lightsManagerReference.SetActive (false);
		
		directionalLightSilver.intensity = 0f;
		directionalLightSilver.gameObject.SetActive(true);
		
		SetAlphaAndIntensityRecursively (silverPalace, 0f, 0f);
		silverPalace.SetActive (true);
		
		while (currPercentage < 1f) {
			currPercentage = (Time.time - fadeStartTime) / palaceFadeTime;
			float alphaCurrValue = palaceFadeCurve.Evaluate(currPercentage);

			// Lights get three times the curve value. A curve value of 0.5 gives the silver palace
			// alpha 0.5 and intensity 1.5, and the golden palace the complement, 0.5 and 1.5.
			SetAlphaAndIntensityRecursively(silverPalace, alphaCurrValue, alphaCurrValue * 3f);
			SetAlphaAndIntensityRecursively(goldenPalace, (1f - alphaCurrValue), (1f - alphaCurrValue) * 3f);

			yield return null;
		}
		
		directionalFaridFlick.SetActive(false);
		lightsManagerReference.SetActive (true);
	}
	
	/// <summary>
	/// Walks the hierarchy depth first. Non-directional lights take the intensity argument.
	/// Directional lights named in the branches take alpha times a fixed factor, and any other
	/// directional light is left unchanged.
	/// </summary>
	void SetAlphaAndIntensityRecursively(GameObject root, float alpha, float intensity)
	{
		if(root.GetComponent<Light> () != null)
		{
			Light light = root.GetComponent<Light>();
			if(light.type != LightType.Directional)
			{
				light.intensity = intensity;
			}
			else
			{
				if(root.name == "Inside A2")
				{
					light.intensity = alpha * 0.9f;
				}
				else if(root.name == "Flick1")
				{
					light.intensity = alpha * 0.5f;
				}
				else if(root.name == "Flick2")
				{
					light.intensity = alpha * 0.1f;
				}
				else if(root.name == "Flick3")
				{
					light.intensity = alpha * 0.02f;
				}
			}
		}

		if(root.GetComponent<MeshRenderer>() != null)
		{
			// Materials are checked in this order: _Color, then _TintColor, then an AutoTile's
			// referenceMaterial, and otherwise material.color.
			if(root.GetComponent<MeshRenderer>().material.HasProperty("_Color"))
			{
				root.GetComponent<MeshRenderer>().material.color = new Color(root.GetComponent<MeshRenderer>().material.color.r, root.GetComponent<MeshRenderer>().material.color.g, root.GetComponent<MeshRenderer>().material.color.b, alpha);
			}
			else if(root.GetComponent<MeshRenderer>().material.HasProperty("_TintColor"))
			{
				root.GetComponent<MeshRenderer>().material.SetColor("_TintColor", new Color(root.GetComponent<MeshRenderer>().material.GetColor("_TintColor").r, root.GetComponent<MeshRenderer>().material.GetColor("_TintColor").g, root.GetComponent<MeshRenderer>().material.GetColor("_TintColor").b, alpha));
			}
			else if(root.GetComponent<AutoTile>() != null)
			{
				root.GetComponent<AutoTile>().referenceMaterial.color = new Color(root.GetComponent<AutoTile>().referenceMaterial.color.r, root.GetComponent<AutoTile>().referenceMaterial.color.g, root.GetComponent<AutoTile>().referenceMaterial.color.b, alpha);
			}
			else
			{
				root.GetComponent<MeshRenderer>().material.color = new Color(root.GetComponent<MeshRenderer>().material.color.r, root.GetComponent<MeshRenderer>().material.color.g, root.GetComponent<MeshRenderer>().material.color.b, alpha);
			}
		}
		
		for(int i = 0; i < root.transform.childCount; i++)
		{
			SetAlphaAndIntensityRecursively(root.transform.GetChild(i).gameObject, alpha, intensity);
		}
	}

	/// <summary>
	/// The stages are cumulative, so level 3 also runs the level 1 and level 2 blocks. The puzzle
	/// table is therefore enabled at level 2 and then disabled again at level 3.
	/// </summary>
	void SetCutsceneLevel(int lvl)
	{
		if(lvl >= 1)
		{
			Entrada.SetActive(false);
		}

		if(lvl >= 2)
		{
			bottleText.gameObject.SetActive(false);
			bottleInvArea.SetActive(false);
			cutscene1.gameObject.SetActive(false);
			
			puzzleTable.SetActive(true);
			puzzleTable.GetComponent<CapsuleCollider>().enabled = true;
			puzzleTable.GetComponent<AlphaVariationDeluxe>().SendMessage("M_Activate");
		}
		if(lvl >= 3)
		{
			hugeSword.SetActive(false);
			
			lesserKeyOfSalomon.SendMessage("M_Activate");
			puzzleTable.SetActive(false);

			// A short fade makes the restored palace appear almost at once. The field keeps this
			// value for any later ChangePalace call.
			palaceFadeTime = 0.1f;
			StartCoroutine (CrossFadePalace ());
			
			djinnBootle.SendMessage ("Fall");

			StartLightning();
		}
		if(lvl >= 4)
		{
			// Level 4 repeats the key fade and the door activation from Update. It does not show
			// timeToGoText, send the sound message or set the held object.
			lesserKratAnimation.enabled = true;
			StartCoroutine (FadeInLesserKeyOfSalomon());
			
			lesserKeyOfSalomon.SetActive (false);
			
			portas.SendMessage("M_Activate");
		}
	}

	void StartLightning()
	{
		// Only the flag is set here. LightningsManager itself produces the random lightning.
		lightningsManagerReference.startRandomLightnings = true;
	}
}
