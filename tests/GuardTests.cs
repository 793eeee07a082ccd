using System.Collections.Generic;
using Xunit;

// Guards in the world, the GuardsManager on with its list of names: they see a dirty Krat and kill him, hear him and search,
// flee (civilians), stay dead; the kill achievements; the gambit guards.
public class GuardTests
{
	/// <summary>
	/// Ali and Bob are Guard, Omar is Civil, and Kiwi and Zed are Jackal.
	/// </summary>
	const string List = "<GuardList><Guards><Guard name=\"Ali\" type=\"Guard\" gender=\"M\"/><Guard name=\"Bob\" type=\"Guard\" gender=\"M\"/><Guard "
		+ "name=\"Omar\" type=\"Civil\" gender=\"M\"/><Guard name=\"Kiwi\" type=\"Jackal\" gender=\"M\"/><Guard name=\"Zed\" type=\"Jackal\" gender=\"M\"/></Guards></GuardList>";

	// Guard NAME (tagged TAG, with TYPES) at AT keeps his post facing backward, with SET on his Guard.
	static string Guard(string name, string at, string set = "", string tag = "Guard", string types = "")
	{
		return World.Scene($"""
{name}Pt
{name}Pt.Transform: position={at}
{name}
{name}.GameObject: tag="{tag}"
{name}.Transform: position={at}
add {name} CharacterController CharacterMotor BoxCollider AudioSource PackedSprite ZOffsetControl fixYPosition GuardSpriteManager GuardSoundManager Guard {types}
{name}.Guard: attack.cubeAttackArea=@GuardAttackArea emoticons.image=@Emoticon shortLifeSoundPrefab=@BloodPrefab {set}
{name}.Guard: bloodSplashPrefabBack=@BloodPrefab bloodSplashPrefabFront=@BloodPrefab bloodSplashPrefabSide=@BloodPrefab
{name}.Guard.patrol: patrolRoutines[0].patrolPoints[0].name="post" patrolRoutines[0].patrolPoints[0].transform=@{name}Pt PredefinedActions[0].name="post"
{name}.Guard.patrol: PredefinedActions[0].actions[0].seconds=100 PredefinedActions[0].actions[0].facing=backward
{name}.GuardSoundManager: defaultAudioSource=@{name}.AudioSource waterAudioSource=@{name}.AudioSource listen=["huh"] see=["hey"] talk=["ha"]
""");
	}

	// A new game in ROOM (Krat at (0,2,0), facing down, 1 s of fade in) with the GuardsManager on and its list, and OTHER rooms.
	static string Play(string room, string input, Dictionary<string, string> other = null)
	{
		// OTHER is copied, not changed. The list and room files are set after it, so they replace
		// any same keys. Emoticon and the attack area at (0,2,9) are what every Guard's @Emoticon
		// and @GuardAttackArea point to.
		var files = new Dictionary<string, string>(other ?? new()) { ["Resources/GuardList.xml"] = List,
			["ROOM.scene"] = "object Emoticon\nadd Emoticon MeshRenderer\n" + World.Trigger("GuardAttackArea", "(0,2,9)", "GuardAttackArea") + room };
		// The GuardsManager is switched on after the new game starts and before the caller's own
		// input.
		return Game.Play(World.NewGame("ROOM") + "set GUARDSMANAGER.GuardsManager.enabled true\n" + input, null, files);
	}

	/// <summary>
	/// A range of 10 covers a guard at (0,2,8) with Krat at (0,2,0).
	/// </summary>
	const string Sees = "vision.visionAngle=45 vision.visionRange=10";
	/// <summary>
	/// Blind as well as deaf, so the guard neither sees nor hears Krat.
	/// </summary>
	const string Deaf = "permaDeaf=true permaBlind=true";

	[Fact]
	public void AGuardSeesADirtyKratChasesAndKillsHim()
	{
		string state = "print Ali.Guard.currentState\n";
		// Krat turns dirty only after the fade-in. The state is printed after each wait, giving
		// Patrol, Hey, Pursuit, then Attack.
		string shown = Play(Guard("Ali", "(0,2,8)", Sees), "frames 70\n" + state + "set Krat.KratSpriteManager.currDirt 100\nframes 20\n" + state + "frames 25\n" + state
			+ "frames 30\n" + state + "frames 120\n");
		// The folder is fresh, so the manager finds no save and builds its list.
		Assert.Equal("generating guardlist since there is no save file\nlevel ROOM\nPatrol\nHey\nPursuit\nAttack\nlevel GAME_OVER\n", shown);
	}

	[Fact]
	public void AGuardBlindInTheInspectorStaysBlindAtHisPost()
	{
		string shown = Play(Guard("Ali", "(0,2,8)", Sees + " permaBlind=true"), "frames 70\nset Krat.KratSpriteManager.currDirt 100\nframes 60\nprint Ali.Guard.currentState\n");
		Assert.EndsWith("level ROOM\nPatrol\n", shown);
	}

	[Fact]
	public void AGuardWalksOnFromAPatrolPointThatNoListOfActionsIsNamedFor()
	{
		// he waits 1 s at his post, walks to the point "walk" and back
		string room = Guard("Ali", "(0,2,8)", Deaf) + World.Scene("""
Walk
Walk.Transform: position=(6,2,8)
Ali.Guard.patrol: patrolRoutines[0].patrolPoints[1].name="walk" patrolRoutines[0].patrolPoints[1].transform=@Walk PredefinedActions[0].actions[0].seconds=1
""");
		string shown = Play(room, "frames 120\nprint Ali.Transform.position\nframes 60\nprint Ali.Transform.position\n");
		// The post is at x 0 and the point is at x 6. He is at 5.6 on the way out after 120
		// frames, and at 0.4 on the way back after 60 more.
		Assert.EndsWith("level ROOM\n(5.6, 2.0, 8.0)\n(0.4, 2.0, 8.0)\n", shown);
	}

	// Krat's noise reaches 10 (the radius of KratPureSound); he tears Ali below him, and his tear is heard while its sound lasts
	const string Tear = "set KratPureSound.EmittedSound.startRadius 10\nset Area.AudioSource.clip \"tear\"\nset Area.AudioSource.clip.length 2\nframes 90\npress A\nframes 10\n";

	[Fact]
	public void AGuardHearsKratsNoiseAndSearchesWhereItCameFrom()
	{
		string state = "print Bob.Guard.currentState\n";
		// Ali, below Krat, is the one torn. Bob, about 8 from Krat, is inside the radius of 10.
		string shown = Play(Guard("Ali", "(0,2,-2)", Deaf) + Guard("Bob", "(8,2,-2)"), Tear + state + "frames 30\n" + state + "frames 45\n" + state + "frames 35\n" + state + "print Bob.Transform.position\n");
		// "All dead: 1" comes from Ali's death. Bob then goes through HUH1, Search and CheckLados.
		Assert.EndsWith("level ROOM\nPatrol\nAll dead: 1\nJackal dead: 0\nHUH1\nSearch\nCheckLados\n(2.7, 2.0, -0.7)\n", shown);
	}

	[Fact]
	public void AGuardWhoBumpsIntoKratAsHeSearchesStrikesAfterHisBlindDelayLessTheShareOfTheSearchDone()
	{
		// Bob bumps into Krat (4 away) 5% into his search: 0.38 s of delay, 0.4 s of anticipation, then his attack area is on
		string area = "print BobArea.GuardAttackArea.isActive\n";
		// Bob gets his own attack area so its isActive can be read apart from the shared one.
		string shown = Play(World.Trigger("BobArea", "(0,2,9)", "GuardAttackArea") + Guard("Ali", "(0,2,-2)", Deaf)
			+ Guard("Bob", "(8,2,-2)", "attack.bumpDistance=4 attack.cubeAttackArea=@BobArea"), Tear + "frames 88\nprint Bob.Guard.currentState\nframes 32\n" + area + "frames 20\n" + area);
		Assert.EndsWith("level ROOM\nAll dead: 1\nJackal dead: 0\nAttack\nfalse\ntrue\n", shown);
	}

	[Fact]
	public void ACivilianFleesADirtyKrat()
	{
		// he is afraid once out of his range (15) of where he met Krat
		string state = "print Omar.Guard.currentState\n";
		// Omar starts 6 from Krat, inside the vision range of 10.
		string shown = Play(Guard("Omar", "(0,2,6)", "isCivilian=true " + Sees), "frames 60\nset Krat.KratSpriteManager.currDirt 100\nframes 20\n" + state + "frames 40\n" + state
			+ "print Omar.Transform.position\nframes 60\n" + state + "print Omar.Transform.position\n");
		Assert.EndsWith("level ROOM\nHey\nPursuit\n(0.0, 2.0, 10.7)\nAfraid\n(0.0, 2.0, 15.1)\n", shown);
	}

	[Fact]
	public void AGuardInPursuitWhoLosesSightOfKratSearchesWhereHeLastSawHim()
	{
		// Krat clean again is out of range
		string state = "print Ali.Guard.currentState\n";
		string shown = Play(Guard("Ali", "(0,2,8)", Sees), "frames 70\nset Krat.KratSpriteManager.currDirt 100\nframes 45\n" + state
			+ "set Krat.KratSpriteManager.currDirt 0\nframes 2\n" + state);
		Assert.EndsWith("level ROOM\nPursuit\nSearch\n", shown);
	}

	[Fact]
	public void AGuardNamedFromTheListStaysDeadWhenKratComesBack()
	{
		// The name tag shows Ali's name. ROOM2 is empty and only serves to leave ROOM and come
		// back.
		string shown = Play(Guard("Ali", "(0,2,-2)"), "frames 5\nprint \"NameTagPrefab(Clone)\".TextMesh.text\npress A\nframes 60\ncall GUARDSMANAGER.GuardsManager.IsNamedGuardDead \"Ali\"\n"
			+ World.GoTo("ROOM2") + "frames 5\n" + World.GoTo("ROOM") + "frames 10\nprint Ali.GameObject.activeSelf\n", new() { ["ROOM2.scene"] = "" });
		// IsNamedGuardDead reads true right after the kill. After the return, Ali's object is
		// destroyed and activeSelf reads false.
		Assert.EndsWith("level ROOM\nAli\nAll dead: 1\nJackal dead: 0\ntrue\nlevel ROOM2\nlevel ROOM\nAli is dead! Destroying GameObject...\nAli is dead! Destroying GameObject...\nfalse\n", shown);
	}

	[Fact]
	public void SlayerIsBestowedWhenTheLastJackalOfTheListDies()
	{
		// The jackal count rises with each death, and ACH_SLAYER follows only the second.
		string shown = Play(Guard("J1", "(-1,2,-2)", "isChacal=true " + Deaf) + Guard("J2", "(1,2,-2)", "isChacal=true " + Deaf), "frames 5\npress A\nframes 90\npress A\nframes 30\n");
		Assert.EndsWith("level ROOM\nAll dead: 0\nJackal dead: 1\nAll dead: 0\nJackal dead: 2\nachievement ACH_SLAYER\n", shown);
	}

	[Fact]
	public void AGambitGuardKilledBeforeTheOneBeforeHimComesBack()
	{
		// G1 below Krat dies first and comes back; then G0 on his right dies, then G1
		string room = Guard("G0", "(4,2,0)", "", "GambitGuard", "GambitGuard") + Guard("G1", "(0,2,-2)", "", "GambitGuard", "GambitGuard") + World.Scene("""
Props
	Smoke AudioSource
call Props.GameObject.SetActive false
object Head G0
object Head G1
G0.GambitGuard: vanishSmokePrefab=@Smoke
G1.GambitGuard: Id=1 vanishSmokePrefab=@Smoke
OverLord.GameManager2: spawnSmokePrefab=@Smoke
""");
		string dead = "print OverLord.GameManager2.a3GambitGuardDead\n";
		// a3GambitGuardDead is indexed by Id, so G1 (Id 1) sets the second entry. Once his clone
		// is back in Patrol, the array is all false again. At the end G0 and G1 are both true.
		string shown = Play(room, "frames 90\npress A\nframes 30\n" + dead + "frames 300\nprint \"G1(Clone)\".Guard.currentState\n" + dead
			+ "press RightArrow\nframes 10\npress A\nframes 90\npress DownArrow\nframes 10\npress A\nframes 200\n" + dead);
		Assert.EndsWith("level ROOM\n[false, true, false, false, false, false]\nPatrol\n[false, false, false, false, false, false]\n[true, true, false, false, false, false]\n", shown);
	}
}
