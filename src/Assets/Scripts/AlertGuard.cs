/*
 * Spawns a guard from a prefab when it receives M_Activate, optionally opening a linked door or
 * gate first, and then removes itself. M_Activate starts createGuard only if the GuardsManager
 * found in Start does not report the guard named guardName as dead. createGuard waits, triggers
 * the door or gate, and waits again. It then instantiates the prefab at this object's position and
 * copies ID, name, patrol and speeds into its Guard. Finally it sends the guard to the OverLord
 * object through M_AddGuard and destroys this spawner.
 */
using UnityEngine;
using System.Collections;

public class AlertGuard : MonoBehaviour 
{
	public GameObject GuardPrefab;
	public GameObject doorToOpen;
	public GameObject gateToOpen;
    public Guard.Patrol patrol;
    public string guardName;
    public int guardID;
    public float walkSpeed = 6;
    public float searchSpeed = 8;
    public float pursuitSpeed = 10.5f;
    public float beforeOpenDoorWait = 3;
    public float beforeOpenGateWait = 3;
    public float afterOpenDoorWait = 1;
    public float afterOpenGateWait = 1;
    /// <summary>
    /// Set on the first activation and never cleared, so a spawner acts at most once, even when the
    /// named guard is dead and nothing spawns.
    /// </summary>
    private bool busy = false;

    GuardsManager guardManager;

    void Start()
    {
        guardManager = GameObject.Find("GUARDSMANAGER").GetComponent<GuardsManager>();      
    }

    void Update()
    {
    }

    void M_Activate()
	{
		if (!busy)
		{
			busy = true;
            if (!guardManager.IsNamedGuardDead(guardName))
            {
                StartCoroutine(createGuard());
            }
		}
	}

    public void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.blue;
        // Editor only: draws a blue sphere at each point of the currently selected patrol routine,
        // skipping points whose transform is null.
        for (int i = 0; i <= patrol.patrolRoutines[patrol.currentPatrol].patrolPoints.Count - 1; i++)
        {
            if (patrol.patrolRoutines[patrol.currentPatrol].patrolPoints[i].transform != null)
            {
                Gizmos.DrawSphere(patrol.patrolRoutines[patrol.currentPatrol].patrolPoints[i].transform.position, 0.5f);
            }
        }
    }
		
	IEnumerator createGuard()
	{
		//open door
		if (doorToOpen != null && gateToOpen == null && doorToOpen.GetComponent<Door2>().isOpen == false)
		{
			// Reached only when a door but no gate is linked and its Door2 reports closed; an
			// already open door skips both waits and the guard appears at once.
			yield return new WaitForSeconds(beforeOpenDoorWait);
			doorToOpen.SendMessage("M_Activate");
			yield return new WaitForSeconds(afterOpenDoorWait);
		}
		//open gate
		if (doorToOpen == null && gateToOpen != null)
		{
			// The gate gets no open check, and when both a door and a gate are linked neither
			// branch runs.
			yield return new WaitForSeconds(beforeOpenGateWait);
			gateToOpen.SendMessage("M_Activate");
			yield return new WaitForSeconds(afterOpenGateWait);
		}
		
		GameObject guard = Instantiate(
			GuardPrefab, 
			transform.position, 
			Quaternion.identity
			) as GameObject;
		
		Guard guardScript = guard.GetComponent<Guard>();
        guardScript.ID = guardID;
        guardScript.guardName = guardName;
        GameObject.Find("OverLord").SendMessage("M_AddGuard", guard);
		guardScript.patrol = patrol;
        guardScript.walkSpeed = walkSpeed;
        guardScript.searchSpeed = searchSpeed;
        guardScript.pursuitSpeed = pursuitSpeed;
        // The spawned guard starts deaf and blind, and its patrol is flagged as belonging to an
        // alert guard.
        guardScript.hearing.deaf = true;
        guardScript.vision.blind = true;
        guardScript.patrol.isAlertGuard = true;
    
		
		// Destroying the spawner also ends this coroutine, so nothing after the hand-over runs on
		// it.
		Destroy(gameObject);
		yield break;
	}
}
