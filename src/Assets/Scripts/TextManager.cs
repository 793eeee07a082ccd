using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Roda um dialogo (dialogScript) nos baloes de fala de quem fala (NPCBalloonSpriteTalk, KratBalloonSpriteTalk),
// uma fala por vez, cada uma esperando o Investigate. Fica num objeto "txtManager" (ou "IllusionObject") com
// um trigger collider; a KratAttackArea manda M_Activate.
// Formato do texto:
//   @Nome      -> linha de controle: as falas seguintes sao do balao com referenceName == Nome
//   #texto     -> continua a fala anterior numa nova linha
//   texto      -> uma fala (se for o name de um MessageUpwards do balao, dispara a mensagem)
public class TextManager : MonoBehaviour {

	class DialogLine {
		public string speaker;
		public string text;

		public DialogLine(string who, string txt) {
			speaker = who;
			text = txt;
		}
	}

	public ActivationMethod activationMethod;
	public TextAsset dialogScript;
	public int ID; // para o OverLord (GameManager2) guardar na sala
	public bool alive = true;
	public bool globalRunOnce; // roda uma vez so no jogo todo
	public bool allowedToRun = true;
	public bool illusion; // texto de um objeto de ilusao (AlchemicDoor)
	public bool done;
	public bool skipDelay;

	private List<DialogLine> dialogLines;
	private float skipDelayTime = 0.5f;
	private bool running;
	private MonoBehaviour currentSpeaker;

	// Le o dialogScript (no idioma atual). Publico: quem troca o dialogScript chama de novo.
	public void Start () {
		TextAsset script = dialogScript;
		TranslationManager transManager = GameObject.Find("RENDER MANAGER").GetComponent<TranslationManager>();
		if (transManager.currentLanguage != TranslationManager.Languages.en_us) {
			if (Resources.Load(dialogScript.name + "_" + transManager.currentLanguage.ToString()) != null) {
				script = Resources.Load(dialogScript.name + "_" + transManager.currentLanguage.ToString()) as TextAsset;
			} else {
				Debug.LogError("TextManager " + name + ": Failed to find " + dialogScript.name + "_" + transManager.currentLanguage.ToString() + ".txt!");
			}
		}

		string[] wordFragment = script.ToString().Split("\n".ToCharArray());
		string speaker = "";
		DialogLine line = null;

		dialogLines = new List<DialogLine>();

		foreach (string fragment in wordFragment) {
			string s = fragment.TrimEnd('\r');
			if (s.Length == 0)
				continue;
			// Control
			if (s[0] == '@') {
				speaker = s.Remove(0, 1).Trim();
				continue;
			}
			// Continuation
			if (s[0] == '#') {
				line.text += "\n" + s.Remove(0, 1);
				continue;
			}
			// New line
			line = new DialogLine(speaker, s);
			dialogLines.Add(line);
		}
	}

	void M_Activate () {
		if (enabled && allowedToRun && alive && !running) {
			StartCoroutine("RunText");
		}
	}

	void M_Deactivate () {
		if (running) {
			StopAllCoroutines();
			skipDelay = false;
			HideBalloon();
			running = false;
		}
	}

	// Destruido (um globalRunOnce ja lido, pelo OverLord), o objeto deixa de ser um texto para a KratAttackArea
	void OnDestroy () {
		gameObject.tag = "Untagged";
	}

	public bool IsRunning () {
		return running;
	}

	public bool isDone () {
		return done;
	}

	IEnumerator RunText () {
		running = true;

		foreach (DialogLine line in dialogLines) {
			MonoBehaviour speaker = FindSpeaker(line.speaker);
			if (speaker != currentSpeaker) {
				HideBalloon();
				currentSpeaker = speaker;
				currentSpeaker.SendMessage("SetText", "SHOW");
				yield return new WaitForSeconds(BalloonFormationTime(currentSpeaker));
			}
			// mensagem para cima: o balao dispara, nao e fala
			if (CheckMessage(currentSpeaker, line.text))
				continue;

			currentSpeaker.SendMessage("SetText", line.text);
			currentSpeaker.SendMessage("ShowDot");
			yield return StartCoroutine(WaitForInput());
			currentSpeaker.SendMessage("HideDot");
		}

		float outTime = BalloonFormationTime(currentSpeaker);
		HideBalloon();
		yield return new WaitForSeconds(outTime);

		running = false;
		done = true;
		if (globalRunOnce) {
			alive = false;
			GameObject.Find("OverLord").SendMessage("M_TurnTxtDead", ID);
		}
	}

	// Espera o Investigate; o Cancel tambem pula a fala, uma vez por skipDelayTime.
	IEnumerator WaitForInput () {
		while (true) {
			yield return null;
			if (cInput.GetKeyDown("Investigate")) {
				break;
			}
			if (cInput.GetKeyDown("Cancel") && !skipDelay) {
				StartCoroutine("SkipDelay");
				break;
			}
		}
	}

	IEnumerator SkipDelay () {
		skipDelay = true;
		yield return new WaitForSeconds(skipDelayTime);
		skipDelay = false;
	}

	void HideBalloon () {
		if (currentSpeaker != null) {
			currentSpeaker.SendMessage("HideDot");
			currentSpeaker.SendMessage("SetText", " ");
			currentSpeaker.SendMessage("SetText", "HIDE");
			currentSpeaker = null;
		}
	}

	// O balao de quem fala, pelo referenceName
	MonoBehaviour FindSpeaker (string referenceName) {
		foreach (NPCBalloonSpriteTalk npcBalloon in FindObjectsOfType(typeof(NPCBalloonSpriteTalk)) as NPCBalloonSpriteTalk[]) {
			if (npcBalloon.referenceName == referenceName)
				return npcBalloon;
		}
		foreach (KratBalloonSpriteTalk kratBalloon in FindObjectsOfType(typeof(KratBalloonSpriteTalk)) as KratBalloonSpriteTalk[]) {
			if (kratBalloon.referenceName == referenceName)
				return kratBalloon;
		}
		return null;
	}

	bool CheckMessage (MonoBehaviour speaker, string msg) {
		if (speaker is NPCBalloonSpriteTalk)
			return ((NPCBalloonSpriteTalk)speaker).checkMessage(msg);
		return ((KratBalloonSpriteTalk)speaker).checkMessage(msg);
	}

	float BalloonFormationTime (MonoBehaviour speaker) {
		if (speaker is NPCBalloonSpriteTalk)
			return ((NPCBalloonSpriteTalk)speaker).balloonFormationTime;
		return ((KratBalloonSpriteTalk)speaker).balloonFormationTime;
	}
}
