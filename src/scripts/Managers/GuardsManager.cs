/*
 * Keeps a roster of named guards, civilians and jackals with their type, gender, assignment and
 * death state, and answers body-count and achievement queries over it. Start keeps guardList as it
 * is when the slot's save file exists; otherwise it deserializes the GuardList XML resource.
 * GenerateCounts then tallies the totals that TestForKillAchievement compares against
 * CalculateBodyCount. AssignNameToAGuard hands out free names, and the other lookups go by name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class GuardsManager : MonoBehaviour
{

	TextAsset guardListAsset;
	int civilianCount;
	int combatantCount;
	int womenCount;
	int menCount;
	int jackalCount;
	int totalCount;
	int isAssignedCount;
	SaveManager saveManager;
	public GuardList guardList;

	void Start ()
	{
		saveManager = GameObject.Find ("SAVEMANAGER").GetComponent<SaveManager> ();
		// The path is relative to the working directory and built from the slot number; for
		// example, slot 2 checks save2.data.
		if (File.Exists ("save" + saveManager.currentSlotNumber + ".data")) {
			print ("not generating guardlist since the save already has the guard list on it");
		} else {
			print ("generating guardlist since there is no save file");
			guardListAsset = (TextAsset)Resources.Load ("GuardList");
			XmlSerializer serializer = new XmlSerializer (typeof(GuardList));
			var reader = XmlReader.Create (new StringReader (guardListAsset.text));
			reader.MoveToContent ();
			guardList = serializer.Deserialize (reader) as GuardList;
		}
		// Runs on both paths, so guardList must be non-null whichever path was taken.
		GenerateCounts ();
	}


	/// <summary>
	/// Counts only ever increase, so this runs once. Gender is tallied regardless of type, and
	/// totalCount leaves jackals out. Example: two male Guards, one female Civil and one male
	/// Jackal give menCount 3, womenCount 1, combatantCount 2, civilianCount 1, jackalCount 1 and
	/// totalCount 3.
	/// </summary>
	void GenerateCounts ()
	{
		foreach (GuardVessel guard in guardList.Guards) {
			if (guard.isAssigned) {
				isAssignedCount++;
			}

			if (guard.gender == "M") {
				menCount++;
			} else if (guard.gender == "F") {
				womenCount++;
			}
			if (guard.type == "Civil") {
				civilianCount++;
			} else if (guard.type == "Guard") {
				combatantCount++;
			} else if (guard.type == "Jackal") {
				jackalCount++;
			}
			if (guard.type != "Jackal") {
				totalCount++;
			}
		}
	}


	/// <summary>
	/// The first record with the name decides. Names not found return false and log an error,
	/// pausing the editor through Debug.Break, unless the name is the literal null, Null or empty.
	/// </summary>
	public bool IsNamedGuardDead (string guardName)
	{
		foreach (GuardVessel guard in guardList.Guards) {
			if (guardName == guard.name) {
				return guard.isDead;
			}
		}
		if (guardName != "null" && guardName != "Null" && guardName != string.Empty) {
			Debug.LogError ("DIDN'T FIND A GUARD NAMED " + guardName + " ON THE FUCKING GUARDLIST, CHECK YOUR SPELLING FUCK FUCK FUCK!");
			Debug.Break ();
		}
		return false;
	}

	/// <summary>
	/// Marks only the first record with that name; unknown names are ignored without a message.
	/// </summary>
	public void KillNamedGuard (string guardName)
	{
		foreach (GuardVessel guard in guardList.Guards) {
			if (guardName == guard.name) {
				guard.isDead = true;
				break;
			}
		}
	}

	/// <summary>
	/// Keys are Guard, Civil, M, F, Jackal and All. All skips jackals so it matches totalCount,
	/// while M and F include jackals just as menCount and womenCount do. An unknown key logs an
	/// error, breaks and returns 0.
	/// </summary>
	public int CalculateBodyCount (string typeOfPeople)
	{
		int howManyDead = 0;
		switch (typeOfPeople) {
		case "Guard":
			foreach (GuardVessel guard in guardList.Guards) {
				if (guard.type == "Guard" && guard.isDead) 
					howManyDead++;
			}
			break;
		case "Civil":
			foreach (GuardVessel guard in guardList.Guards) {
				if (guard.type == "Civil" && guard.isDead) 
					howManyDead++;	
			}
			break;
		case "M":
			foreach (GuardVessel guard in guardList.Guards) {
				if (guard.gender == "M" && guard.isDead) 
					howManyDead++;
			}
			break;
		case "F":
			foreach (GuardVessel guard in guardList.Guards) {
				if (guard.gender == "F" && guard.isDead) 
					howManyDead++;
			}
			break;
		case "Jackal":
			foreach (GuardVessel guard in guardList.Guards) {
				if ((guard.type == "Jackal") && guard.isDead) 
					howManyDead++;
			}
			break;
		case "All":
			foreach (GuardVessel guard in guardList.Guards) {
				if (guard.isDead && (guard.type != "Jackal")) 
					howManyDead++;
			}
			break;
		default:
			Debug.LogError ("you mistyped the type of guards you can call on this method. try again.");
			Debug.Break ();
			return 0;
		}
		print (typeOfPeople + " dead: " + howManyDead);
		return howManyDead;
	}

	/// <summary>
	/// Walks the roster in list order and claims the first unassigned record whose type fits the
	/// guard's flags: neither civilian nor chacal means Guard, isCivilian means Civil, and isChacal
	/// means Jackal. Except for jackals, the gender must also fit isWomyn. If no record is free, it
	/// logs an error, breaks and returns an empty string.
	/// </summary>
	public string AssignNameToAGuard (Guard guardToName)
	{
		foreach (GuardVessel vessel in guardList.Guards) {
			if ((!guardToName.isCivilian) && (!guardToName.isChacal) && (vessel.type == "Guard")) { //is militar
				if ((!guardToName.isWomyn) && (vessel.gender == "M")) { //is man
					if (!vessel.isAssigned) {
						vessel.isAssigned = true;
						isAssignedCount++;
						return vessel.name;
					}
				} else if ((guardToName.isWomyn) && (vessel.gender == "F") && (!vessel.isAssigned)) {//is womyn
					vessel.isAssigned = true;
					isAssignedCount++;
					return vessel.name;
				}
			} else if ((guardToName.isCivilian) && (vessel.type == "Civil")) { //is civilian
				if ((!guardToName.isWomyn) && (vessel.gender == "M")) { //is man
					if (!vessel.isAssigned) {
						vessel.isAssigned = true;
						isAssignedCount++;
						return vessel.name;
					}
				} else if ((guardToName.isWomyn) && (vessel.gender == "F") && (!vessel.isAssigned)) {//is womyn
					vessel.isAssigned = true;
					isAssignedCount++;
					return vessel.name;
				}
			} else if (guardToName.isChacal && (vessel.type == "Jackal") && (!vessel.isAssigned)) {
				vessel.isAssigned = true;
				isAssignedCount++;
				return vessel.name;
			}
		}
		Debug.LogError ("VIXE FUDEU! PASSOU TODA A LISTA DE VESSELS E NAO ACHEI NENHUM NOME LIVRE. TEM MAIS GENTES DESSE TIPO E SEXO QUE NOME NA MINHA LISTA, TEM QUE VER ISSO AI PARCEIRO.");
		Debug.Break ();
		return string.Empty;
	}


	/// <summary>
	/// Compares body counts with the totals from GenerateCounts. For example, with civilianCount 4,
	/// ACH_CRUEL holds when Civil returns 4 and Guard returns 0. With totalCount 0, ACH_REAPER
	/// holds before anyone dies.
	/// </summary>
	public bool TestForKillAchievement (string achievementToTest)
	{
		switch (achievementToTest) {
		case "ACH_REAPER":
			return (CalculateBodyCount ("All") == totalCount);
		case "ACH_MERCIFUL":
			return CalculateBodyCount ("All") == 0;
		case "ACH_MISANDRYST":
			return (CalculateBodyCount ("M") == menCount && CalculateBodyCount ("F") == 0);
		case "ACH_MISOGYNIST":
			return (CalculateBodyCount ("F") == womenCount && CalculateBodyCount ("M") == 0);
		case "ACH_CRUEL":
			return (CalculateBodyCount ("Civil") == civilianCount && CalculateBodyCount ("Guard") == 0);
		case "ACH_SWORDSMAN":
			return (CalculateBodyCount ("Guard") == combatantCount && CalculateBodyCount ("Civil") == 0);
		case "ACH_SLAYER":
			return (CalculateBodyCount ("Jackal") == jackalCount);
		default:
			Debug.LogError ("you mistyped the type of achievements you can test for this method. try again.");
			Debug.Break ();
			return false;
		}


	}

	[Serializable]
	public class GuardVessel
	{
		[XmlAttribute ("name")]
		public string name;
		[XmlAttribute ("type")]
		public string type;
		[XmlAttribute ("gender")]
		public string gender;
		/// <summary>
		/// Has no XmlAttribute, so XmlSerializer handles it as a child element rather than an
		/// attribute.
		/// </summary>
		public bool isDead;
		[XmlAttribute ("isAssigned")]
		public bool isAssigned;
	}

	[Serializable]
	[XmlRoot ("GuardList")]
	public class GuardList
	{
		[XmlArray ("Guards")]
		[XmlArrayItem ("Guard")]
		public List<GuardVessel> Guards = new List<GuardVessel> ();
	}

}
