/*
 * Each frame, picks the guard's PackedSprite animation from its Guard state, facing and speed.
 * doAnimation plays one-off animations such as tear, poison, stun and attack. Facing sets the name
 * suffix (Front, Side, Back). Right-facing reuses the Side animation and mirrors it by making the
 * X scale negative. In the Die state Update sets nothing, so the last death animation stays.
 */
using UnityEngine;
using System.Collections;

public class GuardSpriteManager : MonoBehaviour {

	Guard guardComponent;
	PackedSprite guardSprite;

	/// <summary>
	/// Scale size; only its sign on X changes, to mirror the sprite.
	/// </summary>
	public float localScale = 0.5f;

	public string currAnimationBase;
	public float currFrameRate;

	public float walkFrameRate = 12f;
	public float searchFrameRate = 12f;
	public float pursuitFrameRate = 12f;


	// Use this for initialization
	void Start () {
		// The child particle system is the dizzy effect; it starts off, and Dizzy turns it on
		// after a stun.
		if (this.GetComponentInChildren<ParticleSystem>() != null)	this.GetComponentInChildren<ParticleSystem>().enableEmission = false;
		guardComponent = GetComponent<Guard> ();
		guardSprite = GetComponent <PackedSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		// States with no case here, such as CheckLados, leave the current animation unchanged.
		switch (guardComponent.currentState) {
		case Guard.States.Patrol: //Patrolling
			runningSpriteManager();
			break;
		case Guard.States.HUH1: //Heading to the blip
			doAnimation("huh");
			break;
		case Guard.States.Hey: //He know it's a blip
			if(guardComponent.isCivilian)
				doAnimation("afraid1");
			else
				runningSpriteManager();
			break;
		case Guard.States.Search: //Searching the player
			runningSpriteManager();
			break;
		case Guard.States.Pursuit: //Chasing the player
			runningSpriteManager();
			break;
		case Guard.States.Die: //Dead, rest in piece
			break;
		}
	}

	/// <summary>
	/// getFacingDirection also sets the X scale, so calling it first flips the sprite before DoAnim
	/// runs.
	/// </summary>
	public void doAnimation(string name)
	{
		string facing = getFacingDirection ();

		switch (name) {
		case "tear":
			audio.Stop ();
			guardSprite.DoAnim("Teared " + facing);
				// Blood appears 0.8 s after the tear starts, and never for an object tagged
				// GambitGuard.
				if(tag != "GambitGuard")
					StartCoroutine(delayedBlood (.8f));

			break;
		case "poison":
			audio.Stop ();
			guardSprite.DoAnim("Poisoned " + facing);
			break;
		case "stun":
			audio.Stop ();
			guardSprite.DoAnim("Teared " + facing);
			// Stun reuses the Teared animation and adds the dizzy particles after a delay.
			StartCoroutine(Dizzy());
			break;
		case "attack":
			guardSprite.DoAnim("Attack " + facing);
			break;
		case "idle":
			guardSprite.DoAnim("Idle " + facing);
			break;
		//Not even really needed but helps for directionality
		case "huh":
			guardSprite.DoAnim("Listen " + facing);
			break;
		//Civilian Only
		case "afraid1":
			guardSprite.DoAnim("Fright " + facing);
			break;
		//Civilian Only
		case "afraid2":
			guardSprite.DoAnim("Frightned " + facing);
			break;
		}
	}

	void runningSpriteManager()
	{
		// While patrolling, the base name comes from Guard.animName, which is forced to "Idle"
		// outside the Patrol state.
		if (guardComponent.isPatroling)
		{
			if(guardComponent.currentState != Guard.States.Patrol)
				guardComponent.animName = "Idle";
			transform.localScale = new Vector3(localScale, 1, localScale);
			if (guardComponent.facing == Guard.Facing.backward) guardSprite.DoAnim(guardComponent.animName + " Front");
			if (guardComponent.facing == Guard.Facing.left) guardSprite.DoAnim(guardComponent.animName + " Side");
			if (guardComponent.facing == Guard.Facing.right)
			{
				guardSprite.DoAnim(guardComponent.animName + " Side");
				transform.localScale = new Vector3(-localScale, 1, localScale);
			}
			if (guardComponent.facing == Guard.Facing.forward) guardSprite.DoAnim(guardComponent.animName + " Back");
		}
		else
		{
			transform.localScale = new Vector3(localScale, 1, localScale);
			// Speeds are compared for exact float equality. If none matches, currAnimationBase and
			// currFrameRate keep their old values. If searchSpeed equals pursuitSpeed, the search
			// frame rate wins.
			if (guardComponent.currentSpeed == guardComponent.walkSpeed)
			{
				currAnimationBase = "Walk";
				currFrameRate = walkFrameRate;
			}
			else if (guardComponent.currentSpeed == guardComponent.searchSpeed)
			{
				currAnimationBase = "Run";
				currFrameRate = searchFrameRate;
			}
			else if (guardComponent.currentSpeed == guardComponent.pursuitSpeed)
			{
				currAnimationBase = "Run";
				currFrameRate = pursuitFrameRate;
			}
			// The backward facing maps to the Front animation and forward to Back.
			if (guardComponent.facing == Guard.Facing.backward)
			{
				guardSprite.DoAnim(currAnimationBase + " Front");
				guardSprite.SetFramerate(currFrameRate);
			}
			if (guardComponent.facing == Guard.Facing.left)
			{
				guardSprite.DoAnim(currAnimationBase + " Side");
				guardSprite.SetFramerate(currFrameRate);
			}
			if (guardComponent.facing == Guard.Facing.right)
			{
				guardSprite.DoAnim(currAnimationBase + " Side");
				transform.localScale = new Vector3(-localScale, 1, localScale);
				guardSprite.SetFramerate(currFrameRate);
			}
			if (guardComponent.facing == Guard.Facing.forward)
			{
				guardSprite.DoAnim(currAnimationBase + " Back");
				guardSprite.SetFramerate(currFrameRate);
			}
		}
	}

	string getFacingDirection()
	{
		if (guardComponent.facing == Guard.Facing.backward)
		{
			transform.localScale = new Vector3(localScale, 1, localScale);
			return "Front";
		}
		if (guardComponent.facing == Guard.Facing.left)
		{
			transform.localScale = new Vector3(localScale, 1, localScale);
			return "Side";
		}
		if (guardComponent.facing == Guard.Facing.right)
		{
			transform.localScale = new Vector3(-localScale, 1, localScale);
			return "Side";
		}
		if (guardComponent.facing == Guard.Facing.forward)
		{
			transform.localScale = new Vector3(localScale, 1, localScale);
			return "Back";
		}
		// A facing that matches none of the four falls back to "Front" and leaves the scale as it
		// was.
		return "Front";
	}

	IEnumerator delayedBlood(float delay)
	{
		yield return new WaitForSeconds (delay);
		// The scene must have an "OverLord" object with GameManager2. Blood always spawns at
		// height 1; when the guard faces right, it shifts 2 units toward -X.
		if (guardComponent.facing == Guard.Facing.right)
			Instantiate (GameObject.Find ("OverLord").GetComponent<GameManager2> ().guardBloodPrefab, new Vector3 (transform.position.x - 2f, 1f, transform.position.z), Quaternion.identity);
		else
			Instantiate (GameObject.Find ("OverLord").GetComponent<GameManager2> ().guardBloodPrefab, new Vector3 (transform.position.x, 1f, transform.position.z), Quaternion.identity);
	}

	IEnumerator Dizzy()
	{
		yield return new WaitForSeconds (.4f);
		// A child ParticleSystem must exist here, or this line fails.
		GetComponentInChildren<ParticleSystem>().enableEmission = true;
	}
}
