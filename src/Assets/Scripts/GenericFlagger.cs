/*
 * Writes a preset flag value into one of the InvestigationManager's flag lists when activated.
 * Start finds the manager by its scene object name, so the scene must contain an object with that
 * exact name. flagType chooses the list. The generic lists are searched by flag name and the
 * alchemic list by result. The first matching entry takes the preset's value, and if nothing
 * matches nothing changes.
 */
using UnityEngine;

public class GenericFlagger : MonoBehaviour {
	
	InvestigationManager invManReference;
	public enum FlagType
	{
		TrapInfos,
		FaridInfos,
		DjinnInfos,
		SammyGiftInfos,
		MandalaInfos,
		MapInfos,
		HubTeleporterFlags,
		AlchemicFlags
	}
	public FlagType flagType;
	void Start () {	
		// A missing "INVESTIGATION MANAGER" object makes Find return null, and the GetComponent
		// call on it then throws.
		invManReference = GameObject.Find("INVESTIGATION MANAGER").GetComponent<InvestigationManager>();
	}
	
	void Update () {
	
	}
	/// <summary>
	/// Preset set in the inspector: its flagName picks the entry, and its flagState is the value
	/// written into that entry.
	/// </summary>
	public InvestigationManager.genericFlag flagToChange;
	public InvestigationManager.AlchemicFlag alchemicFlagToChange;
	public void M_Activate()
	{
		// Each generic branch works the same way. It scans its list in order, records the flag's
		// name as the manager's lastInvestigationName, copies the state and stops at the first
		// matching name. Only the branch equal to flagType can run.
		if (flagType == FlagType.TrapInfos)
		{

			foreach (InvestigationManager.genericFlag aFlag in invManReference.trapInfos)
			{
				if (aFlag.flagName == flagToChange.flagName)
				{
					invManReference.lastInvestigationName = flagToChange.flagName;
					aFlag.flagState = flagToChange.flagState;
					break;
				}
			}
		}
		if (flagType == FlagType.FaridInfos)
		{
			foreach (InvestigationManager.genericFlag aFlag in invManReference.faridInfos)
			{
				if (aFlag.flagName == flagToChange.flagName)
				{
					invManReference.lastInvestigationName = flagToChange.flagName;
					aFlag.flagState = flagToChange.flagState;
					break;
				}
			}			
		}
		if (flagType == FlagType.DjinnInfos)
		{
			foreach (InvestigationManager.genericFlag aFlag in invManReference.djinnInfos)
			{
				if (aFlag.flagName == flagToChange.flagName)
				{
					invManReference.lastInvestigationName = flagToChange.flagName;
					aFlag.flagState = flagToChange.flagState;
					break;
				}
			}		
		}
		if (flagType == FlagType.SammyGiftInfos)
		{
			foreach (InvestigationManager.genericFlag aFlag in invManReference.sammyGiftInfo)
			{
				if (aFlag.flagName == flagToChange.flagName)
				{
					invManReference.lastInvestigationName = flagToChange.flagName;
					aFlag.flagState = flagToChange.flagState;
					break;
				}
			}		
		}
		if (flagType == FlagType.MandalaInfos)
		{
			foreach (InvestigationManager.genericFlag aFlag in invManReference.mandalaInfo)
			{
				if (aFlag.flagName == flagToChange.flagName)
				{
					invManReference.lastInvestigationName = flagToChange.flagName;
					aFlag.flagState = flagToChange.flagState;
					break;
				}
			}
		}
		if (flagType == FlagType.MapInfos)
		{
			foreach (InvestigationManager.genericFlag aFlag in invManReference.mapInfos)
			{
				if (aFlag.flagName == flagToChange.flagName)
				{
					invManReference.lastInvestigationName = flagToChange.flagName;
					aFlag.flagState = flagToChange.flagState;
					break;
				}
			}
		}
		if (flagType == FlagType.HubTeleporterFlags)
		{
			foreach (InvestigationManager.genericFlag aFlag in invManReference.hubFlags)
			{
				if (aFlag.flagName == flagToChange.flagName)
				{
					invManReference.lastInvestigationName = flagToChange.flagName;
					aFlag.flagState = flagToChange.flagState;
					break;
				}
			}
		}
		// Alchemic entries are matched on alchemicResult and receive only hasRecipe. This path
		// leaves lastInvestigationName untouched.
		if(flagType == FlagType.AlchemicFlags)
		{
			foreach(InvestigationManager.AlchemicFlag aFlag in invManReference.alchemicFlags)
			{
				if(aFlag.alchemicResult == alchemicFlagToChange.alchemicResult)
				{
					aFlag.hasRecipe = alchemicFlagToChange.hasRecipe;
					break;
				}
			}
		}
	}
}
