// Stand-in for Steam, through the game's wrapper of the Steam achievements service (SteamStats, whose source is
// absent): the achievements are kept in memory for the whole run (static, so they span level loads).
using System.Collections.Generic;
using UnityEngine;

public class SteamStats : MonoBehaviour
{
	// Every achievement that src names; ACH_MAKHOR is the last one, given when all the others are.
	const string Last = "ACH_MAKHOR";
	static readonly string[] Others =
	{
		"ACH_ACTOR", "ACH_AWESOME", "ACH_CLEAN", "ACH_CLUELESS", "ACH_CONSTRAINED", "ACH_CRUEL",
		"ACH_DETECTIVE", "ACH_FIGHTER", "ACH_GLUTTON", "ACH_IMPERVIOUS", "ACH_INVISIBLE", "ACH_MASTERMIND",
		"ACH_MERCIFUL", "ACH_MISANDRYST", "ACH_MISOGYNIST", "ACH_REAPER", "ACH_SLAYER", "ACH_SPEEDSTER",
		"ACH_SWORDSMAN",
	};

	static readonly HashSet<string> bestowed = new HashSet<string>();

	// Prints `achievement ID` the first time.
	public void BestowAchievement(string achId)
	{
		if (bestowed.Add(achId)) Debug.Log("achievement " + achId);
	}

	public bool GetAchievementStatus(string achId) { return bestowed.Contains(achId); }

	public bool TestForLastAchievement()
	{
		foreach (string a in Others)
			if (!bestowed.Contains(a)) return false;
		return true;
	}
}
