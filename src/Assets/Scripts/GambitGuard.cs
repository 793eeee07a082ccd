/*
 * Links a chain of gambit guards by Id so they must be killed in order. Each frame after its Guard
 * enters the Die state, the script marks its slot in the OverLord's a3GambitGuardDead array. Guard
 * 0, or any guard whose predecessor Id-1 is already marked, stays dead and is retagged
 * DeadGambitGuard. A guard killed out of order instead starts ReviveThisGambitGuard. That
 * coroutine asks the OverLord to revive all gambit guards, spawns vanish smoke playing a random
 * talk clip, and destroys this guard.
 */
using UnityEngine;
using System.Collections;

public class GambitGuard : MonoBehaviour {

    public GameObject gambitGuardPrefab;
    public GameObject boomPrefab;
    public int Id = 0;
    public bool revivingGuards = false;
    public GameObject vanishSmokePrefab;
    private Guard guardReference;

    private GameManager2 overlordReference;

	// Use this for initialization
	void Start () 
    {
        guardReference = GetComponent<Guard>();
        overlordReference = GameObject.Find("OverLord").GetComponent<GameManager2>();
        revivingGuards = false;

        // Clears the permanent blind and deaf flags on the Guard at start.
        guardReference.permaBlind = false;
        guardReference.permaDeaf = false;
	}
	
	// Update is called once per frame
	void Update () 
    {
	    // Runs every frame while in Die, so the flag and tag are reapplied each frame; Id must lie
	    // within the array's length.
	    if (guardReference.currentState == Guard.States.Die)
        {
            if (Id == 0)
            {
                overlordReference.a3GambitGuardDead[Id] = true;
                tag = "DeadGambitGuard";
            }
            else
            {
                if (overlordReference.a3GambitGuardDead[Id - 1])
                {
                    overlordReference.a3GambitGuardDead[Id] = true;
                    tag = "DeadGambitGuard";
                }
                else
                {
                    // Keeps the revive coroutine from starting again on later frames while this
                    // guard stays in Die.
                    if (!revivingGuards)
                    {
                        revivingGuards = true;
                        // The slot is marked dead on this path too, before ReviveAllGambitGuards
                        // is sent.
                        overlordReference.a3GambitGuardDead[Id] = true;
                        StartCoroutine("ReviveThisGambitGuard");
                    }
                }
            }
        }
	}

    IEnumerator ReviveThisGambitGuard()
    {
        yield return new WaitForSeconds(1f);
        overlordReference.SendMessage("ReviveAllGambitGuards");
        // Smoke spawns at the first child's position, so the guard needs a child, and the talk
        // list must be non-empty for the random index to be valid.
        GameObject vanishSmoke = Instantiate(vanishSmokePrefab, transform.GetChild(0).position, Quaternion.identity) as GameObject;
        vanishSmoke.audio.clip = gameObject.GetComponent<GuardSoundManager>().talk [Random.Range(0, gameObject.GetComponent<GuardSoundManager>().talk.Count)];
        vanishSmoke.audio.Play();
        yield return new WaitForSeconds(0.8f);
        Destroy(gameObject);
        yield break;
    }
}
