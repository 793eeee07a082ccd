/*
 * Runs one guard or civilian NPC as a per-frame state machine. Update picks a handler by
 * currentState, and the nested Patrol, Hearing, Vision, Attack and Emoticons objects keep their
 * own tuning while reading and writing the owning Guard through mainClass. Patrol walks between
 * points and plays timed actions. Sounds arriving through Listen or InstaListen lead through HUH1
 * to Search, sight leads through Hey to Pursuit, and contact or a timeout leads to Attack and the
 * CheckLados coroutine, which hands back to Patrol. The isPatroling flag marks when a coroutine or
 * timed state owns the guard, and StopAllCoroutines cancels whatever was running at most
 * interruptions.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Guard : MonoBehaviour 
{
	/// <summary>
	/// Movement speeds in units per second. Each frame SetSpeed copies one of them into
	/// currentSpeed according to state: Search, Pursuit, or walk for every other state. Move then
	/// multiplies it by Time.deltaTime.
	/// </summary>
	public float walkSpeed = 6;
	public float searchSpeed = 8;
	public float pursuitSpeed = 10.5f;
	/// <summary>
	/// Thresholds for a fleeing civilian that has lost sight. It turns Afraid only once it is at
	/// least civilianRunBlindDistance from kratBumpPosition and also outside visionRange times
	/// civilianRunSeeingModulator, scaled by visibility.
	/// </summary>
	public float civilianRunBlindDistance = 7;
	public float civilianRunSeeingModulator = 1.5f;


	public GameObject bloodSplashPrefabBack;
    public GameObject bloodSplashPrefabSide;
    public GameObject bloodSplashPrefabFront;
	public GameObject shortLifeSoundPrefab;


	/// <summary>
	/// Civilians flee from kratBumpPosition instead of chasing and only enter Hey on a bump, never
	/// Attack. A civilian that loses sight becomes Afraid rather than Search, and a second sound
	/// during HUH1 restarts HUH1 instead of escalating.
	/// </summary>
	public bool isCivilian;
	public bool isWomyn;
	public bool isChacal;

	public float currentSpeed;

	/// <summary>
	/// Four-way facing that drives the vision cone, the attack area placement, the CheckLados look
	/// order and the choice of blood splash. SetFacing derives it from a direction vector.
	/// </summary>
	public enum Facing { left, forward, right, backward };
	public Facing facing = Facing.backward;

	/// <summary>
	/// CheckLados has no per-frame handler in Update. The CheckLados coroutine drives it entirely
	/// and sets Patrol when it finishes.
	/// </summary>
	public enum States {  Patrol, HUH1, Search, CheckLados, Hey, Pursuit, Die, Attack, Afraid }
	public States currentState = States.Patrol;

	/// <summary>
	/// True while a coroutine or timed state owns the guard. Patrol.Update only walks toward the
	/// next point while it is false, and Move clears it.
	/// </summary>
	public bool isPatroling = false;
	private Vector3 targetOrigin;

	/// <summary>
	/// Set in OnTriggerEnter. Emoticons shows the key icon while it is set, die drops the key, and
	/// M_EngoleChave destroys it.
	/// </summary>
	public GameObject keyThatImHolding;
	public GameObject mudadorDoGambitoSete;
	public bool cantGetKey = false;

	public string animName = "Idle";

	/// <summary>
	/// Patrol routines and the timed actions at each point. Guard.Start must call Start once so
	/// that every PatrolPoint gets its action list resolved by name.
	/// </summary>
	[Serializable] public class Patrol
	{
	    [NonSerialized] public Guard mainClass;
	    /// <summary>
	    /// Distance at which Search counts soundOrigin as reached. Listen and InstaListen set it
	    /// from the tag of the sound source, for example 6 for a Lever and 3 for the Player with
	    /// these defaults. Losing sight during Pursuit sets it to 3.
	    /// </summary>
	    public float currContactDistance;
		
		public float leverSoundContactDistance = 6f;
		public float soundContactDistance = 0.5f;
		public float patrolContactDistance = 0.5f;
		public float kratContactDistance = 3f;
		public float deadGuardContactDistance = 0.5f;
		public float keyContactDistance = 0.5f;
		public float distanceRandomizator = 2f;
		

		/// <summary>
		/// Actions are not serialized here. Start fills them from the PredefinedActions entry whose
		/// name equals this point's name.
		/// </summary>
		[Serializable] public class PatrolPoint
		{
			public string name;
			public Transform transform;
			
			[NonSerialized] public List<Action> actions;
		}


		[Serializable] public class ActionList
		{
			public string name;
			public List<Action> actions;
		}


		/// <summary>
		/// One timed step at a patrol point: face a direction, set the animation, start a sound
		/// sequence, then wait the given seconds.
		/// </summary>
		[Serializable] public class Action
		{
			public string animationName = "Idle";
			public Facing facing;
			public float seconds;

			/// <summary>
			/// Marks steps already finished, so that if the arrival coroutine is cut off and later
			/// restarted at the same point, those steps are skipped. The flags are cleared only
			/// after the whole list has run.
			/// </summary>
			[NonSerialized] public bool isActionDoneYet;

			public ActionSoundSequence actionSoundSequence;
			
			

			/// <summary>
			/// Maps facing to a unit axis that SetFacing can consume. Any unmatched value yields
			/// Vector3.zero.
			/// </summary>
			public Vector3 angle()
			{
				if (facing == Facing.left)
				{
					return Vector3.left;
				}
				else if (facing == Facing.right)
				{
					return Vector3.right;
				}
				else if (facing == Facing.forward)
				{
					return Vector3.forward;
				}
				else if (facing == Facing.backward)
				{
					return Vector3.back;
				}
				return Vector3.zero;
			}

			/// <summary>
			/// Played by Guard.PlaySoundSequence. Each ActionSound sets loop and pitch, plays its
			/// clip and holds for duration seconds before the next entry starts.
			/// </summary>
			[Serializable] public class ActionSoundSequence
			{
				public AudioSource audioSource;
				public List<ActionSound> soundSequence;
				[Serializable] public class ActionSound
				{
					public AudioClip audioClip;
					public bool loop;
					public float pitch;
					public float duration;
				}

			}
		}


		[Serializable] public class PatrolRoutine
		{
			public List<PatrolPoint> patrolPoints;
		}
		
			
		public List<ActionList> PredefinedActions;
		
		public int currentPatrol;
		public List<PatrolRoutine> patrolRoutines;
		public int currentPatrolPointID = 0;

		private Vector3 movementDirection;
		public bool isAlertGuard = false;




		/// <summary>
		/// Runs only in Patrol state, and only while no arrival coroutine owns the guard. Within
		/// patrolContactDistance (0.5 by default) it starts the arrival coroutine, which sets
		/// isPatroling at once so the next frame does not start it again. Otherwise it steps toward
		/// the point.
		/// </summary>
		public void Update()
		{
			if (!mainClass.isPatroling)
			{
				if (Vector3.Distance(mainClass.transform.position, getCurrentPatrolPoint().transform.position) < this.patrolContactDistance)
				{
					mainClass.StartCoroutine(arrivedAtPatrolPoint());

					// Guard.Update never switches senses on for an alert guard. Hearing and vision
					// come on here, the first time the guard reaches a patrol point.
					if (isAlertGuard)
					{
						mainClass.hearing.deaf = false;
						mainClass.vision.blind = false;
					}
				}
				else
				{
					movementDirection = (getCurrentPatrolPoint().transform.position - mainClass.transform.position).normalized;
                    mainClass.Move( movementDirection);
                    mainClass.SetFacing(movementDirection);
					
				}
			}
		}

		/// <summary>
		/// Resolves every point's action list by name. Points that share a name receive the same
		/// list object, so they also share its Action instances and done flags.
		/// </summary>
		public void Start()
		{
			foreach (PatrolRoutine route in patrolRoutines)
			{
				foreach (PatrolPoint pp in route.patrolPoints)
				{
					pp.actions = getActionsFromList(pp.name);
				}
			}
			
		}


		/// <summary>
		/// Returns the first ActionList with a matching name, by reference. With no match it
		/// returns a new empty list, so that point has no steps and the guard moves straight on.
		/// </summary>
		private List<Action> getActionsFromList(string actionsName)
		{
			List<Action> retVal = new List<Action>();
			foreach (ActionList al in PredefinedActions)
			{
				if (al.name == actionsName)
				{
					retVal = al.actions;
					return retVal;
				}
			}

			return retVal;
		}


		/// <summary>
		/// Runs the current point's steps in order, each holding for its seconds, and skips any
		/// step already marked done.
		/// </summary>
		private IEnumerator arrivedAtPatrolPoint()
		{
			mainClass.isPatroling = true;
			foreach(Action currAction in getCurrentPatrolPoint().actions)
			{
				if(!currAction.isActionDoneYet)
				{
				
					mainClass.SetFacing(currAction.angle());
					mainClass.animName = currAction.animationName;
					mainClass.PlayActionSound(currAction);
					yield return new WaitForSeconds(currAction.seconds);
					currAction.isActionDoneYet = true;
				}
			}
			// clearActions reads the current point, so it must run before goToNextPatrolPoint
			// changes the index. Otherwise the flags of the next point would be reset instead.
			clearActions();
			goToNextPatrolPoint();
		}

		/// <summary>
		/// Wraps an out-of-range index back to 0, so index 3 on a three-point routine gives point
		/// 0. Every routine needs at least one point, because index 0 is then read without another
		/// check.
		/// </summary>
		private PatrolPoint getCurrentPatrolPoint()
		{
			if((patrolRoutines[currentPatrol].patrolPoints.Count <= currentPatrolPointID))
			{
				currentPatrolPointID = 0;
			}

			return patrolRoutines[currentPatrol].patrolPoints[currentPatrolPointID];
		}

		private void clearActions()
		{
			foreach(Action currAction in getCurrentPatrolPoint().actions)
			{
				currAction.isActionDoneYet = false;
			}
		}

		/// <summary>
		/// Advances cyclically, so with 3 points index 2 goes back to 0. If the new point is
		/// already within contact distance, its actions start immediately. Otherwise isPatroling is
		/// cleared so Patrol.Update walks there.
		/// </summary>
		private void goToNextPatrolPoint()
		{
			if(currentPatrolPointID < patrolRoutines[currentPatrol].patrolPoints.Count-1)
			{
				currentPatrolPointID++;
			}
			else
			{
				currentPatrolPointID = 0;
			}

			if( Vector3.Distance(mainClass.transform.position, getCurrentPatrolPoint().transform.position) < this.patrolContactDistance)
			{
				mainClass.StartCoroutine(arrivedAtPatrolPoint());
			}
			else
			{
				mainClass.isPatroling = false;
			}
		}
		
	}
	/// <summary>
	/// Timers and targets for the sound-driven states HUH1, Search and Afraid. Huh1StartTime also
	/// serves as the start time of Afraid.
	/// </summary>
	[Serializable] public class Hearing
	{
		[NonSerialized] public Guard mainClass;
		public bool isInPanic;
		public bool deaf;
		public float Huh1Time = 3;
		public float Huh1DeafTime = .8f;
		public float checkLadosTime = 1;
		[NonSerialized] public float Huh1StartTime;
		public Vector3 soundOrigin;
		public string soundTarget;
		public float searchStartTime;
		public float AfraidTime = 3;
		public float uponSeenDeadGuardAfraidTime = 12;
		public float seeDeadGuardReatcionTime = .8f;
		public float searchTotalTime = 10;
		/// <summary>
		/// Search progress from 0 to maxpercentage. It shortens the retarget interval and the start
		/// delay of doAttack, and CheckLados resets it to 0.
		/// </summary>
		public float atenuatorPercentage;
		public float clockRetarget;
		public float retargetFrequency = 5;
		public float maxpercentage = 100;

		/// <summary>
		/// Holds the guard facing the sound for Huh1Time seconds, then drops back to Patrol. A
		/// further sound after Huh1DeafTime escalates to Search, which Listen handles.
		/// </summary>
		public void huh1()
		{
			if ((Time.time - Huh1StartTime) > Huh1Time)
			{
				mainClass.isPatroling = false;
				mainClass.currentState = Guard.States.Patrol;
			}
			else
			{
                mainClass.SetFacing(soundOrigin - mainClass.transform.position);
				mainClass.GetComponent<GuardSpriteManager>().doAnimation("huh");
				
			}
		}

		/// <summary>
		/// Afraid lasts uponSeenDeadGuardAfraidTime (12 s by default) when isInPanic is set, which
		/// M_SimulateBump does, and AfraidTime (3 s) otherwise. The time counts from Huh1StartTime,
		/// which callers set on entry.
		/// </summary>
		public void afraid()
		{
			float howLongIsHeAfraidFor;
			if (isInPanic)
			{
				howLongIsHeAfraidFor = uponSeenDeadGuardAfraidTime;
			}
			else
			{
				howLongIsHeAfraidFor = AfraidTime;
			}

			if ((Time.time - Huh1StartTime) > howLongIsHeAfraidFor)
			{
				mainClass.isPatroling = false;
				mainClass.currentState = Guard.States.Patrol;
			}
			else
			{
				mainClass.GetComponent<GuardSpriteManager>().doAnimation("afraid2");
			}
		}

		/// <summary>
		/// Walks toward soundOrigin and ends in CheckLados in one of two ways. Either the guard
		/// arrives within currContactDistance, or PursuitMaxTime passes since PursuitStartTime,
		/// which every new sound heard in Listen refreshes.
		/// </summary>
		public void Search()
		{
			// Unless isChacal, soundOrigin is re-aimed at the Krat object when the sound came from
			// the Player and the target is not stealthed. The interval shrinks as the search goes
			// on. With searchTotalTime 10 and 4 s elapsed, progress is 40 and the next retarget is
			// 5 × 60 / 100 = 3 s away. At 100 it becomes 0, so the guard retargets every frame.
			if (!mainClass.isChacal)
			{
				atenuatorPercentage = (Time.time - this.searchStartTime) * 100f / this.searchTotalTime;
				if (atenuatorPercentage > this.maxpercentage)
				{
					atenuatorPercentage = this.maxpercentage;
				}


				if (Time.time > clockRetarget)
				{
					clockRetarget = Time.time + retargetFrequency * (100f - atenuatorPercentage) / 100f;

					
                    if (soundTarget == "Player" && !mainClass.vision.kratAsTarget.GetComponent<KratSpriteManager>().isStealth)
					{
                        soundOrigin = new Vector3(mainClass.vision.kratAsTarget.transform.position.x, mainClass.vision.kratAsTarget.transform.position.y, mainClass.vision.kratAsTarget.transform.position.z);
					}
				}
			}

			if( Vector3.Distance(mainClass.transform.position, soundOrigin) < mainClass.patrol.currContactDistance)
			{
				// From here the CheckLados coroutine drives the guard. isPatroling stays set until
				// that coroutine finishes.
				mainClass.isPatroling = true;
				mainClass.currentState = Guard.States.CheckLados;
				mainClass.StartCoroutine("CheckLados");

			}
			else
			{
				
				Vector3 movementDirection = (soundOrigin - mainClass.transform.position).normalized;
					
				mainClass.Move( movementDirection);
                mainClass.SetFacing(movementDirection);

				if((Time.time - mainClass.vision.PursuitStartTime) > mainClass.vision.PursuitMaxTime )
				{
					
					mainClass.currentState = Guard.States.CheckLados;
					mainClass.isPatroling = true;
					mainClass.StartCoroutine("CheckLados");
				}
				
			}
		}

	}
	[Serializable] public class Vision
	{
		[NonSerialized] public Guard mainClass;
		public GameObject kratAsTarget;
		/// <summary>
		/// Where the Krat object was when it was seen or bumped. Civilians flee directly away from
		/// this point and measure their escape distance from it.
		/// </summary>
		public Vector3 kratBumpPosition;

		public LayerMask blockingVisionLayer;

		public float visionRange = 2;
		/// <summary>
		/// Half-angle of the cone in degrees. isInAngle compares the angle between the facing axis
		/// and the direction to the target against it, and drawCone uses it for each edge.
		/// </summary>
		public float visionAngle;
		public bool isSeeing = false;
		public float HeyTime = .5f;
		public float HeyStartTime;
		public float PursuitMaxTime = 5;
		public float PursuitStartTime;
		public bool blind = false;
		public string whenSeeDeadGuard;

		
		//--------------

		public void pursuit()
		{
			// Civilians run directly away from kratBumpPosition and turn Afraid after
			// PursuitMaxTime. Other guards chase the live position. They attack once within
			// clearAttackDistance, with no start delay, or give up into CheckLados after
			// PursuitMaxTime.
			if (mainClass.isCivilian)
			{
				mainClass.isPatroling = false;
				Vector3 movementDirection = (mainClass.transform.position - kratBumpPosition).normalized;
					
				mainClass.Move( movementDirection);
				mainClass.SetFacing(movementDirection);

				if((Time.time - PursuitStartTime) > PursuitMaxTime )
				{
					mainClass.isPatroling = false;
					mainClass.hearing.Huh1StartTime = Time.time;
					mainClass.currentState = Guard.States.Afraid;
				}
				
			}
			else
			{
				mainClass.isPatroling = false;
				Vector3 movementDirection = (kratAsTarget.transform.position - mainClass.transform.position).normalized;
					
				mainClass.Move( movementDirection);
				mainClass.SetFacing(movementDirection);

				if(mainClass.isKratInAttackRange(mainClass.attack.clearAttackDistance))
				{
					// Cancels any running coroutine before the attack starts, so only doAttack
					// drives the guard. isPatroling keeps Patrol.Update from moving it meanwhile.
					mainClass.StopAllCoroutines();
					mainClass.SetFacing(kratAsTarget.transform.position - mainClass.transform.position);
					mainClass.isPatroling = true;
					mainClass.currentState = Guard.States.Attack;
					mainClass.StartCoroutine(mainClass.attack.doAttack(0,
						                                               mainClass.attack.attackAnticipation,
						                                               mainClass.attack.attackDuration,
						                                               mainClass.attack.recoveryDuration));
				}
				else if((Time.time - PursuitStartTime) > PursuitMaxTime )
				{
					
					mainClass.currentState = Guard.States.CheckLados;
					mainClass.isPatroling = true;
					mainClass.StartCoroutine("CheckLados");
				}
				
			}
		}

		/// <summary>
		/// Sight requires four checks to pass. The Krat object must not be morto, must be within
		/// visibility-scaled range and inside the facing cone, and the linecast to it must hit
		/// nothing on blockingVisionLayer.
		/// </summary>
		public void Update()
		{
			if (!blind)
			{
				if ((!kratAsTarget.GetComponent<KratSpriteManager>().morto) && this.isInRange () && isInAngle () && this.isCleanPath())
				{
					isSeeing = true;
					// A guard already in Hey or Pursuit keeps its running timers. From Search,
					// sight leads straight to Pursuit and notifies OverLord. From any other state
					// it first enters Hey, which cancels coroutines such as patrol actions or
					// CheckLados.
					if (mainClass.currentState != States.Hey && mainClass.currentState != States.Pursuit)
					{
						if (mainClass.currentState == States.Search)
						{
							mainClass.isPatroling = false;
							mainClass.currentState = States.Pursuit;
							kratBumpPosition = mainClass.krat.transform.position;
							mainClass.vision.PursuitStartTime = Time.time;
							GameObject.Find("OverLord").SendMessage("M_GuardSawKrat");

						}
						else
						{
							mainClass.StopAllCoroutines();
							
							mainClass.isPatroling = true;
							HeyStartTime = Time.time;
							kratBumpPosition = mainClass.krat.transform.position;
							mainClass.currentState = States.Hey;
							mainClass.GetComponent<GuardSoundManager>().playSound("listen2");
						}
						
					}
				}
				else
				{
					isSeeing = false;
					if (mainClass.isCivilian)
					{
						// A fleeing civilian only calms down, becoming Afraid, once it fails both
						// tests around kratBumpPosition. With visionRange 2, modulator 1.5, blind
						// distance 7 and currVisibility 100, it must be at least 7 and at least 3
						// units away, so the 7 governs.
						if (mainClass.currentState == States.Pursuit  )
						{
							if (!(isInRangeCivilian(mainClass.civilianRunBlindDistance) ||  isInRange(mainClass.civilianRunSeeingModulator)))
							{
								mainClass.isPatroling = false;
								mainClass.hearing.Huh1StartTime = Time.time;
								mainClass.currentState = States.Afraid;
								GameObject.Find("OverLord").SendMessage("M_GuardSawKrat");
								isSeeing = false;

							}
						}
					}
					else
					{
						// Losing sight during Pursuit turns into a Search aimed at the target's
						// last position, with contact distance 3. It also restarts the timer that
						// Search checks against PursuitMaxTime.
						if (mainClass.currentState == States.Pursuit)
						{
							mainClass.hearing.soundOrigin = new Vector3(kratAsTarget.transform.position.x, kratAsTarget.transform.position.y, kratAsTarget.transform.position.z);
							mainClass.patrol.currContactDistance = 3;
							mainClass.currentState = States.Search;
							mainClass.vision.PursuitStartTime = Time.time;
						}

						isSeeing = false;
					}
				}
			}
		}

		/// <summary>
		/// Uses the full 3D offset to the target, so a difference in height also adds to the
		/// measured angle.
		/// </summary>
		private bool isInAngle()
		{
			if (mainClass.facing == Guard.Facing.left)
			{
				if (Vector3.Angle(kratAsTarget.transform.position - mainClass.transform.position, Vector3.left) < visionAngle)
				{
					return true;
				}
				else
				{
					return false;
				}
			}	

			if (mainClass.facing == Guard.Facing.right)
			{
				if (Vector3.Angle(kratAsTarget.transform.position - mainClass.transform.position, Vector3.right) < visionAngle)
				{
					return true;
				}
				else
				{
					return false;
				}
			}

			if (mainClass.facing == Guard.Facing.forward)
			{
				if (Vector3.Angle(kratAsTarget.transform.position - mainClass.transform.position, Vector3.forward) < visionAngle)
				{
					return true;
				}
				else
				{
					return false;
				}
			}

			if (mainClass.facing == Guard.Facing.backward)
			{
				if (Vector3.Angle(kratAsTarget.transform.position - mainClass.transform.position, Vector3.back) < visionAngle)
				{
					return true;
				}
				else
				{
					return false;
				}
			}

			return false;
		}

		/// <summary>
		/// The effective range is visionRange scaled by the target's currVisibility percentage, so
		/// range 2 at visibility 50 gives 1 unit.
		/// </summary>
		private bool isInRange()
		{
			if(Vector3.Distance(mainClass.transform.position, kratAsTarget.transform.position) < visionRange * kratAsTarget.GetComponent<KratSpriteManager>().currVisibility / 100f)
			{
				return true;
			}

			else
			{
				return false;
			}
		}

		/// <summary>
		/// Plain distance from kratBumpPosition, not scaled by visibility.
		/// </summary>
		private bool isInRangeCivilian(float modulador)
		{
			if(Vector3.Distance(mainClass.transform.position, kratBumpPosition) < modulador)
			{
				return true;
			}
			
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Measured from kratBumpPosition rather than the live position, and scaled by both
		/// modulador and visibility.
		/// </summary>
		private bool isInRange(float modulador)
		{
			if(Vector3.Distance(mainClass.transform.position, kratBumpPosition) < visionRange * modulador * kratAsTarget.GetComponent<KratSpriteManager>().currVisibility / 100f)
			{
				return true;
			}
			
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Any collider on blockingVisionLayer between the two pivots blocks sight.
		/// </summary>
		private bool isCleanPath()
		{
			RaycastHit hit;
			if (Physics.Linecast(mainClass.transform.position, kratAsTarget.transform.position, out hit, this.blockingVisionLayer.value))
			{
				return false;
			}
			
			else
			{
				return true;
			}
		}

		
		/// <summary>
		/// Keeps the guard facing the target for HeyTime seconds before switching to Pursuit.
		/// Callers that back-date HeyStartTime by HeyTime make the switch happen on the next frame
		/// after entry, because the comparison is strictly greater.
		/// </summary>
		public void hey()
		{
			if ((Time.time - HeyStartTime) > HeyTime)
			{
				mainClass.isPatroling = false;
				mainClass.currentState = Guard.States.Pursuit;
				mainClass.vision.PursuitStartTime = Time.time;

			}
			else
			{
				mainClass.SetFacing(kratAsTarget.transform.position - mainClass.transform.position);
				
			}
		}

		public void OnDrawGizmos()
		{
			if (this.kratAsTarget != null && mainClass != null)
			{
				this.drawSightLine(Color.green, Color.red);
			}

			if (mainClass != null)
			{
				this.drawCone(Color.magenta);
			}
				
		}
		private void drawSightLine(Color positive, Color negative)
		{
			if (this.isSeeing)
			{
				Gizmos.color = positive;
			}
			
			else
			{
				Gizmos.color = negative;
			}
			
			Gizmos.DrawRay(mainClass.transform.position, kratAsTarget.transform.position - mainClass.transform.position);
		}


		
		/// <summary>
		/// Draws the cone outline in the XZ plane as four lines: from the position to two edges at
		/// visionAngle either side of the facing axis, through the point on the axis at
		/// visionRange. For angle 30 and range 2 facing backward, the edges sit at x ± 1 and z −
		/// 1.73.
		/// </summary>
		private void drawCone(Color drawColor)
		{
			
			float coneAngle = this.visionAngle * Mathf.PI / 180;
			
			Vector3 myPos = mainClass.transform.position;
			Vector3 edge1 = new Vector3();
			Vector3 edge2 = new Vector3();
			Vector3 edge3 = new Vector3();
			
			
			if (mainClass.facing == Facing.backward)
			{
				edge1 = new Vector3(myPos.x - Mathf.Sin(coneAngle) * visionRange,
				            myPos.y,
				            myPos.z - Mathf.Cos(coneAngle) * visionRange);
				edge2 = new Vector3(myPos.x + Mathf.Sin(coneAngle) * visionRange,
				            myPos.y,
				            myPos.z - Mathf.Cos(coneAngle) * visionRange);
				
				edge3 = myPos + Vector3.back  * visionRange;

			}

			if (mainClass.facing == Guard.Facing.left)
			{
				edge1 = new Vector3(myPos.x - Mathf.Cos(coneAngle) * visionRange,
				                    myPos.y,
				                    myPos.z - Mathf.Sin(coneAngle) * visionRange);
				edge2 = new Vector3(myPos.x - Mathf.Cos(coneAngle) * visionRange,
				                    myPos.y,
				                    myPos.z + Mathf.Sin(coneAngle) * visionRange);
				
				edge3 = myPos + Vector3.left  * visionRange;

			}

			if (mainClass.facing == Guard.Facing.right)
			{
				edge1 = new Vector3(myPos.x + Mathf.Cos(coneAngle) * visionRange,
				                    myPos.y,
				                    myPos.z + Mathf.Sin(coneAngle) * visionRange);
				edge2 = new Vector3(myPos.x + Mathf.Cos(coneAngle) * visionRange,
				                    myPos.y,
				                    myPos.z - Mathf.Sin(coneAngle) * visionRange);
				
				edge3 = myPos + Vector3.right  * visionRange;

			}

			if (mainClass.facing == Guard.Facing.forward)
			{
				edge1 = new Vector3(myPos.x + Mathf.Sin(coneAngle) * visionRange,
				                    myPos.y,
				                    myPos.z + Mathf.Cos(coneAngle) * visionRange);
				edge2 = new Vector3(myPos.x - Mathf.Sin(coneAngle) * visionRange,
				                    myPos.y,
				                    myPos.z + Mathf.Cos(coneAngle) * visionRange);
				
				edge3 = myPos + Vector3.forward  * visionRange;

			}

			Gizmos.color = drawColor;
			Gizmos.DrawLine(myPos, edge1);
			Gizmos.DrawLine(edge1, edge3);
			Gizmos.DrawLine(edge3, edge2);
			Gizmos.DrawLine(edge2, myPos);
		}

	}//VISION

	[Serializable] public class Attack
	{
		public Guard mainClass;

		/// <summary>
		/// Its GuardAttackArea is active only during the hit window of an attack. Update keeps it
		/// placed in front of the guard.
		/// </summary>
		public GameObject cubeAttackArea;
		/// <summary>
		/// Distances between collider centers. bumpDistance triggers CheckBump, and the larger
		/// clearAttackDistance is the range at which a pursuing guard attacks.
		/// </summary>
		public float bumpDistance = .5f;
		public float clearAttackDistance = 2.5f;
		[NonSerialized] public Vector3 thisColliderCenter;
		[NonSerialized] public Vector3 otherColliderCenter;
		public float horizontalOffset = 2;
		public float verticalOffset = 2;
		public float attackDuration = 1;
		public float attackAnticipation = .4f;
		public float recoveryDuration = 1;
		public float blindAttackStartDelay = .4f;

		/// <summary>
		/// Percent chance that a CheckLados look skips attacking. SetCurrNoAttackProbability sets
		/// it from the last heard source.
		/// </summary>
		public float currNoAttackProbability;
		public float noAttackProbability = 50;

		/// <summary>
		/// Offsets the area by horizontalOffset along x for left and right, and by verticalOffset
		/// along z for forward and backward, keeping the guard's height.
		/// </summary>
		public void Update()
		{
			if (mainClass.facing == Facing.left)
			{
				cubeAttackArea.transform.position = new Vector3(mainClass.transform.position.x - horizontalOffset,
				                                            mainClass.transform.position.y,
				                                            mainClass.transform.position.z);
			}
			else if (mainClass.facing == Facing.backward)
			{
				cubeAttackArea.transform.position = new Vector3(mainClass.transform.position.x,
				                                            mainClass.transform.position.y,
				                                            mainClass.transform.position.z - verticalOffset);
			}

			else if (mainClass.facing == Facing.right)
			{
				cubeAttackArea.transform.position = new Vector3(mainClass.transform.position.x + horizontalOffset,
				                                            mainClass.transform.position.y,
				                                            mainClass.transform.position.z);
			}
			else if (mainClass.facing == Facing.forward)
			{
				cubeAttackArea.transform.position = new Vector3(mainClass.transform.position.x,
				                                            mainClass.transform.position.y,
				                                            mainClass.transform.position.z + verticalOffset);
			}

		}

		/// <summary>
		/// Waits the start delay shortened by search progress, so 0.4 s at 50 gives 0.2 s, then
		/// plays the attack animation and waits the anticipation. It enables the hit area for
		/// duration, disables it, waits the recovery, then hands over to CheckLados.
		/// </summary>
		public IEnumerator doAttack(float startDelay, float anticipation, float duration, float recovery)
		{
			mainClass.GetComponent<GuardSpriteManager>().doAnimation("idle");
			yield return new WaitForSeconds(startDelay * (100f - mainClass.hearing.atenuatorPercentage) / 100f);
			mainClass.GetComponent<GuardSpriteManager>().doAnimation("attack");
			yield return new WaitForSeconds(anticipation);
			cubeAttackArea.GetComponent<GuardAttackArea>().isActive = true;
			yield return new WaitForSeconds(duration);
			cubeAttackArea.GetComponent<GuardAttackArea>().isActive = false;
			yield return new WaitForSeconds(recovery);
			
			mainClass.currentState = States.CheckLados;
			mainClass.StartCoroutine("CheckLados");
		}

		/// <summary>
		/// Same timing, but the delay is not scaled and the state is not changed. CheckLados yields
		/// on this coroutine and continues its own sequence afterwards.
		/// </summary>
		public IEnumerator checkLadosAttack(float startDelay, float anticipation, float duration, float recovery)
		{
			mainClass.GetComponent<GuardSpriteManager>().doAnimation("idle");
			yield return new WaitForSeconds(startDelay );
			mainClass.GetComponent<GuardSpriteManager>().doAnimation("attack");
			yield return new WaitForSeconds(anticipation);
			cubeAttackArea.GetComponent<GuardAttackArea>().isActive = true;
			yield return new WaitForSeconds(duration);
			cubeAttackArea.GetComponent<GuardAttackArea>().isActive = false;
			yield return new WaitForSeconds(recovery);
		}

		/// <summary>
		/// Only Player sounds allow attacks during CheckLados. Any other tag sets 100, and since
		/// Random.Range(0, 100) returns at most 99, the attack branch is never taken.
		/// </summary>
		public void SetCurrNoAttackProbability(string objTag)
		{
			if (objTag == "Player")
			{
				currNoAttackProbability = noAttackProbability;
			}
			else
			{
				currNoAttackProbability = 100;
			}
		}

	}

	[Serializable] public class Emoticons
	{
		public Guard mainClass;

		public GameObject image;
		public Texture exclamacao;
		public Texture interrogacao;
		public Texture chave;
		public Texture talk1;
		public Texture talk2;
		public Texture talk3;
		public Texture omg;
		public Texture patrol;

		public float size = .25f;

		/// <summary>
		/// Scales the icon with the guard's own scale each frame, so a scale of 2 with size 0.25
		/// gives 0.5.
		/// </summary>
		public void Update()
		{
			image.transform.localScale = mainClass.transform.localScale * this.size;
			setEmoticon();
		}

		private void setEmoticon()
		{
			switch(mainClass.currentState)
			{
			case States.HUH1: image.gameObject.SetActive(true);
				image.renderer.material.SetTexture("_MainTex", exclamacao);
				break;
			case States.CheckLados: image.gameObject.SetActive(true);
				image.renderer.material.SetTexture("_MainTex", interrogacao);
				break;
			case States.Hey: image.gameObject.SetActive(true);
				image.renderer.material.SetTexture("_MainTex", omg);
				break;
			case States.Attack: image.gameObject.SetActive(true);
				image.renderer.material.SetTexture("_MainTex", patrol);
				break;


			// Outside the four marked states, the icon shows the key while one is held and is
			// hidden otherwise.
			default: 
				if(mainClass.keyThatImHolding != null)
                {
                    image.gameObject.SetActive(true);
                    image.renderer.material.SetTexture("_MainTex", chave);
                }
                else
                {
                    image.gameObject.SetActive(false);
				}
				break;
			}
		}

	}

	public Patrol patrol;
	public Hearing hearing;
	public Vision vision;
	public Attack attack;
	public Emoticons emoticons;
	/// <summary>
	/// Found by name in Start. Update, CheckBump, isKratInAttackRange and die use it directly, so
	/// the scene needs an object named Krat that has a CharacterController.
	/// </summary>
	GameObject krat;

	/// <summary>
	/// Captured in Awake from the inspector values of deaf and blind, so the per-frame re-enabling
	/// in Update leaves these senses off.
	/// </summary>
	public bool permaDeaf;
	public bool permaBlind;
	public int ID;
	public string guardName;

	/// <summary>
	/// Both senses start off for every guard. Update turns them on once PauseManager stops
	/// blocking, except for alert guards, which wait for their first patrol point.
	/// </summary>
	void Awake()
	{
		if (hearing.deaf)
		{
			permaDeaf = true;
		}
		
		if (vision.blind)
		{
			permaBlind = true;
		}
		
		hearing.deaf = true;
		vision.blind = true;
		
	}


	/// <summary>
	/// Order matters here. mainClass must be assigned before patrol.Start and before any nested
	/// Update runs, and the Krat object must exist because its CharacterController is read below.
	/// </summary>
	void Start () 
	{
		krat = GameObject.Find("Krat");
        
		patrol.mainClass = this;
		hearing.mainClass = this;
		vision.mainClass = this;
		attack.mainClass = this;
		emoticons.mainClass = this;

		vision.kratAsTarget = krat;

        patrol.Start();

		// These collider centers become the offsets used by isKratInAttackRange and by the gizmo
		// line drawn between the two characters.
		attack.thisColliderCenter = GetComponent<CharacterController>().center * GetComponent<GuardSpriteManager>().localScale;
		attack.otherColliderCenter = krat.GetComponent<CharacterController>().center;
	}
	
	
	void Update () 
	{

		// A guard tagged DeadGuard without being in Die dies by poison. die sets that tag itself
		// only after switching to Die, so its own death does not retrigger this.
		if (this.tag == "DeadGuard" && currentState != States.Die)
		{
			SuicidePoison();
		}



		if (!GameObject.Find("PAUSEMANAGER").GetComponent<PauseManager>().block && !patrol.isAlertGuard)
		{
			if (!permaDeaf)
			{
				this.hearing.deaf = false;
			}
			
			if (!permaBlind)
			{
				this.vision.blind = false;
			}
		}

        // Nothing below runs while OverLord's GameManager2 reports paused.
        if (!GameObject.Find("OverLord").GetComponent<GameManager2>().paused)
        {
            if (currentState == States.Patrol)
            {
                patrol.Update();
            }
            else if (currentState == States.HUH1)
            {
                hearing.huh1();
            }
            else if (currentState == States.Hey)
            {
                vision.hey();
            }
            else if (currentState == States.Search)
            {
                hearing.Search();
            }

            else if (currentState == States.Pursuit)
            {
                vision.pursuit();
            }
            else if (currentState == States.Afraid)
            {
                hearing.afraid();
            }
            else if (currentState == States.Die)
            {
                if (attack.cubeAttackArea.GetComponent<GuardAttackArea>().isActive)
                {
                    attack.cubeAttackArea.GetComponent<GuardAttackArea>().isActive = false;
                }
            }

            // In Attack and Die the guard neither reacts to bumps nor looks around. Vision and
            // bump checks resume once the attack hands over to CheckLados.
            if (currentState != States.Attack && currentState != States.Die)
            {
                CheckBump();
                SetSpeed();
                vision.Update();
            }

            attack.Update();

            emoticons.Update();

            if (isCivilian && currentState != States.Die)
            {
                vision.Update();
            }
        }
    
}


	
	public void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.blue;
		for (int yy = 0; yy <= patrol.patrolRoutines[patrol.currentPatrol].patrolPoints.Count-1; yy++)
		{
			if(patrol.patrolRoutines[patrol.currentPatrol].patrolPoints[yy].transform != null)
			{
				Gizmos.DrawSphere(patrol.patrolRoutines[patrol.currentPatrol].patrolPoints[yy].transform.position, .5f);
			}
		}

	}


	public void OnDrawGizmos()
	{
        vision.OnDrawGizmos();

		if (krat != null)
		{
			Gizmos.DrawLine(krat.transform.position + attack.otherColliderCenter, transform.position + attack.thisColliderCenter);
		}

	}
	
	

	private void SetSpeed()
	{
		if (currentState == States.Search)
		{
			currentSpeed = searchSpeed;
		}
		else if (currentState == States.Pursuit)
		{
			currentSpeed = pursuitSpeed;
		}
		else 
		{
			currentSpeed = walkSpeed;
		}
	}


	/// <summary>
	/// Moves through the CharacterController by direction × deltaTime × currentSpeed, so a unit
	/// direction at speed 6 over a 0.02 s frame moves 0.12 units. The guard then faces along the
	/// step.
	/// </summary>
	public void Move(Vector3 direction) 
    {
        isPatroling = false;

        Vector3 movementDirection = direction * Time.deltaTime * currentSpeed;

        GetComponent<CharacterController>().Move(movementDirection);

        SetFacing(movementDirection);
        
    }

	
    /// <summary>
    /// Under 70° from +x gives right, and 110° or more gives left. In between, the result is
    /// forward only when within 20° of +z and backward otherwise. For example, (0, 0, 1) gives
    /// forward, and (0.2, 0, −1), about 79° from +x, gives backward.
    /// </summary>
    private void SetFacing(Vector3 movementDirection)
    {
        if (Vector3.Angle(new Vector3(1, 0, 0), movementDirection) < 70)
        {
            facing = Facing.right;
        }
        else if (Vector3.Angle(new Vector3(1, 0, 0), movementDirection) >= 70 &&
             Vector3.Angle(new Vector3(1, 0, 0), movementDirection) < 110)
        {
            if (Vector3.Angle(new Vector3(0, 0, 1), movementDirection) < 20)
            {
                facing = Facing.forward;
            }
            else
            {
                facing = Facing.backward;
            }
        }
        else if (Vector3.Angle(new Vector3(1, 0, 0), movementDirection) >= 110)
        {
            facing = Facing.left;
        }
        else
        {
            Debug.Log("Else : Else");
        }
    }

	/// <summary>
	/// Looks in three directions: first the current facing, then the two perpendicular ones, so a
	/// guard facing left looks left, forward, then back. At each direction it either attacks or
	/// idles for checkLadosTime, then it resets search progress and returns to Patrol.
	/// </summary>
	private IEnumerator CheckLados()
	{
		Vector3 [] ladosParaOlhar = new Vector3[3];
		if (facing == Facing.backward)
		{
			ladosParaOlhar[0] = Vector3.back;
			ladosParaOlhar[1] = Vector3.left;
			ladosParaOlhar[2] = Vector3.right;
		}

		if (facing == Facing.left)
		{
			ladosParaOlhar[0] = Vector3.left;
			ladosParaOlhar[1] = Vector3.forward;
			ladosParaOlhar[2] = Vector3.back;
		}

		if (facing == Facing.right)
		{
			ladosParaOlhar[0] = Vector3.right;
			ladosParaOlhar[1] = Vector3.back;
			ladosParaOlhar[2] = Vector3.forward;
		}

		if (facing == Facing.forward)
		{
			ladosParaOlhar[0] = Vector3.forward;
			ladosParaOlhar[1] = Vector3.right;
			ladosParaOlhar[2] = Vector3.left;
		}

		foreach(Vector3 lado in ladosParaOlhar)
		{
			SetFacing(lado);

			// Random.Range(0, 100) returns 0 to 99, so with currNoAttackProbability 50 the attack
			// happens on 51 to 99, 49 times in 100.
			if (UnityEngine.Random.Range(0, 100) > attack.currNoAttackProbability)
			{
				yield return StartCoroutine(attack.checkLadosAttack(
					attack.blindAttackStartDelay,
					attack.attackAnticipation,
					attack.attackDuration,
					attack.recoveryDuration
					));
			}
			else
			{
				GetComponent<GuardSpriteManager>().doAnimation("idle");
                yield return new WaitForSeconds(hearing.checkLadosTime);
			}
			
		}

		// Clearing isPatroling lets Patrol.Update resume walking toward the current patrol point.
		isPatroling = false;
		hearing.atenuatorPercentage = 0;
		currentState = States.Patrol;
	}


	/// <summary>
	/// A living guard without cantGetKey takes any DoorKey that is not following the Krat object,
	/// and tells the key through GuardGotKey.
	/// </summary>
	public void OnTriggerEnter(Collider other)
	{
		if (other != null)
		{
			if (!this.cantGetKey)
			{
				if (other.tag == "DoorKey" && currentState != States.Die)
				{
					if( !other.GetComponent<DoorKey>().isFollowingKrat)
					{
						this.keyThatImHolding = other.gameObject;
						other.SendMessage("GuardGotKey", gameObject);
					}
				}
			}
		}
	}





	/// <summary>
	/// Identifies the source by the tag of transf's parent, so transf must have a parent. The
	/// attack chance, contact distance and soundTarget are updated even while deaf, and only the
	/// state change depends on hearing.
	/// </summary>
	private void Listen(Transform transf)
	{
		attack.SetCurrNoAttackProbability(transf.parent.tag);
		
		if (transf.parent.tag == "ShortLifeSound")
		{
			patrol.currContactDistance = patrol.deadGuardContactDistance;
		}
		else if (transf.parent.tag == "Player")
		{
			patrol.currContactDistance = patrol.kratContactDistance;
		}
		else if (transf.parent.tag == "DoorKey")
		{
			patrol.currContactDistance = patrol.keyContactDistance;
		}
		else if (transf.parent.tag == "Lever")
		{
			patrol.currContactDistance = patrol.leverSoundContactDistance;
		}
		else
		{
			patrol.currContactDistance = patrol.soundContactDistance;
		}

		Vector3 soundCord;

		// Sounds from the Player are placed at the Krat object's current position rather than at
		// transf. Either way the height is fixed at 1.
		if (transf.parent.tag == "Player")
		{
			soundCord = new Vector3(vision.kratAsTarget.transform.position.x,
				                                1,
				                                vision.kratAsTarget.transform.position.z);
		}
		else
		{
			soundCord = new Vector3(transf.position.x,
				                                                     1,
			                                                     transf.position.z);
		}

		hearing.soundTarget = transf.parent.tag.ToString();

		if (!hearing.deaf)
		{
			// From Patrol, the first sound interrupts patrol actions and starts HUH1.
			if (currentState == States.Patrol)
			{
				StopAllCoroutines();
                hearing.soundOrigin = new Vector3(soundCord.x, soundCord.y, soundCord.z);
				
				hearing.Huh1StartTime = Time.time;
				isPatroling = true;
				currentState = States.HUH1;
				GetComponent<GuardSoundManager>().playSound("listen1");
			}
			
			else if (currentState == States.HUH1)
			{
				// A second sound during HUH1 restarts the wait for civilians. A guard moves to
				// Search only if the sound comes more than Huh1DeafTime (0.8 s) after the first,
				// so sounds inside that window change nothing.
				if (isCivilian)
				{
                    hearing.soundOrigin = new Vector3(soundCord.x, soundCord.y, soundCord.z);
					
					hearing.Huh1StartTime = Time.time;
					isPatroling = true;
					currentState = States.HUH1;
				}
				else 
				{
					if ((Time.time - hearing.Huh1StartTime) > hearing.Huh1DeafTime)
					{
						isPatroling = false;
						currentState = States.Search;
						vision.PursuitStartTime = Time.time;
						hearing.searchStartTime = Time.time;
					}
				}
			}

			else if (currentState == States.Search)
			{
                // During Search, each new sound re-aims the search and restarts its PursuitMaxTime
                // timer, so steady noise keeps the guard searching.
                hearing.soundOrigin = new Vector3(soundCord.x, soundCord.y, soundCord.z);

				vision.PursuitStartTime = Time.time;
			}
			
			else if (currentState == States.CheckLados)
			{
				// In CheckLados, a guard stops looking around and searches the new sound.
				// Civilians keep looking.
				if (!isCivilian)
				{
					StopAllCoroutines();
					
					isPatroling = false;
                    hearing.soundOrigin = new Vector3(soundCord.x, soundCord.y, soundCord.z);
					
					currentState = States.Search;
					vision.PursuitStartTime = Time.time;
					GetComponent<GuardSoundManager>().playSound("listen2");
				}
			}
		}
	}	


	/// <summary>
	/// Reacts like Listen, with three differences. The position keeps transf's own height and is
	/// never replaced by the Krat object's position. In Search it only re-aims without restarting
	/// the timer. A sound during CheckLados is ignored.
	/// </summary>
	private void InstaListen(Transform transf)
	{
		attack.SetCurrNoAttackProbability(transf.parent.tag);
		hearing.soundTarget = transf.parent.tag.ToString();
		
		if (transf.parent.tag == "ShortLifeSound")
		{
			patrol.currContactDistance = patrol.deadGuardContactDistance;
		}
		else if (transf.parent.tag == "Player")
		{
			patrol.currContactDistance = patrol.kratContactDistance;
		}
		else if (transf.parent.tag == "DoorKey")
		{
			patrol.currContactDistance = patrol.keyContactDistance;
		}
		else if (transf.parent.tag == "Lever")
		{
			patrol.currContactDistance = patrol.leverSoundContactDistance;
		}
		else
		{
			patrol.currContactDistance = patrol.soundContactDistance;
		}
		
		
		Vector3 soundCord = transf.position;
		
		if (!hearing.deaf)
		{
			if (currentState == States.Patrol)
			{
				StopAllCoroutines();
                hearing.soundOrigin = new Vector3(soundCord.x, soundCord.y, soundCord.z);
                
				hearing.Huh1StartTime = Time.time;
				isPatroling = true;
				currentState = States.HUH1;
				GetComponent<GuardSoundManager>().playSound("listen1");
			}
			
			else if (currentState == States.HUH1)
			{
				if (isCivilian)
				{
                    hearing.soundOrigin = new Vector3(soundCord.x, soundCord.y, soundCord.z);
					
					hearing.Huh1StartTime = Time.time;
					isPatroling = true;
					currentState = States.HUH1;
				}
				else 
				{
					if ((Time.time - hearing.Huh1StartTime) > hearing.Huh1DeafTime)
					{
						isPatroling = false;
						currentState = States.Search;
						vision.PursuitStartTime = Time.time;
						hearing.searchStartTime = Time.time;
					}
				}
			}
			
			else if (currentState == States.Search)
			{
                hearing.soundOrigin = new Vector3(soundCord.x, soundCord.y, soundCord.z);
			}
		}
	}	

	/// <summary>
	/// When whenSeeDeadGuard is GETOUT, the guard first moves to the next patrol routine, starting
	/// at its first point. It then reacts as it would to any InstaListen sound.
	/// </summary>
	private void ListenDeadGuard(Transform transf)
	{
		Debug.Log("ListenDeadGuard!!!");
		if (vision.whenSeeDeadGuard == "GETOUT")
		{
            NextPatrol();
		}
		InstaListen(transf);
	}


    // Suicides!

    void OnParticleCollision(GameObject other)
    {
		die("tear");
    }


	void SuicideTear()
	{
		die("tear");
	}
	
	void SuicidePoison()
	{
		die("poison");
	}

	void SuicideVelho()
	{
		die("velho");
	}

	/// <summary>
	/// The OverLord message for tear or poison and the disabling of the attack area happen on every
	/// call, and the rest only on the first. The values Guard, Player and Children are shown as
	/// tear, and Guard also activates mudadorDoGambitoSete. velho is shown as poison and sends no
	/// OverLord message.
	/// </summary>
	void die(string tipo)
	{
		if (tipo == "tear")
		{
			GameObject.Find("OverLord").SendMessage("M_KillGuard", gameObject);
            
		}else if (tipo == "poison")
		{
			GameObject.Find("OverLord").SendMessage("M_PoisonGuard", gameObject);
		}

		attack.cubeAttackArea.GetComponent<GuardAttackArea>().isActive = false;
		if (currentState != States.Die)
		{
			if (keyThatImHolding)
            {
                keyThatImHolding.SendMessage("GuardDropKey", transform.position); 
                keyThatImHolding = null;
			}

			if (tipo == "Guard")
			{
				if (mudadorDoGambitoSete)
				{
					mudadorDoGambitoSete.SendMessage("M_Activate");
				}
				tipo = "tear";
			}
			
			if (tipo == "Player")
			{
				tipo = "tear";

			}
			
			if (tipo == "Children")
			{
				tipo = "tear";
			}

			currentState = States.Die;
			StopAllCoroutines();
			// isPatroling set to true keeps Patrol.Update from moving the body. StopAllCoroutines
			// ends any attack, sound sequence or CheckLados that is running.
			isPatroling = true;
            
			if (tipo == "velho")
			{
				tipo = "poison";
			}
			
			GetComponent<GuardSpriteManager>().doAnimation(tipo);
			StartCoroutine(DestroyColliders());

			// The blood splash prefab follows the facing, and left and right share the side
			// prefab. Guards tagged GambitGuard get no splash.
			if (tipo == "tear" && tag != "GambitGuard")
			{
				if (facing == Facing.backward)
				{
					Instantiate(bloodSplashPrefabBack, transform.position, Quaternion.identity);
				}
				else if( facing == Facing.forward)
				{
					Instantiate(bloodSplashPrefabFront, transform.position, Quaternion.identity);
				}
				else
				{
					Instantiate(bloodSplashPrefabSide, transform.position, Quaternion.identity);
				}
			}

			tag = "DeadGuard";
			gameObject.GetComponent<ZOffsetControl>().enabled = false;
			krat.SendMessage("setListPriority");
			Instantiate(shortLifeSoundPrefab, transform.position, Quaternion.identity);
			
			GetComponent<ZOffsetControl>().hasSprite = false;
			
			GetComponent<ZOffsetControl>().yStartLevel = transform.position.y;
			GetComponent<ZOffsetControl>().zOffset = -2;
			GetComponent<PackedSprite>().offset = new Vector3();

			GetComponent<fixYPosition>().enabled = false;
			gameObject.GetComponent<ZOffsetControl>().enabled = true;
		}
	}
	
	/// <summary>
	/// After half a second, removes the movement components and turns the box collider into a
	/// trigger, so the body no longer blocks physical movement.
	/// </summary>
	IEnumerator DestroyColliders()
	{
		yield return new WaitForSeconds(.5f);
		Destroy(GetComponent<CharacterMotor>());
		Destroy(GetComponent<CharacterController>());
		GetComponent<BoxCollider>().isTrigger = true;
	}


	/// <summary>
	/// Triggers on contact, meaning collider centers closer than bumpDistance, while the Krat
	/// object is alive. A civilian enters Hey with HeyStartTime back-dated, so its flight starts
	/// the next frame. A guard attacks after blindAttackStartDelay, scaled by search progress.
	/// </summary>
	void CheckBump()
	{
		if ( (isKratInAttackRange(attack.bumpDistance)) && !krat.GetComponent<KratSpriteManager>().morto)
		{
			if (isCivilian)
			{
				if (currentState != States.Hey && currentState != States.Pursuit)
				{
					StopAllCoroutines();
					isPatroling = true;

					vision.HeyStartTime = Time.time - vision.HeyTime;
					
					currentState = States.Hey;
					vision.kratBumpPosition = new Vector3(krat.transform.position.x, krat.transform.position.y, krat.transform.position.z);
					GetComponent<GuardSoundManager>().playSound("listen2");
				}
			}
			else
			{
				StopAllCoroutines();
				SetFacing(krat.transform.position - transform.position);

				isPatroling = true;
				currentState = States.Attack;
				StartCoroutine(attack.doAttack(
					attack.blindAttackStartDelay,
					attack.attackAnticipation,
					attack.attackDuration,
					attack.recoveryDuration));
			}
		}
	}

	/// <summary>
	/// Compares the two centers, each being a position plus its offset from Start. Centers 2 units
	/// apart are in range for clearAttackDistance 2.5 but not for bumpDistance 0.5.
	/// </summary>
	private bool isKratInAttackRange(float distance)
	{
		Vector3 targetCenter = krat.transform.position + attack.otherColliderCenter;
		Vector3 myCenter = transform.position + attack.thisColliderCenter;
		
		
		if(Vector3.Distance(targetCenter, myCenter) < distance)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

    /// <summary>
    /// Stops at the last routine instead of wrapping. The point index restarts at 0 only when the
    /// routine actually changes.
    /// </summary>
    private void NextPatrol()
    {
        if (patrol.currentPatrol < patrol.patrolRoutines.Count-1)
        {
            patrol.currentPatrol += 1;
            patrol.currentPatrolPointID = 0;

        }
    }

    /// <summary>
    /// Stops at routine 0, and resets the point index only when it moves.
    /// </summary>
    private void PreviousPatrol()
    {
        if (patrol.currentPatrol > 0)
        {
            patrol.currentPatrol -= 1;
            patrol.currentPatrolPointID = 0;

        }
    }


	/// <summary>
	/// Acts like a civilian bump without recording a bump position. It also sets isInPanic, so the
	/// next Afraid lasts uponSeenDeadGuardAfraidTime.
	/// </summary>
	private void M_SimulateBump()
    {
		hearing.isInPanic = true;

		StopAllCoroutines();
		isPatroling = true;
		vision.HeyStartTime = Time.time - vision.HeyTime;
		
		currentState = States.Hey;
		GetComponent<GuardSoundManager>().playSound("listen2");
    }
    
	/// <summary>
	/// Reports the held key's type to KEYMANAGER through M_Limbo, then destroys the key and forgets
	/// the reference. With no key held, nothing happens.
	/// </summary>
	void M_EngoleChave()
	{
		if (keyThatImHolding)
		{
			GameObject.Find("KEYMANAGER").SendMessage("M_Limbo", keyThatImHolding.GetComponent<DoorKey>().type);  
			Destroy(keyThatImHolding);
			keyThatImHolding = null;
		}
	}

	/// <summary>
	/// Restarts the sequence by name, so a new action's sounds replace any sequence still playing.
	/// A source with an empty list only logs an error, and a null source plays nothing.
	/// </summary>
	public void PlayActionSound(Patrol.Action action)
	{
		if (action.actionSoundSequence.audioSource != null && action.actionSoundSequence.soundSequence.Count>0)
		{
			StopCoroutine("PlaySoundSequence");
			StartCoroutine("PlaySoundSequence", action.actionSoundSequence);
		}
		else if(action.actionSoundSequence.audioSource != null)
		{
			Debug.LogError("a lista de sequencia de sons do"+ (action.animationName) + "esta vazia");
		}
	}

	/// <summary>
	/// Each entry stops the source, plays its clip with its loop and pitch when a clip is set, and
	/// holds for duration. An entry without a clip leaves duration seconds of silence. A looping
	/// clip keeps playing after the last entry until something stops the source.
	/// </summary>
	public IEnumerator PlaySoundSequence(Patrol.Action.ActionSoundSequence actionSnd)
	{
		foreach( Patrol.Action.ActionSoundSequence.ActionSound snd in actionSnd.soundSequence)
		{
			actionSnd.audioSource.Stop();
			
			if(snd.audioClip != null)
			{
				actionSnd.audioSource.loop = snd.loop;
				actionSnd.audioSource.pitch = snd.pitch;
				actionSnd.audioSource.clip = snd.audioClip;
				actionSnd.audioSource.Play();
			}
			yield return new WaitForSeconds(snd.duration);
		}
	}
}
