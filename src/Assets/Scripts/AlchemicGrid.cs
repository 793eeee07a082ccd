/*
 * Runs a pipe-routing puzzle on a grid of spawned nodes. Start lays out x by y nodes in row-major
 * order. While the puzzle is open, Update either closes it on Cancel or starts DoTheMagic on
 * Investigate. DoTheMagic traces each source pipe in the top row through CheckExit, which
 * recursively follows pipe exits and records filters into playerSolution. It then requires every
 * route to reach the last node, every placed pipe to have all its connectors used, and
 * playerSolution to match proposedSolution field by field. The other coroutines show localized
 * messages, unlock tanks or filter slots, and hand control back to the player, sharing
 * AlchemicControl state such as isMoving and thoughtText along with the pause and help locks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AlchemicGrid : MonoBehaviour {
	/// <summary>
	/// Prefab cloned once per grid cell in Start.
	/// </summary>
	public AlchemicNode alchemicNode;
	/// <summary>
	/// Spacing between neighbouring nodes, computed as width / x and height / y; with the defaults,
	/// 10 / 5 gives 2 units.
	/// </summary>
	private float widthStep;
	private float heightStep;
	/// <summary>
	/// Columns and rows. Start stores node (i, j) at index j * x + i, while CheckExit and
	/// DoTheMagic step rows by y; with the default 5 by 5 grid both strides are 5.
	/// </summary>
	public int x = 5;
	public int y = 5;
	public float width = 10.0f;
	public float height = 10.0f;
	/// <summary>
	/// Loop counters for Start, kept as fields; DoTheMagic and the helpers declare their own i or
	/// k.
	/// </summary>
	private int i;
	private int j;
	/// <summary>
	/// Set while a DoTheMagic run or a broken-filter message is in progress, so Investigate cannot
	/// start a second run; DoTheMagic clears it when it ends.
	/// </summary>
	public bool isActivated = false;
	/// <summary>
	/// True only after InstructionAndActivate finishes; it gates all puzzle input in Update and
	/// keeps the player paused.
	/// </summary>
	public bool isInPuzzleMode = false;
	/// <summary>
	/// Turned off once a correct solution starts its success sequence, so Cancel cannot close the
	/// puzzle mid-animation; ClosePuzzle leaves it false.
	/// </summary>
	private bool canCancel = true;
	/// <summary>
	/// When true, Update ignores both Cancel and Investigate; ClosePuzzle resets it.
	/// </summary>
	public bool cantEscape = false;
	/// <summary>
	/// playerSolution is filled while tracing (filters via CheckFilterType, streams via
	/// SetSolutionExistence) and compared with proposedSolution, the expected result.
	/// </summary>
	public AlchemicSolution playerSolution;
	public AlchemicSolution proposedSolution;
	public List<AlchemicNode> nodeList;
	/// <summary>
	/// Set by CheckExit when a south exit would leave the grid, and by DoTheMagic on a route that
	/// misses the final node; if it is set when DoTheMagic starts, the whole check is skipped.
	/// </summary>
	public bool error = false;
	public AlchemicNode tempNode;
	/// <summary>
	/// Bottom-right cell, index x * y - 1; every traced route must end here.
	/// </summary>
	public AlchemicNode finalNode;
	public string solutionType;
	public Camera alchemicCamera;
	/// <summary>
	/// Message assets shown through AlchemicControl.thoughtText; for non-English languages Start
	/// swaps each one for a translated copy.
	/// </summary>
	public TextAsset alchemicSuccessBefore;
	public TextAsset alchemicSuccessAfter;
	public TextAsset alchemicFailure;
	public TextAsset alchemicLeaks;
	public TextAsset alchemicNoRecipe;
	public TextAsset alchemicSolved;
	public TextAsset alchemicMissingComponents;
	public TextAsset alchemicBrokenFilter;
	public TextAsset alchemicDigestionDevice1;
	public TextAsset alchemicDigestionDevice2;
	public DialHelp dialHelpReference;
	public GameObject miniObjectHolder;
	/// <summary>
	/// Which of the three alchemic products this grid makes; it selects the sound, the help page
	/// and the element names.
	/// </summary>
	public MiniObjectHolder.MiniObject alchemicResult;
	KratSpriteManager kratReference;

	// Reference to TranslationManager
	TranslationManager transManRef;
	public static bool firstTime = true;

	void Start() {
		// Pega a referência ao Translation Manager.
		transManRef = GameObject.Find("RENDER MANAGER").GetComponent<TranslationManager>();

		dialHelpReference = GameObject.Find("PuzzleInstructions").GetComponent<DialHelp>();
		isActivated = false;
		widthStep = width / x;
		heightStep = height / y;
		
		// Row-major fill: node (i, j) lands at index j * x + i, one widthStep right per column and
		// one heightStep back in z per row. Each node is also lowered by 0.02 times (i + j * y);
		// for example, cell (2, 1) in a 5 by 5 grid drops 0.14.
		for (j = 0; j < y; j++) {
			for (i = 0; i < x; i++) {
				nodeList.Add(Instantiate(alchemicNode, new Vector3(this.transform.position.x + (i * widthStep), this.transform.position.y - 0.02f * (i + (j * y)), this.transform.position.z - (j * heightStep)), Quaternion.identity) as AlchemicNode);
			}
		}
		// Must follow the loop, since it indexes the last spawned node.
		finalNode = nodeList[(x * y) - 1];
		alchemicCamera = GetComponentInChildren<Camera>();

		kratReference = GameObject.FindGameObjectWithTag("Player").GetComponent<KratSpriteManager>();
		
		// Needs transManRef from the first line of Start and the inspector-assigned text assets,
		// whose names are used to find the translations.
		SetUpTranslatedTexts(transManRef.currentLanguage);
	}
	
	void Update() {
		// Re-asserted every frame while the puzzle is open, so anything that unpauses the player
		// meanwhile is undone on the next frame.
		if (isInPuzzleMode && !kratReference.pauseControl)
		{
			kratReference.pauseControl = true;
		}
		
		// Puzzle keys are read only when the in-game menu is closed and no scripted sequence has
		// set cantEscape.
		if (isInPuzzleMode && !GameObject.Find("MenuInGame").GetComponent<MenuInGame>().isActive && !cantEscape) {
			// Cancel is ignored while AlchemicControl reports movement, while the game is paused,
			// or after a success has disabled canCancel.
			if (cInput.GetKeyDown("Cancel") && !this.GetComponent<AlchemicControl>().isMoving && !GameObject.Find("PAUSEMANAGER").GetComponent<PauseManager>().pause && canCancel) {
				ClosePuzzle();
			}
			
			// isActivated is set after StartCoroutine returns; the coroutine's first step only
			// sets isMoving before yielding, and DoTheMagic clears isActivated again when it
			// finishes.
			if (cInput.GetKeyDown("Investigate") && !isActivated) {
				StartCoroutine(DoTheMagic());
				isActivated = true;
			}
		}
	}
	
	/// <summary>
	/// Compares the two solutions with the == operator rather than field by field as
	/// CheckPlayerAndProposedSolution does, and leaves isActivated set.
	/// </summary>
	public string Activate() {
		isActivated = true;
		
		if (playerSolution == proposedSolution) {
			return "OK";
		}
		else {
			return "Nope";
		}
	}
	
	/// <summary>
	/// Recursively follows one stream from node, entering from side entranceOrigin ("N", "E" or
	/// "W") and marking each connector it uses. Returns the final node when the stream reaches
	/// index x * y - 1. Returns null when the pipe is missing, when no entrance faces the origin,
	/// or when the exit points north or leaves the grid. Example in a 5 by 5 grid: a south exit at
	/// 7 continues at 12, entering from "N"; an east exit at 9 returns null because 9 is 2 * 5 - 1,
	/// the right edge.
	/// </summary>
	private AlchemicNode CheckExit(AlchemicNode node, int position, string solution, string entranceOrigin) {
		if (node.alchemicPipe != null) {
			// Encanamento horizontal que pode ser utilizado invertidamente.
			if (node.alchemicPipe.type == AlchemicPipe.Type.StraightHorizontal && entranceOrigin == "E" && !node.alchemicPipe.entrance.isUsed) {
				node.alchemicPipe.entrance.direction = "E";
				node.alchemicPipe.exit.direction = "W";
			}

			// Encanamentos de Filtro
			if (node.alchemicPipe.type == AlchemicPipe.Type.Filter || node.alchemicPipe.type == AlchemicPipe.Type.Filter2 || node.alchemicPipe.type == AlchemicPipe.Type.Filter3 || node.alchemicPipe.type == AlchemicPipe.Type.Filter4) {
				CheckFilterType(solution, DiscoverFilterType(node.alchemicPipe));
			}

			// Atribuição das flags do sistema de pipes.
			if (node.alchemicPipe.entrance.direction == entranceOrigin) {
				node.alchemicPipe.entrance.isUsed = true;
			}
			else if (node.alchemicPipe.entranceOne.direction == entranceOrigin) {
				node.alchemicPipe.entranceOne.isUsed = true;
			}
			else if (node.alchemicPipe.entranceTwo.direction == entranceOrigin) {
				node.alchemicPipe.entranceTwo.isUsed = true;
			}
			else {
				return null;
			}

			// Finalização do programa se chegar no final da tabela.
			if (position == x * y - 1) {
				return node;
			}
			
			// Atribuição das flags do sistema de pipes con relação do exit.
			if (node.alchemicPipe.exit.direction == "S") {
				// Checa se existe o node abaixo.
				if (position + y > nodeList.Count - 1) {
					error = true;
					return null;
				}
				
				node.alchemicPipe.exit.isUsed = true;
				position = position + y;
				return CheckExit(nodeList[position], position, solution, "N");
			}
			else if (node.alchemicPipe.exit.direction == "E") {
				// Rejects the right edge, indices k * y - 1 for k from 1 to y - 1: 4, 9, 14 and 19
				// for y = 5. Index 24 never gets here because it returned above.
				for (int k = 1; k < y; k++) {
					if (position == (k * y) - 1) {
						return null;
					}
				}
				node.alchemicPipe.exit.isUsed = true;
				position += 1;
				return CheckExit(nodeList[position], position, solution, "W");
			}
			else if (node.alchemicPipe.exit.direction == "W") {
				// Rejects the left edge, multiples of y from 0 to (y - 1) * y: 0, 5, 10, 15 and 20
				// for y = 5.
				for (int k = 0; k < y; k++) {
					if (position == k * y) {
						return null;
					}
				}
				node.alchemicPipe.exit.isUsed = true;
				position -= 1;
				return CheckExit(nodeList[position], position, solution, "E");
			}
			else {
				return null;
			}
		}
		else {
			return null;
		}
	}
	
	/// <summary>
	/// A top-row pipe counts as a source when its main or first extra entrance faces north; Filter
	/// and Filter2 pipes are excluded, but Filter3 and Filter4 are not.
	/// </summary>
	private bool CheckStartPipe(AlchemicNode node) {
		if (node.alchemicPipe.entrance.direction == "N" || node.alchemicPipe.entranceOne.direction == "N") {
			if (node.alchemicPipe.type != AlchemicPipe.Type.Filter && node.alchemicPipe.type != AlchemicPipe.Type.Filter2) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The bottom-right pipe must point east for any solution to pass; an empty cell fails.
	/// </summary>
	private bool CheckFinalPipe(AlchemicNode node) {
		if (node.alchemicPipe == null) {
			return false;
		}
		
		if (node.alchemicPipe.exit.direction == "E") {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Returns the first set flag in A to E order, so a pipe with several flags reports only the
	/// earliest; returns null when none is set.
	/// </summary>
	private string DiscoverFilterType(AlchemicPipe pipe) {
		if (pipe.filterType.A) {
			return "A";
		}
		else if (pipe.filterType.B) {
			return "B";
		}
		else if (pipe.filterType.C) {
			return "C";
		}
		else if (pipe.filterType.D) {
			return "D";
		}
		else if (pipe.filterType.E) {
			return "E";
		}
		return null;
	}
	
	/// <summary>
	/// Marks the stream letter as filtered and sets the flag matching filterType. With a null
	/// filterType only isFiltered changes, and an unknown stream letter changes nothing.
	/// </summary>
	private void CheckFilterType(string solution, string filterType) {
		if (solution == "A") {
			playerSolution.A.isFiltered = true;
			if (filterType == "A") {
				playerSolution.A.FilterA = true;
			}
			if (filterType == "B") {
				playerSolution.A.FilterB = true;
			}
			if (filterType == "C") {
				playerSolution.A.FilterC = true;
			}
			if (filterType == "D") {
				playerSolution.A.FilterD = true;
			}
			if (filterType == "E") {
				playerSolution.A.FilterE = true;
			}
		}
		else if (solution == "B") {
			playerSolution.B.isFiltered = true;
			if (filterType == "A") {
				playerSolution.B.FilterA = true;
			}
			if (filterType == "B") {
				playerSolution.B.FilterB = true;
			}
			if (filterType == "C") {
				playerSolution.B.FilterC = true;
			}
			if (filterType == "D") {
				playerSolution.B.FilterD = true;
			}
			if (filterType == "E") {
				playerSolution.B.FilterE = true;
			}
		}
		else if (solution == "C") {
			playerSolution.C.isFiltered = true;
			if (filterType == "A") {
				playerSolution.C.FilterA = true;
			}
			if (filterType == "B") {
				playerSolution.C.FilterB = true;
			}
			if (filterType == "C") {
				playerSolution.C.FilterC = true;
			}
			if (filterType == "D") {
				playerSolution.C.FilterD = true;
			}
			if (filterType == "E") {
				playerSolution.C.FilterE = true;
			}
		}
		else if (solution == "D") {
			playerSolution.D.isFiltered = true;
			if (filterType == "A") {
				playerSolution.D.FilterA = true;
			}
			if (filterType == "B") {
				playerSolution.D.FilterB = true;
			}
			if (filterType == "C") {
				playerSolution.D.FilterC = true;
			}
			if (filterType == "D") {
				playerSolution.D.FilterD = true;
			}
			if (filterType == "E") {
				playerSolution.D.FilterE = true;
			}
		}
		else if (solution == "E") {
			playerSolution.E.isFiltered = true;
			if (filterType == "A") {
				playerSolution.E.FilterA = true;
			}
			if (filterType == "B") {
				playerSolution.E.FilterB = true;
			}
			if (filterType == "C") {
				playerSolution.E.FilterC = true;
			}
			if (filterType == "D") {
				playerSolution.E.FilterD = true;
			}
			if (filterType == "E") {
				playerSolution.E.FilterE = true;
			}
		}
	}
	
	/// <summary>
	/// Maps top-row columns 0 to 4 onto stream letters A to E, so the column a source sits in names
	/// its stream; columns beyond 4 give null.
	/// </summary>
	private string GetSolutionType(int i) {
		if (i == 0) {
			return "A";
		}
		if (i == 1) {
			return "B";
		}
		if (i == 2) {
			return "C";
		}
		if (i == 3) {
			return "D";
		}
		if (i == 4) {
			return "E";
		}
		return null;
	}
	
	/// <summary>
	/// Flags the stream for that column as present once its route reaches the final node; indices
	/// outside 0 to 4 are ignored.
	/// </summary>
	private void SetSolutionExistence(int i) {
		if (i == 0) {
			playerSolution.A.exists = true;
		}
		else if (i == 1) {
			playerSolution.B.exists = true;
		}
		else if (i == 2) {
			playerSolution.C.exists = true;
		}
		else if (i == 3) {
			playerSolution.D.exists = true;
		}
		else if (i == 4) {
			playerSolution.E.exists = true;
		}
	}
	
	/// <summary>
	/// Evaluates the board once per Investigate press, in a fixed order: the final pipe, every
	/// source route, the leak check, then the comparison. The route, leak and comparison failures
	/// each show a message, wait for Investigate or Cancel, and reset playerSolution for the next
	/// attempt.
	/// </summary>
	public IEnumerator DoTheMagic() {
		// isMoving makes Update ignore Cancel while the check runs.
		this.GetComponent<AlchemicControl>().isMoving = true;
		yield return new WaitForSeconds(1.0f);

		// An error left set from earlier skips straight to clearing isActivated.
		if (!error) {
			if (CheckFinalPipe(nodeList[nodeList.Count - 1])) {
				// Scans the first y nodes as the top row; only columns holding a source pipe start
				// a stream.
				for (int i = 0; i < y; i++) {
					if (nodeList[i].alchemicPipe != null && CheckStartPipe(nodeList[i])) {
						solutionType = GetSolutionType(i);
						tempNode = CheckExit(nodeList[i], i, solutionType, "N");
						// A route that stops short or ends elsewhere counts as a leak; isActivated
						// and error are cleared here because yield break skips the end of the
						// coroutine.
						if (tempNode != finalNode || finalNode == null) {
							error = true;
							this.GetComponent<AlchemicControl>().thoughtText.text = alchemicLeaks.text;
							yield return StartCoroutine(keyPress(-1.0f));
							this.GetComponent<AlchemicControl>().HideText();
							playerSolution.ResetSolution();
							isActivated = false;
							error = false;
							yield break;
						}
						SetSolutionExistence(i);
					}
				}

				// Runs only after all streams are traced, since it needs every connector's isUsed
				// flag from CheckExit.
				if (CheckPipeLeaks()) {
					if (CheckPlayerAndProposedSolution(playerSolution, proposedSolution)) {
						// From here the puzzle cannot be cancelled; ClosePuzzle ends it after the
						// item is granted.
						canCancel = false;
						this.GetComponent<AlchemicControl>().thoughtText.text = alchemicSuccessBefore.text;
						yield return StartCoroutine(keyPress(-1.0f));
						this.GetComponent<AlchemicControl>().HideText();
						yield return new WaitForSeconds(1.0f);
						this.GetComponent<AlchemicControl>().doCrossFade = true;
						yield return new WaitForSeconds(0.5f);
						// Picks the looping sound for this product; a value other than Alchemic1
						// to 3 keeps the previous clip.
						if (alchemicResult == MiniObjectHolder.MiniObject.Alchemic1) {
							this.GetComponent<AudioSource>().clip = this.GetComponent<AlchemicControl>().solution1Sound;
						}
						if (alchemicResult == MiniObjectHolder.MiniObject.Alchemic2) {
							this.GetComponent<AudioSource>().clip = this.GetComponent<AlchemicControl>().solution2Sound;
						}
						if (alchemicResult == MiniObjectHolder.MiniObject.Alchemic3) {
							this.GetComponent<AudioSource>().clip = this.GetComponent<AlchemicControl>().solution3Sound;
						}
						this.GetComponent<AudioSource>().loop = true;
						audio.pitch = 1.0f;
						audio.volume = this.GetComponent<AlchemicControl>().solutionVolume;
						this.GetComponent<AudioSource>().Play();
						yield return new WaitForSeconds(4.0f);
						this.GetComponent<AlchemicControl>().showProduct = true;
						this.GetComponent<AlchemicControl>().fadeOutAudio = true;
						this.GetComponent<AlchemicControl>().isMoving = true;
						yield return new WaitForSeconds(1.0f);
						this.GetComponent<AlchemicControl>().thoughtText.text = alchemicSuccessAfter.text;
						yield return StartCoroutine(keyPress(-1.0f));
						this.GetComponent<AlchemicControl>().HideText();
						// Hands the product to the object holder and notifies the investigation
						// manager before closing.
						miniObjectHolder.SendMessage("M_AcquireItem", alchemicResult);
						miniObjectHolder.SendMessage("ChangeOverlordRegister");
						GameObject.Find("INVESTIGATION MANAGER").SendMessage("SolveAlchemic", alchemicResult);
						ClosePuzzle();
					}
					else {
						this.GetComponent<AlchemicControl>().thoughtText.text = alchemicFailure.text;
						yield return StartCoroutine(keyPress(-1.0f));
						this.GetComponent<AlchemicControl>().HideText();
					}
					// Also reached after a success, so playerSolution is reset after ClosePuzzle
					// as well.
					error = false;
					playerSolution.ResetSolution();
				}
				else {
					this.GetComponent<AlchemicControl>().thoughtText.text = alchemicLeaks.text;
					yield return StartCoroutine(keyPress(-1.0f));
					this.GetComponent<AlchemicControl>().HideText();
					error = false;
					playerSolution.ResetSolution();
				}
				yield return null;
			}
			else {
				// The final pipe does not point east, so no stream was traced and there is nothing
				// to reset.
				this.GetComponent<AlchemicControl>().thoughtText.text = alchemicLeaks.text;
				yield return StartCoroutine(keyPress(-1.0f));
				this.GetComponent<AlchemicControl>().HideText();
			}
			yield return null;
		}
		isActivated = false;
	}
	
	/// <summary>
	/// Compares exists, isFiltered and the five filter flags for each of the five streams, 35
	/// checks in all; the first mismatch returns false.
	/// </summary>
	public bool CheckPlayerAndProposedSolution(AlchemicSolution player, AlchemicSolution original) {
		// A
		if (player.A.exists != original.A.exists) {
			return false;
		}
		if (player.A.isFiltered != original.A.isFiltered) {
			return false;
		}
		if (player.A.FilterA != original.A.FilterA) {
			return false;
		}
		if (player.A.FilterB != original.A.FilterB) {
			return false;
		}
		if (player.A.FilterC != original.A.FilterC) {
			return false;
		}
		if (player.A.FilterD != original.A.FilterD) {
			return false;
		}
		if (player.A.FilterE != original.A.FilterE) {
			return false;
		}
		
		// B
		if (player.B.exists != original.B.exists) {
			return false;
		}
		if (player.B.isFiltered != original.B.isFiltered) {
			return false;
		}
		if (player.B.FilterA != original.B.FilterA) {
			return false;
		}
		if (player.B.FilterB != original.B.FilterB) {
			return false;
		}
		if (player.B.FilterC != original.B.FilterC) {
			return false;
		}
		if (player.B.FilterD != original.B.FilterD) {
			return false;
		}
		if (player.B.FilterE != original.B.FilterE) {
			return false;
		}
		
		// C
		if (player.C.exists != original.C.exists) {
			return false;
		}
		if (player.C.isFiltered != original.C.isFiltered) {
			return false;
		}
		if (player.C.FilterA != original.C.FilterA) {
			return false;
		}
		if (player.C.FilterB != original.C.FilterB) {
			return false;
		}
		if (player.C.FilterC != original.C.FilterC) {
			return false;
		}
		if (player.C.FilterD != original.C.FilterD) {
			return false;
		}
		if (player.C.FilterE != original.C.FilterE) {
			return false;
		}
		
		// D
		if (player.D.exists != original.D.exists) {
			return false;
		}
		if (player.D.isFiltered != original.D.isFiltered) {
			return false;
		}
		if (player.D.FilterA != original.D.FilterA) {
			return false;
		}
		if (player.D.FilterB != original.D.FilterB) {
			return false;
		}
		if (player.D.FilterC != original.D.FilterC) {
			return false;
		}
		if (player.D.FilterD != original.D.FilterD) {
			return false;
		}
		if (player.D.FilterE != original.D.FilterE) {
			return false;
		}
		
		// E
		if (player.E.exists != original.E.exists) {
			return false;
		}
		if (player.E.isFiltered != original.E.isFiltered) {
			return false;
		}
		if (player.E.FilterA != original.E.FilterA) {
			return false;
		}
		if (player.E.FilterB != original.E.FilterB) {
			return false;
		}
		if (player.E.FilterC != original.E.FilterC) {
			return false;
		}
		if (player.E.FilterD != original.E.FilterD) {
			return false;
		}
		if (player.E.FilterE != original.E.FilterE) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// Walks the nodes and stops at the first placed pipe with any unused connector; empty cells
	/// are skipped. The do-while reads index 0 before testing the count, so the list must hold at
	/// least one node.
	/// </summary>
	private bool CheckPipeLeaks() {
		bool returnFlag = true;
		int i = 0;
		do {
			if (nodeList[i].alchemicPipe != null) {
				//Correção para um erro no grafo do alquímico nº 3 (Aqua Fortis)
				if (i == 24 && nodeList[i].alchemicPipe.exit.direction == "E") {
					nodeList[i].alchemicPipe.exit.isUsed = true;
				}

				if (nodeList[i].alchemicPipe.entrance.isUsed && nodeList[i].alchemicPipe.entranceOne.isUsed && nodeList[i].alchemicPipe.entranceTwo.isUsed && nodeList[i].alchemicPipe.exit.isUsed) {
					returnFlag = true;
				}
				else {
					returnFlag = false;
				}
			}
			i++;
		} while(i < nodeList.Count && returnFlag);
		return returnFlag;
	}

	/// <summary>
	/// Shows a reason-specific message and then leaves the puzzle. The reasons are "recipe",
	/// "solved", or one of three component names that share the missing-components text; any other
	/// reason leaves thoughtText unchanged.
	/// </summary>
	public IEnumerator WarnAndClose(string reason) {
		dialHelpReference.LockHelp(true);
		// Pause and help stay locked for the whole message and are unlocked at the end.
		GameObject.Find("PAUSEMANAGER").GetComponent<PauseManager>().canPause = false;

		this.GetComponent<AlchemicControl>().InitAlchResult();
		this.GetComponent<AlchemicControl>().isMoving = true;
		yield return new WaitForSeconds(1.0f);
		if (reason == "recipe") {
			this.GetComponent<AlchemicControl>().thoughtText.text = alchemicNoRecipe.text;
		}
		else if (reason == "solved") {
			this.GetComponent<AlchemicControl>().thoughtText.text = alchemicSolved.text;
		}
		else if (reason == "hematite") {
			this.GetComponent<AlchemicControl>().thoughtText.text = alchemicMissingComponents.text;
		}
		else if (reason == "bismuth") {
			this.GetComponent<AlchemicControl>().thoughtText.text = alchemicMissingComponents.text;
		}
		else if (reason == "aqua") {
			this.GetComponent<AlchemicControl>().thoughtText.text = alchemicMissingComponents.text;
		}

		yield return StartCoroutine(keyPress(-1.0f));
		this.GetComponent<AlchemicControl>().HideText();
		yield return new WaitForSeconds(1.0f);

		isInPuzzleMode = false;
		alchemicCamera.enabled = false;
		GameObject.FindGameObjectWithTag("Player").SendMessage("UnpauseControl");
		dialHelpReference.LockHelp(false);
		GameObject.Find("PAUSEMANAGER").GetComponent<PauseManager>().canPause = true;
		dialHelpReference.SetIsInPuzzle(false);
	}

	/// <summary>
	/// Opens the help page for this product, waits for one of four keys, then enables puzzle mode;
	/// isInPuzzleMode becomes true only after the instructions are dismissed.
	/// </summary>
	public IEnumerator InstructionAndActivate() {
		GameObject.Find("PAUSEMANAGER").GetComponent<PauseManager>().canPause = false;

		if (alchemicResult == MiniObjectHolder.MiniObject.Alchemic1) {
			dialHelpReference.SetIsInPuzzle(true, "Alch", 1);
		} 
		else if (alchemicResult == MiniObjectHolder.MiniObject.Alchemic2) {
			dialHelpReference.SetIsInPuzzle(true, "Alch", 2);
		} 
		else if (alchemicResult == MiniObjectHolder.MiniObject.Alchemic3) {
			dialHelpReference.SetIsInPuzzle(true, "Alch", 3);
		}

		dialHelpReference.LockHelp(true);
		yield return new WaitForSeconds(1.0f);
		dialHelpReference.ShowHelp(true);
		// The short wait after the key inside keyPressExitInstructions lets the frame of that
		// press pass before isInPuzzleMode is set, so Update does not read the same Cancel or
		// Investigate press.
		yield return StartCoroutine(keyPressExitInstructions(-1.0f));
		
		dialHelpReference.LockHelp(false);
		GameObject.Find("PAUSEMANAGER").GetComponent<PauseManager>().canPause = true;
		dialHelpReference.ShowHelp(false);
		isInPuzzleMode = true;
	}

	/// <summary>
	/// Waits until Map, Cancel, Investigate or Menu is pressed; an orTime of zero or less means no
	/// timeout, otherwise the wait also ends orTime seconds after starting.
	/// </summary>
	private IEnumerator keyPressExitInstructions(float orTime) {
		float startTime = Time.time;
		while (true) {
			if (cInput.GetKeyDown("Map") || cInput.GetKeyDown("Cancel") || cInput.GetKeyDown("Investigate") || cInput.GetKeyDown("Menu")) {
				yield return new WaitForSeconds(0.05f);
				break;
			}
			if (orTime > 0.0f) {
				if (startTime + orTime < Time.time) {
					break;
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Same wait, but for a single named cInput action.
	/// </summary>
	private IEnumerator keyPress(float orTime, string keyName) {
		float startTime = Time.time;
		while (true) {
			if (cInput.GetKeyDown(keyName)) {
				break;
			}
			if (orTime > 0.0f) {
				if (startTime + orTime < Time.time) {
					break;
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Used after every message to wait for Investigate or Cancel. All calls pass -1, so none times
	/// out; with orTime 2 started at time 10, it would end after time 12.
	/// </summary>
	private IEnumerator keyPress(float orTime) {
		float startTime = Time.time;
		while (true) {
			if (cInput.GetKeyDown("Investigate") || cInput.GetKeyDown("Cancel")) {
				break;
			}
			if (orTime > 0.0f) {
				if (startTime + orTime < Time.time) {
					break;
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Leaves puzzle mode and tidies AlchemicControl: unhighlights a browsed box unless
	/// browseBoxPosition is -1, and stops the cross-fade and the product display.
	/// </summary>
	void ClosePuzzle() {
		isInPuzzleMode = false;
		cantEscape = false;
		alchemicCamera.enabled = false;
		GameObject.FindGameObjectWithTag("Player").SendMessage("UnpauseControl");
		dialHelpReference.SetIsInPuzzle(false);
		if (this.GetComponent<AlchemicControl>().browseBoxPosition != -1) {
			this.GetComponent<AlchemicControl>().LowlightBoxPipe(this.GetComponent<AlchemicControl>().browseBoxPosition);
		}
		this.GetComponent<AlchemicControl>().CrossFadeInit();
		this.GetComponent<AlchemicControl>().doCrossFade = false;
		this.GetComponent<AlchemicControl>().showProduct = false;
		this.GetComponent<AlchemicControl>().InitAlchResult();
	}

	/// <summary>
	/// Shows the broken-filter message while blocking Investigate via isActivated and locking pause
	/// and help.
	/// </summary>
	public IEnumerator AlchemioBrokenFilter() {
		isActivated = true;
		dialHelpReference.LockHelp(true);
		GameObject.Find("PAUSEMANAGER").GetComponent<PauseManager>().canPause = false;

		this.GetComponent<AlchemicControl>().isMoving = true;
		yield return new WaitForSeconds(1.0f);
		this.GetComponent<AlchemicControl>().thoughtText.text = alchemicBrokenFilter.text;
		yield return StartCoroutine(keyPress(-1.0f));
		this.GetComponent<AlchemicControl>().HideText();
		yield return new WaitForSeconds(1.0f);
		
		dialHelpReference.LockHelp(false);
		GameObject.Find("PAUSEMANAGER").GetComponent<PauseManager>().canPause = true;
		
		isActivated = false;
	}

	/// <summary>
	/// Scripted sequence for placing an item in slot pos: a message, a highlight and sound, the
	/// unblock, a second message, then either the instructions or leaving the puzzle.
	/// </summary>
	public IEnumerator UnlockFilter(int pos, bool allowPuzzle) {
		dialHelpReference.LockHelp(true);
		GameObject.Find("PAUSEMANAGER").GetComponent<PauseManager>().canPause = false;
		
		this.GetComponent<AlchemicControl>().isMoving = true;
		yield return new WaitForSeconds(1.0f);
		this.GetComponent<AlchemicControl>().thoughtText.text = alchemicDigestionDevice1.text;
		yield return StartCoroutine(keyPress(-1.0f));
		this.GetComponent<AlchemicControl>().HideText();
		yield return new WaitForSeconds(1.0f);

		this.GetComponent<AlchemicControl>().HighlightBoxPipe(pos);
		yield return new WaitForSeconds(1.0f);
		audio.pitch = 1.0f;
		audio.volume = 0.8f;
		audio.PlayOneShot(this.GetComponent<AlchemicControl>().objectDrop);
		
		// Only a block on this same position is lifted, by writing 99; a block elsewhere stays.
		if (this.GetComponent<AlchemicControl>().blockedTablePosition == pos) {
			this.GetComponent<AlchemicControl>().blockedTablePosition = 99;
		}

		this.GetComponent<AlchemicControl>().HighlightBoxPipe(pos);
		yield return new WaitForSeconds(1.0f);
		this.GetComponent<AlchemicControl>().LowlightBoxPipe(pos);
		yield return new WaitForSeconds(1.0f);
		
		this.GetComponent<AlchemicControl>().isMoving = true;
		yield return new WaitForSeconds(1.0f);
		this.GetComponent<AlchemicControl>().thoughtText.text = alchemicDigestionDevice2.text;
		yield return StartCoroutine(keyPress(-1.0f));
		this.GetComponent<AlchemicControl>().HideText();
		yield return new WaitForSeconds(1.0f);

		// allowPuzzle chooses between showing the instructions and leaving the puzzle entirely.
		if (allowPuzzle) {
			StartCoroutine(InstructionAndActivate());
		}
		else {
			isInPuzzleMode = false;
			alchemicCamera.enabled = false;
			GameObject.FindGameObjectWithTag("Player").SendMessage("UnpauseControl");
			dialHelpReference.SetIsInPuzzle(false);
		}

		dialHelpReference.LockHelp(false);
		GameObject.Find("PAUSEMANAGER").GetComponent<PauseManager>().canPause = true;
	}

	/// <summary>
	/// Like UnlockFilter but for tanks: element 4 or 5 unblocks that tank, and the texts are built
	/// in code from the current language rather than loaded from assets.
	/// </summary>
	public IEnumerator UnlockElement(int element, bool allowPuzzle) {
		dialHelpReference.LockHelp(true);
		GameObject.Find("PAUSEMANAGER").GetComponent<PauseManager>().canPause = false;
		
		this.GetComponent<AlchemicControl>().isMoving = true;
		yield return new WaitForSeconds(1.0f);
		this.GetComponent<AlchemicControl>().thoughtText.text = GetPutElementText(element,transManRef.currentLanguage.ToString());
		yield return StartCoroutine(keyPress(-1.0f));
		this.GetComponent<AlchemicControl>().HideText();
		yield return new WaitForSeconds(1.0f);
		
		if (element == 4) {
			this.GetComponent<AlchemicControl>().isTank4Blocked = false;
		}
		if (element == 5) {
			this.GetComponent<AlchemicControl>().isTank5Blocked = false;
		}
		
		this.GetComponent<AlchemicControl>().RefreshTankGraphic(element, true);
		yield return new WaitForSeconds(1.0f);
		
		this.GetComponent<AlchemicControl>().isMoving = true;
		yield return new WaitForSeconds(1.0f);
		this.GetComponent<AlchemicControl>().thoughtText.text = GetDoneElementText(element,transManRef.currentLanguage.ToString());
		yield return StartCoroutine(keyPress(-1.0f));
		// Clears the text and isMoving directly instead of calling HideText.
		this.GetComponent<AlchemicControl>().thoughtText.text = string.Empty;
		this.GetComponent<AlchemicControl>().isMoving = false;
		yield return new WaitForSeconds(1.0f);
		
		if (allowPuzzle) {
			StartCoroutine(InstructionAndActivate());
		}
		else {
			isInPuzzleMode = false;
			alchemicCamera.enabled = false;
			GameObject.FindGameObjectWithTag("Player").SendMessage("UnpauseControl");
			dialHelpReference.SetIsInPuzzle(false);
		}
		
		dialHelpReference.LockHelp(false);
		GameObject.Find("PAUSEMANAGER").GetComponent<PauseManager>().canPause = true;
	}

	/// <summary>
	/// Language codes come from the Languages value's ToString; any unlisted code falls back to the
	/// English text.
	/// </summary>
	private string GetPutElementText(int element,string language) {
		switch (language) {
		case "en_us":
			return "I just have to place this " + GetFullElementName(element, language) + " inside that tank.";
		case "pt_br":
			return "Eu preciso apenas colocar " + GetFullElementName(element, language) + " dentro do tanque.";
		case "fr":
			return "Je n'ai plus qu'à mettre " + GetFullElementName(element, language) + "  à l'intérieur de cette cuve.";
		case "pl":
			return "Teraz wystarczy tylko umieścić " + GetFullElementName(element, language) + " w odpowiednim zbiorniku.";
		case "ge":
			return "Ich muss nur " + GetFullElementName(element, language) + " in dem Behälter platzieren.";
		case "ru":
			return "Мне нужно просто положить этот " + GetFullElementName(element, language) + " внутри бака.";
		default:
			return "I just have to place this " + GetFullElementName(element, language) + " inside that tank.";
		}
	}

	private string GetDoneElementText(int element,string language) {
		switch (language) {
		case "en_us":
			return "Done. Now I will be able to use the " + GetElementName(element, language) + " tank.";
		case "pt_br":
			return "Pronto. Agora eu poderei utilizar o tanque " + GetElementName(element, language);
		case "fr":
			return "Terminé. Je suis maintenant en mesure d'utiliser la cuve " + GetElementName(element, language);
		case "pl":
			return "Gotowe. Teraz mogę użyć zbiornika z " + GetElementName(element, language);
		case "ge":
			return "Fertig. Jetzt kann ich den " + GetElementName(element, language) + " verwenden.";
		case "ru":
			return "Готов. Теперь я могу использовать Бак с " + GetElementName(element, language);
		default:
			return "Done. Now I will be able to use the " + GetElementName(element, language) + " tank.";
		}
	}

	/// <summary>
	/// Names exist only for Alchemic2 element 4 and for Alchemic3 elements 4 and 5; every other
	/// combination returns "ERROR". Under Alchemic3, "pl" has no case and gets the English default.
	/// </summary>
	private string GetFullElementName(int element,string language) {
		if (alchemicResult == MiniObjectHolder.MiniObject.Alchemic2) {
			if (element == 4) {
				switch (language) {
				case "en_us":
					return "piece of Hematite.";
				case "pt_br":
					return "esta pedra de Hematita";
				case "fr":
					return "cette pièce d'Hématite.";
				case "pl":
					return "kawałek Hematytu";
				case "ge":
					return "Stück Hematite";
				case "ru":
					return "камень гематита";
				default:
					return "piece of Hematite.";
				}
			}
		}
		else if (alchemicResult == MiniObjectHolder.MiniObject.Alchemic3) {
			if (element == 4) {
				switch (language) {
				case "en_us":
					return "chunk of Bismuth";
				case "pt_br":
					return "este pedaço de Bismuto";
				case "fr":
					return "ce morceau de Bismuth.";
				case "ge":
					return "Brocken Bismuth";
				case "ru":
					return "кусок висмута";
				default:
					return "chunk of Bismuth";
				}

			}
			if (element == 5) {
				switch (language) {
				case "en_us":
					return "vial of Aqua Fortis";
				case "pt_br":
					return "este frasco de Aqua Fortis";
				case "fr":
					return "cette Fiole d'Aqua Fortis.";
				case "ge":
					return "Phiole Aqua Fortis";
				case "ru":
					return "Аква Фортис бутылка";
				default:
					return "vial of Aqua Fortis";
				}
			}
		}
		return "ERROR";
	}

	/// <summary>
	/// Short name used in the completion message, covering the same combinations as
	/// GetFullElementName.
	/// </summary>
	private string GetElementName(int element, string language) {
		if (alchemicResult == MiniObjectHolder.MiniObject.Alchemic2) {
			if (element == 4) {
				switch (language) {
				case "en_us":
					return "Hematite.";
				case "pt_br":
					return "de Hematita.";
				case "fr":
					return "d'Hématite.";
				case "pl":
					return "Hematytem.";
				case "ge":
					return "Hematite-Behälter";
				case "ru":
					return "Гематитом";
				default:
					return "Hematite.";
				}
			}
		}
		else if (alchemicResult == MiniObjectHolder.MiniObject.Alchemic3) {
			if (element == 4) {
				switch (language) {
				case "en_us":
					return "Bismuth";
				case "pt_br":
					return "de Bismuto.";
				case "fr":
					return "de Bismuth.";
				case "ge":
					return "Bismut-Behälter";
				case "ru":
					return "Висмутом";
				default:
					return "Bismuth";
				}
				
			}
			if (element == 5) {
				switch (language) {
				case "en_us":
					return "Aqua Fortis";
				case "pt_br":
					return "de Aqua Fortis.";
				case "fr":
					return "d'Aqua Fortis.";
				case "ge":
					return "Aqua-Fortis-Behälter";
				case "ru":
					return "Аква Фортисом";
				default:
					return "Aqua Fortis";
				}
				
			}
		}
		return "ERROR";
	}

	/// <summary>
	/// English keeps the inspector assets. Any other language loads a Resources asset named after
	/// the current one plus an underscore and the language code; for example, an asset named Leaks
	/// becomes Leaks_pt_br.
	/// </summary>
	private void SetUpTranslatedTexts(TranslationManager.Languages currLang)
	{
		if(currLang != TranslationManager.Languages.en_us)
		{
			alchemicSuccessBefore = Resources.Load(alchemicSuccessBefore.name + "_" + currLang.ToString()) as TextAsset;
			alchemicSuccessAfter = Resources.Load(alchemicSuccessAfter.name + "_" + currLang.ToString()) as TextAsset;
			alchemicFailure = Resources.Load(alchemicFailure.name + "_" + currLang.ToString()) as TextAsset;
			alchemicLeaks = Resources.Load(alchemicLeaks.name + "_" + currLang.ToString()) as TextAsset;
			alchemicNoRecipe = Resources.Load(alchemicNoRecipe.name + "_" + currLang.ToString()) as TextAsset;
			alchemicSolved = Resources.Load(alchemicSolved.name + "_" + currLang.ToString()) as TextAsset;
			alchemicMissingComponents = Resources.Load(alchemicMissingComponents.name + "_" + currLang.ToString()) as TextAsset;
			alchemicBrokenFilter = Resources.Load(alchemicBrokenFilter.name + "_" + currLang.ToString()) as TextAsset;
			alchemicDigestionDevice1 = Resources.Load(alchemicDigestionDevice1.name + "_" + currLang.ToString()) as TextAsset;
			alchemicDigestionDevice2 = Resources.Load(alchemicDigestionDevice2.name + "_" + currLang.ToString()) as TextAsset;
		}
	}
}
