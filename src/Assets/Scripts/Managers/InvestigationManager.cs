/*
 * Holds investigation and puzzle progress as inspector-serialized lists of flag records. It turns
 * investigation requests into activation messages for flagger objects in the scene. Each
 * Investigate method scans every object tagged GenericFlagger and sends M_Activate only to those
 * whose GenericFlagger.flagType matches its category. The two solve methods update matching
 * records in place in puzzleList and alchemicFlags.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Rect = UnityEngine.Rect;
using System.Xml.Serialization;
using System.Xml.Schema;

public class InvestigationManager : MonoBehaviour
{


	public	List<genericFlag> trapInfos;
	public	List<genericFlag> faridInfos;
	public	List<genericFlag> djinnInfos;
	public	List<genericFlag> sammyGiftInfo;
	public	List<genericFlag> mandalaInfo;
	public	List<puzzleInfo> puzzleList;
	public	List<genericFlag> hubFlags;
	public	List<AlchemicFlag> alchemicFlags;
	public	List<genericFlag> mapInfos;
	public List<genericFlag> a2r15GambitInfos;
	public	string lastInvestigationName = "default";

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	/// <summary>
	/// Every object with the GenericFlagger tag must also carry a GenericFlagger component.
	/// Otherwise GetComponent returns null and reading flagType throws. The six other Investigate
	/// methods follow the same scan with a different flag type.
	/// </summary>
	void InvestigateTrap ()
	{
		foreach (GameObject flagger in GameObject.FindGameObjectsWithTag("GenericFlagger")) {
			if (flagger.GetComponent<GenericFlagger>().flagType == GenericFlagger.FlagType.TrapInfos) {
				// SendMessage uses Unity's default options, so a matching flagger with no
				// M_Activate method logs an error.
				flagger.SendMessage ("M_Activate");
			}
		}
	}
	void InvestigateFarid ()
	{
		foreach (GameObject flagger in GameObject.FindGameObjectsWithTag("GenericFlagger")) {
			if (flagger.GetComponent<GenericFlagger>().flagType == GenericFlagger.FlagType.FaridInfos) {
				flagger.SendMessage ("M_Activate");
			}
		}
	}
	void InvestigateDjinn ()
	{
		foreach (GameObject flagger in GameObject.FindGameObjectsWithTag("GenericFlagger")) {
			if (flagger.GetComponent<GenericFlagger>().flagType == GenericFlagger.FlagType.DjinnInfos) {
				flagger.SendMessage ("M_Activate");
			}
		}
	}
	void InvestigateSammy ()
	{
		foreach (GameObject flagger in GameObject.FindGameObjectsWithTag("GenericFlagger")) {
			if (flagger.GetComponent<GenericFlagger>().flagType == GenericFlagger.FlagType.SammyGiftInfos) {
				flagger.SendMessage ("M_Activate");
			}
		}
	}
	void InvestigateMandala ()
	{
		foreach (GameObject flagger in GameObject.FindGameObjectsWithTag("GenericFlagger")) {
			if (flagger.GetComponent<GenericFlagger>().flagType == GenericFlagger.FlagType.MandalaInfos) {
				flagger.SendMessage ("M_Activate");
			}
		}
	}
	void InvestigateAlchemicPuzzle ()
	{
		foreach (GameObject flagger in GameObject.FindGameObjectsWithTag("GenericFlagger")) {
			if (flagger.GetComponent<GenericFlagger>().flagType == GenericFlagger.FlagType.AlchemicFlags) {
				flagger.SendMessage ("M_Activate");
			}
		}
	}
	
	void InvestigateMap ()
	{
		foreach (GameObject flagger in GameObject.FindGameObjectsWithTag("GenericFlagger")) {
			if (flagger.GetComponent<GenericFlagger>().flagType == GenericFlagger.FlagType.MapInfos) {
				flagger.SendMessage ("M_Activate");
			}
		}
	}
	/// <summary>
	/// Solving also unlocks, so a puzzle never ends up solved but locked. Every entry with the
	/// given name is updated, not just the first.
	/// </summary>
	void SolvePuzzle (PuzzleTable.PuzzleName name)
	{
			foreach (puzzleInfo info in puzzleList) {
					if (name == info.puzzleName) {
							info.isUnlocked = true;
							info.isSolved = true;
					} 
			}
	}
	
	/// <summary>
	/// Only isSolved changes; the has-prefixed flags of the matching records stay as they were.
	/// </summary>
	void SolveAlchemic (MiniObjectHolder.MiniObject result)
	{
		foreach (AlchemicFlag flag in alchemicFlags) {
			if (flag.alchemicResult == result) {
				flag.isSolved = true;
			}
		}
	}

	[Serializable]
	public class puzzleInfo {
			public	PuzzleTable.PuzzleName puzzleName;
			public	bool isUnlocked;
			public	bool isSolved;
	}
	[Serializable]
	public class genericFlag {
			public string flagName;
			public bool flagState;
	}
	[Serializable]
	public class AlchemicFlag {
			public	MiniObjectHolder.MiniObject alchemicResult;
			public	bool isSolved;
			public	bool hasRecipe;
			public	bool hasFilter;
			public	bool hasHematite;
			public	bool hasBismuth;
			public	bool hasAquaFortis;
	}
	
}
