/*
 * Runs a puzzle table that opens either a numbered dial puzzle or the alchemic grid, chosen by
 * puzzleName. Start caches the player, the investigation manager's alchemic flag list and the dial
 * help, and for the alchemic table it restores the ingredient effects already earned.
 * activateMessage silences the player's balloon and all text managers, then opens the matching
 * dial pop-up. For the alchemic table it instead routes by the grid's alchemicResult: a held
 * ingredient is delivered and recorded, and otherwise a warning or the puzzle itself is shown.
 * Entries 0, 1 and 2 of alchemicFlags belong to Alchemic1, Alchemic2 and Alchemic3.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class PuzzleTable : MonoBehaviour {
	/// <summary>
	/// Visual state for the second alchemic puzzle's ingredients, assigned in the inspector. Its
	/// methods run both when Start restores earned progress and when an item is delivered.
	/// </summary>
	[System.Serializable]
	public class Alchemic2Effects {
		public GameObject hematiteCover;
		public ParticleEmitter hematiteEmitter;
		public GameObject hematiteJukebox;
		public GameObject filter;
		public Material completeFilterMaterial;

		public void GotFilter() {
			filter.renderer.material = completeFilterMaterial;
		}

		public void GotHematite() {
			hematiteCover.renderer.enabled = false;
			hematiteEmitter.emit = true;
			hematiteJukebox.SetActive(true);
		}
	}

	/// <summary>
	/// Same pattern for the third puzzle's two ingredients: hide the cover, start the emitter and
	/// turn on the jukebox object.
	/// </summary>
	[System.Serializable]
	public class Alchemic3Effects {
		public GameObject bismuthCover;
		public ParticleEmitter bismuthEmitter;
		public GameObject bismuthJukebox;
		public GameObject AquaRegisCover;
		public ParticleEmitter AquaRegisEmitter;
		public GameObject aquaRegisJukebox;
		
		public void GotBismuth() {
			bismuthCover.renderer.enabled = false;
			bismuthEmitter.emit = true;
			bismuthJukebox.SetActive(true);
		}

		public void GotAquaRegis() {
			AquaRegisCover.renderer.enabled = false;
			AquaRegisEmitter.emit = true;
			aquaRegisJukebox.SetActive(true);
		}
	}

	public enum PuzzleName
	{
		Puzzle1,
		Puzzle2,
		Puzzle3,
		Puzzle4,
		Puzzle5,
		Puzzle6,
		PuzzleAlch
	}
	public PuzzleName puzzleName;

	private GameObject kratReference;
	private DialHelp dialHelpReference;
	/// <summary>
	/// Taken from the investigation manager's list, so flag changes made here are seen there.
	/// </summary>
	private List<InvestigationManager.AlchemicFlag> alchemicFlags;

	public Alchemic2Effects alchemic2Effects;
	public Alchemic3Effects alchemic3Effects;



	// Use this for initialization
	void Start () {
		kratReference = GameObject.FindGameObjectWithTag("Player");
		alchemicFlags = GameObject.Find("INVESTIGATION MANAGER").GetComponent<InvestigationManager>().alchemicFlags;
		dialHelpReference = GameObject.Find("PuzzleInstructions").GetComponent<DialHelp>();
		
		// Only the alchemic table restores effects, and only for the result its grid produces.
		if (puzzleName == PuzzleName.PuzzleAlch) {
			AlchemicGrid alchReference = GameObject.Find("Alchemic Grid").GetComponent<AlchemicGrid>();

			if (alchReference.alchemicResult == MiniObjectHolder.MiniObject.Alchemic2) {
				if (alchemicFlags[1].hasFilter) {
					alchemic2Effects.GotFilter();
				}
				if (alchemicFlags[1].hasHematite) {
					alchemic2Effects.GotHematite();
				}
			}

			if (alchReference.alchemicResult == MiniObjectHolder.MiniObject.Alchemic3) {
				if (alchemicFlags[2].hasBismuth) {
					alchemic3Effects.GotBismuth();
				}
				if (alchemicFlags[2].hasAquaFortis) {
					alchemic3Effects.GotAquaRegis();
				}
			}
		}



	}
	
	private void activateMessage()
	{
		//Deactivate the messages
		if (puzzleName == PuzzleName.Puzzle1 ||
		    puzzleName == PuzzleName.Puzzle2 ||
		    puzzleName == PuzzleName.Puzzle3 ||
		    puzzleName == PuzzleName.Puzzle4 ||
		    puzzleName == PuzzleName.Puzzle5 ||
		    puzzleName == PuzzleName.Puzzle6 ||
		    puzzleName == PuzzleName.PuzzleAlch) {

			GameObject.FindGameObjectWithTag("KratBalloon").SendMessage("StopText");
			foreach (GameObject txtMan in GameObject.FindGameObjectsWithTag("txtManager")) {
				txtMan.SendMessage("M_Deactivate");
			}
		}

		//Get ready fo the dial pop-up
		if (puzzleName == PuzzleName.Puzzle1 ||
		    puzzleName == PuzzleName.Puzzle2 ||
		    puzzleName == PuzzleName.Puzzle3 ||
		    puzzleName == PuzzleName.Puzzle4 ||
		    puzzleName == PuzzleName.Puzzle5 ||
		    puzzleName == PuzzleName.Puzzle6) {

			// A pop-up matches when its object name equals the enum name, such as "Puzzle3".
			// Solved pop-ups are skipped, and each unsolved match pauses the player and opens.
			foreach (GameObject popUp in GameObject.FindGameObjectsWithTag("PuzzlePopUp"))
			{
				if (popUp.name == puzzleName.ToString() && !popUp.GetComponent<PuzzlePopUp>().puzzleSetting.isSolved)
				{
					kratReference.SendMessage("PauseControl");
					popUp.SendMessage("Activate");
					dialHelpReference.SetIsInPuzzle(true, "Dial", 0);
				}
				else {
				}
			}
		}
		else if (puzzleName == PuzzleName.PuzzleAlch && GameObject.Find("Alchemic Grid") != null)
		{
			AlchemicGrid grid = GameObject.Find("Alchemic Grid").GetComponent<AlchemicGrid>();
			kratReference.SendMessage("PauseControl");
			
			grid.alchemicCamera.enabled = true;

			// For Alchemic1 no ingredient is delivered. With the recipe and the puzzle unsolved,
			// the grid shows instructions through InstructionAndActivate while the static
			// AlchemicGrid.firstTime is set, and later enters puzzle mode directly. Otherwise a
			// solved or recipe warning closes the grid.
			if (grid.alchemicResult == MiniObjectHolder.MiniObject.Alchemic1) {
				if (alchemicFlags[0].hasRecipe && !alchemicFlags[0].isSolved) {
					if (AlchemicGrid.firstTime) {
						dialHelpReference.SetIsInPuzzle(true, "Alch", 1);
						grid.SendMessage("InstructionAndActivate");
						AlchemicGrid.firstTime = false;
					} else {
						grid.isInPuzzleMode = true;
						dialHelpReference.SetIsInPuzzle(true, "Alch", 1);
					}
				} else if (alchemicFlags[0].isSolved) {
					StartCoroutine(grid.WarnAndClose("solved"));
				} else if (!alchemicFlags[0].hasRecipe) {
					StartCoroutine(grid.WarnAndClose("recipe"));
				}
			} else if (grid.alchemicResult == MiniObjectHolder.MiniObject.Alchemic2) {
				// A held ingredient is checked before any warning, so it is always taken: the held
				// slot is emptied, the flag set and the effect shown. The bool passed to the
				// unlock call is true only when this item completes the set, for example a Filter
				// arriving when hematite and recipe are already present.
				if (kratReference.GetComponent<KratSpriteManager>().objectHolding == MiniObjectHolder.MiniObject.Filter) {
					StartCoroutine(grid.UnlockFilter(17, alchemicFlags[1].hasHematite && alchemicFlags[1].hasRecipe));
					kratReference.GetComponent<KratSpriteManager>().objectHolding = MiniObjectHolder.MiniObject.empty;
					alchemicFlags[1].hasFilter = true;
					alchemic2Effects.GotFilter();
				} else if (kratReference.GetComponent<KratSpriteManager>().objectHolding == MiniObjectHolder.MiniObject.Hematite) {
					StartCoroutine(grid.UnlockElement(4, alchemicFlags[1].hasFilter && alchemicFlags[1].hasRecipe));
					kratReference.GetComponent<KratSpriteManager>().objectHolding = MiniObjectHolder.MiniObject.empty;
					alchemicFlags[1].hasHematite = true;
					alchemic2Effects.GotHematite();
				} else if (alchemicFlags[1].isSolved) {
					StartCoroutine(grid.WarnAndClose("solved"));
				} else if (!alchemicFlags[1].hasRecipe) {
					StartCoroutine(grid.WarnAndClose("recipe"));
				} else if (!alchemicFlags[1].hasHematite) {
					StartCoroutine(grid.WarnAndClose("hematite"));
				} else if (AlchemicGrid.firstTime) {
					dialHelpReference.SetIsInPuzzle(true, "Alch", 2);
					grid.SendMessage("InstructionAndActivate");
					AlchemicGrid.firstTime = false;
				} else {
					grid.isInPuzzleMode = true;
					dialHelpReference.SetIsInPuzzle(true, "Alch", 2);
				}
			} else if (grid.alchemicResult == MiniObjectHolder.MiniObject.Alchemic3) {
				// Same flow as Alchemic2 with Bismuth and AquaRegis, the latter recorded as
				// hasAquaFortis; the missing-ingredient warnings check bismuth first, then aqua.
				if (kratReference.GetComponent<KratSpriteManager>().objectHolding == MiniObjectHolder.MiniObject.Bismuth) {
					StartCoroutine(grid.UnlockElement(4, alchemicFlags[2].hasAquaFortis && alchemicFlags[2].hasRecipe));
					kratReference.GetComponent<KratSpriteManager>().objectHolding = MiniObjectHolder.MiniObject.empty;
					alchemicFlags[2].hasBismuth = true;
					alchemic3Effects.GotBismuth();
					
				} else if (kratReference.GetComponent<KratSpriteManager>().objectHolding == MiniObjectHolder.MiniObject.AquaRegis) {
					StartCoroutine(grid.UnlockElement(5, alchemicFlags[2].hasBismuth && alchemicFlags[2].hasRecipe));
					kratReference.GetComponent<KratSpriteManager>().objectHolding = MiniObjectHolder.MiniObject.empty;
					alchemicFlags[2].hasAquaFortis = true;
					alchemic3Effects.GotAquaRegis();
				} else if (alchemicFlags[2].isSolved) {
					StartCoroutine(grid.WarnAndClose("solved"));
				} else if (!alchemicFlags[2].hasRecipe) {
					StartCoroutine(grid.WarnAndClose("recipe"));
				} else if (!alchemicFlags[2].hasBismuth) {
					StartCoroutine(grid.WarnAndClose("bismuth"));
				} else if (!alchemicFlags[2].hasAquaFortis) {
					StartCoroutine(grid.WarnAndClose("aqua"));
				} else if (AlchemicGrid.firstTime) {
					AlchemicGrid.firstTime = false;
					dialHelpReference.SetIsInPuzzle(true, "Alch", 3);
					grid.SendMessage("InstructionAndActivate");
				} else {
					grid.isInPuzzleMode = true;
					dialHelpReference.SetIsInPuzzle(true, "Alch", 3);
				}

			}
		}
	}
}
