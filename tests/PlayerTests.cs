/*
 * Tests of the player characters, the disc launchers and the several disc scripts, played out in
 * scenes built from boxes. Hero loads the example level. Room, Launcher, FixedDisc, Enemy and
 * TallPlayer set up bare scenes, and Peak drives a jump input frame by frame while recording the
 * highest point. Several disc tests follow one path: the disc reflects off Solid faces, sends
 * "Disabled" to an Enemy's state machine on a hit, and is then recalled. The player catches and
 * destroys it, and the launcher's canThrowDisc becomes true again. Expected positions and
 * directions are derived from the box layouts.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The player, its launcher and the discs, in scenes of boxes.
/// </summary>
public class PlayerTests : SceneTest
{
	/// <summary>
	/// The example's level, loaded and started: the Level Manager has spawned the hero.
	/// </summary>
	static New2DCharacterControls Hero ()
	{
		// The level's own Level Manager spawns the hero, and the two frames let that happen before
		// the lookup.
		Engine.AddLevel("Level 1", ExampleLevel.Build);
		Application.LoadLevel(0);
		Engine.Frame();
		Engine.Frame();
		return GameObject.FindWithTag("Player").GetComponent<New2DCharacterControls>();
	}
	
	/// <summary>
	/// Solid walls all round: a disc whose ray meets nothing takes its stored bounce, so the disc
	/// scripts expect a closed level.
	/// </summary>
	static void Room ()
	{
		Box("Floor", 0, -6, 16, 1, "Solid");
		Box("Ceiling", 0, 6, 16, 1, "Solid");
		Box("Left", -8, 0, 1, 12, "Solid");
		Box("Right", 8, 0, 1, 12, "Solid");
	}
	
	static ThrowDisc1 Launcher ()
	{
		GameObject launcher = new GameObject("Disc Launcher");
		launcher.tag = "DiscLauncher";
		ThrowDisc1 throwing = launcher.AddComponent<ThrowDisc1>();
		// A disabled component's Update doesn't run. The disc tests only read its canThrowDisc,
		// which catching a disc sets back to true.
		throwing.enabled = false;
		return throwing;
	}
	
	static DiscFixedUpdate FixedDisc (Vector3 position, Vector3 direction)
	{
		// The direction is set after Instantiate, on the copy's DiscFixedUpdate.
		GameObject disc = (GameObject)UnityEngine.Object.Instantiate(ExampleLevel.DiscPrefab(), position, Quaternion.identity);
		DiscFixedUpdate script = disc.GetComponent<DiscFixedUpdate>();
		script.direction = direction;
		return script;
	}
	
	/// <summary>
	/// An Enemy-tagged block whose Disable hands a "Disabled" event to its state machine.
	/// </summary>
	static PlayMakerFSM Enemy (float x, float y, float width)
	{
		GameObject enemy = Box("Enemy", x, y, width, 1, "Enemy");
		// The assignment yields the FSM it stores, so the caller gets the machine that receives
		// "Disabled".
		return enemy.AddComponent<CheckIfLeftOrRight>().FSM = enemy.AddComponent<PlayMakerFSM>();
	}
	
	/// <summary>
	/// A player as tall as the room, so that a disc coming back at any height meets it.
	/// </summary>
	static GameObject TallPlayer ()
	{
		GameObject player = Player(-3, 0);
		player.GetComponent<CharacterController>().height = 6;
		return player;
	}
	
	/// <summary>
	/// The highest point reached while the jump input is held for the given time.
	/// </summary>
	static float Peak (Transform body, float hold, Action<bool> jump, int frames)
	{
		// The starting height counts, so a jump that never leaves the ground peaks at the start.
		float top = body.position.y;
		for(int i = 0; i < frames; i++)
		{
			// Each frame stands for 0.02 s, and the input is held while the elapsed time is below
			// hold. A hold of 0.02 holds only frame 0; a hold of 0.5 holds frames 0 to 24.
			jump(i * 0.02f < hold);
			Engine.Frame();
			top = Math.Max(top, body.position.y);
		}
		return top;
	}
	
	[Fact]
	public void HeroSpawnsWaitsTwoSecondsThenRunsFacesAndAims ()
	{
		New2DCharacterControls hero = Hero();
		TrackTime timer = GameObject.Find("Timer").GetComponent<TrackTime>();
		// The hero spawns at (-6, 0, 0) and, even with input held, neither moves nor starts the
		// timer during the first 1.9 s.
		Assert.Equal(new Vector3(-6, 0, 0), hero.transform.position);
		Input.SetAxis("Horizontal", 1);
		Engine.Run(1.9f);
		Assert.Equal(new Vector3(-6, 0, 0), hero.transform.position);
		Assert.False(timer.canCount);
		
		Engine.Run(0.6f);
		Assert.True(timer.canCount);
		// By 2.5 s it runs at 3.5 to 4 units a second with the clip for facing right while holding
		// the disc.
		Assert.InRange(hero.currentHorizontalSpeed, 3.5f, 4);
		Assert.True(hero.transform.position.x > -5);
		Assert.Equal("rightdisc", ExampleLevel.Clip(hero.characterSprite));
		
		// Turning left switches the facing and the clip. Letting go slows it to 0 with the idle
		// clip that keeps the left facing.
		Input.SetAxis("Horizontal", -1);
		Engine.Run(0.3f);
		Assert.Equal("Left", hero.currentFacingDirection);
		Assert.Equal("leftdisc", ExampleLevel.Clip(hero.characterSprite));
		Input.SetAxis("Horizontal", 0);
		Engine.Run(1);
		Assert.Equal(0, hero.currentHorizontalSpeed);
		Assert.Equal("idleleftdisc", ExampleLevel.Clip(hero.characterSprite));
		
		Input.mousePosition = ScreenAt(1, 2);
		Engine.Frame();
		// The crosshair follows the mouse at z = -15 and hides, setting discisshot1, once the
		// launcher can't throw.
		Assert.Equal(new Vector3(1, 2, -15), hero.crosshire.transform.position);
		Assert.False(hero.crosshire.GetComponent<ControlRender>().discisshot1);
		hero.throwingScript.canThrowDisc = false;
		Engine.Frame();
		Assert.True(hero.crosshire.GetComponent<ControlRender>().discisshot1);
		
		// StopMoving takes control away and pauses the sprite.
		hero.SendMessage("StopMoving");
		Assert.False(hero.canControl);
		Assert.True(hero.characterSprite.Paused);
	}
	
	[Fact]
	public void HeroJumpsShortOnATapAndLongWhileJumpIsHeld ()
	{
		New2DCharacterControls hero = Hero();
		Engine.Run(2.5f);
		float tapped = Peak(hero.transform, 0.02f, down => Input.SetButton("Jump", down), 75);
		float held = Peak(hero.transform, 0.5f, down => Input.SetButton("Jump", down), 75);
		Assert.InRange(tapped, 0.8f, 1.8f);
		Assert.True(held > tapped + 0.6f);
		// A tap peaks at 0.8 to 1.8 units, a 0.5 s hold goes at least 0.6 higher, and the hero
		// lands back at y = 0.
		Assert.Equal(0, hero.transform.position.y, 3);
	}
	
	[Fact]
	public void ResetPlaysTheDeathClipForTheDiscHeldOrNotThenReloads ()
	{
		New2DCharacterControls hero = Hero();
		Engine.Run(2.5f);
		// A reset while the disc is held plays "deaddisc", stops the launcher and sends FadeOut to
		// the Main Camera's FSM. The reload 0.1 s later destroys this hero.
		hero.SendMessage("Reset");
		Assert.Equal("deaddisc", ExampleLevel.Clip(hero.characterSprite));
		Assert.False(hero.throwingScript.canThrowDisc);
		Assert.Equal(new[] { "FadeOut" }, GameObject.Find("Main Camera").GetComponent<PlayMakerFSM>().events);
		Engine.Run(0.1f);
		Assert.True(hero == null);
		
		hero = GameObject.FindWithTag("Player").GetComponent<New2DCharacterControls>();
		// The reloaded hero, reset at once, plays "dead". Each reset is logged as "Player Died".
		hero.SendMessage("Reset");
		Assert.Equal("dead", ExampleLevel.Clip(hero.characterSprite));
		Assert.Equal(2, Lumos.events.Count(e => e.name == "Player Died"));
	}
	
	[Fact]
	public void PlayerControllerMakesALevelManagerRunsStopsAtWallsAndReloads ()
	{
		// Counts how often the builder runs, which is once per load of the scene.
		int loads = 0;
		Engine.AddLevel("Level", () =>
		{
			loads++;
			Box("Floor", 0, -1, 20, 1, "Solid");
			Box("Wall", 3, 0, 1, 1, "Solid");
			// Only a spawn point and a PlayerController are built; the test expects a LevelManager
			// to exist after the scene starts.
			new GameObject("PlayerSpawnPoint");
			PlayerController controls = new GameObject("Player").AddComponent<PlayerController>();
			controls.maxSpeed = 4;
			controls.groundAccelertaion = 20;
			controls.decalertaion = 20;
			controls.jumpGravity = 20;
			controls.fallGravity = 30;
			controls.terminalVelocity = 15;
			controls.initalJumpForce = 6;
			controls.maxJumpTime = 0.1f;
			controls.maxSecondaryJumpTime = 0.2f;
			controls.GetComponent<CharacterController>().height = 1;
			controls.GetComponent<CharacterController>().radius = 0.25f;
		});
		Application.LoadLevel(0);
		Engine.Run(0.5f);
		Assert.NotNull(GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>());
		PlayerController player = GameObject.Find("Player").GetComponent<PlayerController>();
		Assert.Equal(0, player.transform.position.y, 3);
		
		Input.SetAxis("Horizontal", 1);
		Engine.Run(2);
		Assert.True(player.touchingRightWall);
		// The wall at x = 3, 1 wide, has its left face at 2.5. Less the 0.25 radius, the player
		// stops at 2.25.
		Assert.Equal(2.25f, player.transform.position.x, 3);
		Input.SetAxis("Horizontal", -1);
		Engine.Run(0.5f);
		Assert.False(player.touchingRightWall);
		Input.SetAxis("Horizontal", 0);
		Engine.Run(0.5f);
		float stopped = player.transform.position.x;
		Engine.Run(0.5f);
		// With no input, the deceleration stops the player within 0.5 s, and it then stays put.
		Assert.Equal(stopped, player.transform.position.x);
		Assert.True(stopped < 1.5f);
		
		float tapped = Peak(player.transform, 0.02f, down => Input.SetButton("Jump", down), 60);
		float held = Peak(player.transform, 0.4f, down => Input.SetButton("Jump", down), 60);
		// A 0.4 s hold peaks at least 0.5 higher than a tap.
		Assert.True(held > tapped + 0.5f);
		
		// Once above the low wall, the side ray meets nothing and the wall no longer holds it back.
		Input.SetAxis("Horizontal", 1);
		Engine.Run(1);
		Assert.True(player.touchingRightWall);
		Input.SetButton("Jump", true);
		Engine.Run(1);
		// Past x = 3, the player has cleared the wall's centre.
		Assert.True(player.transform.position.x > 3);
		
		player.SendMessage("Reset");
		Engine.Frame();
		// Reset reloads the scene, so the builder has run twice.
		Assert.Equal(2, loads);
	}
	
	[Fact]
	public void JumpNoVSyncLiftsForAtMostFourTenthsOfASecond ()
	{
		Box("Floor", 0, -1, 4, 1, "Solid");
		// The jumper starts at y = 1 above the floor, whose top face is at -0.5.
		GameObject jumper = Player(0, 1);
		JumpNoVSync jump = jumper.AddComponent<JumpNoVSync>();
		jump.gravity = 20;
		jump.jumpStrength = 5;
		jump.terminalVelocity = 50;
		float tapped = 0, held = 0, heldLonger = 0;
		Logged(() =>
		{
			Engine.Run(1);
			tapped = Peak(jumper.transform, 0.02f, down => Input.SetKey("w", down), 90);
			held = Peak(jumper.transform, 0.6f, down => Input.SetKey("w", down), 90);
			heldLonger = Peak(jumper.transform, 1.2f, down => Input.SetKey("w", down), 90);
		});
		Assert.InRange(tapped, 0.5f, 1.5f);
		Assert.True(held > tapped + 1);
		// Holds of 0.6 s and 1.2 s reach the same peak to two decimals, so the lift ends before
		// 0.6 s. A tap still rises 0.5 to 1.5 units.
		Assert.Equal(held, heldLonger, 2);
	}
	
	[Fact]
	public void LauncherThrowsAfterTwoSecondsTowardTheMouseOrTheStick ()
	{
		ThrowDisc1 launcher = Hero().throwingScript;
		Input.mousePosition = ScreenAt(0, 1);
		// A click before the two-second wait throws nothing and leaves the disc icon hidden.
		Click(0);
		Assert.Null(GameObject.FindWithTag("Disc"));
		Assert.False(launcher.discIcon.active);
		Engine.Run(2);
		Assert.True(launcher.discIcon.active);
		
		Click(0);
		// The hero is at (-6, 0) and the mouse at (0, 1), so the throw direction is (6, 1, 0)
		// normalized.
		Assert.Equal(new Vector3(6, 1, 0).normalized, GameObject.FindWithTag("Disc").GetComponent<DiscFixedUpdate>().direction);
		Engine.Frame();
		Assert.False(launcher.canThrowDisc);
		Assert.False(launcher.discIcon.active);
		
		// With joystick controls, the stick held fully up puts the target two units above, at
		// local (0, 2, 0), and shows the marker. The trigger throws a second disc straight up.
		launcher.joystickControls = true;
		launcher.SendMessage("ResetCanThrow");
		Input.SetAxis("P1RightStickVertical", 1);
		Engine.Frame();
		Assert.Equal(new Vector3(0, 2, 0), launcher.target.transform.localPosition);
		Assert.True(GameObject.Find("Marker").renderer.enabled);
		Input.SetAxis("RightTrigger", 1);
		Engine.Frame();
		GameObject[] discs = GameObject.FindGameObjectsWithTag("Disc");
		Assert.Equal(2, discs.Length);
		Assert.Equal(Vector3.up, discs[1].GetComponent<DiscFixedUpdate>().direction);
	}
	
	[Fact]
	public void ThrowDiscAimsAtTheColliderUnderTheMouseAndThrowsOneDiscAtATime ()
	{
		MainCamera();
		Box("Target", 3, 0, 1, 1);
		GameObject disc = new GameObject("Disc");
		disc.tag = "Disc";
		disc.AddComponent<Disc>().discModel = ExampleLevel.Child(disc, "Model", Vector3.zero).transform;
		ThrowDisc thrower = new GameObject("Thrower").AddComponent<ThrowDisc>();
		thrower.disc = ExampleLevel.Prefab(disc).transform;
		AimingTarget aim = new GameObject("Aim").AddComponent<AimingTarget>();
		aim.throwDiscScript = thrower;
		aim.transform.position = new Vector3(0, 2, 0);
		Input.mousePosition = ScreenAt(3, 0);
		Engine.Frame();
		Assert.Equal(new Vector3(3, 0, 0), thrower.rayHitPosition);
		// The aim object at (0, 2) looks at the hit point (3, 0), which gives a direction of (3,
		// -2, 0) normalized.
		Assert.Equal(new Vector3(3, -2, 0).normalized, aim.transform.forward);
		
		Click(0);
		Disc thrown = GameObject.FindWithTag("Disc").GetComponent<Disc>();
		// The thrower is at the origin and the hit point at (3, 0), so the disc flies along +x and
		// is linked back to the thrower.
		Assert.Equal(Vector3.right, thrown.direction);
		Assert.Same(thrower.transform, thrown.player);
		Assert.Same(thrower, thrown.playerThrowingScript);
		// While canThrowDisc is false, a second click adds no disc; ResetCanThrow enables throwing
		// again.
		Click(0);
		Assert.Single(GameObject.FindGameObjectsWithTag("Disc"));
		thrower.SendMessage("ResetCanThrow");
		Assert.True(thrower.canThrowDisc);
	}
	
	[Fact]
	public void DiscBouncesOffSolidStunsEnemiesAndIsRecalledToThePlayer ()
	{
		GameObject player = TallPlayer();
		Box("Wall", 3, 0, 1, 6, "Solid");
		// The enemy block spans x from -3 to 3 and has its bottom face at y = 2.5. The wall's left
		// face is also at 2.5, and the tall player stands at x = -3.
		PlayMakerFSM enemy = Enemy(0, 3, 6);
		GameObject go = new GameObject("Disc");
		AudioSource sound = go.AddComponent<AudioSource>();
		Disc disc = go.AddComponent<Disc>();
		disc.discModel = ExampleLevel.Child(go, "Model", Vector3.zero).transform;
		disc.speed = 5;
		disc.direction = Vector3.right;
		disc.player = player.transform;
		disc.playerThrowingScript = player.AddComponent<ThrowDisc>();
		disc.playerThrowingScript.enabled = false;
		disc.playerThrowingScript.canThrowDisc = false;
		Engine.Run(0.6f);
		// At speed 5 the disc covers 3 units in 0.6 s and passes the wall face at 2.5, so it is
		// reflected to -x. The bounce plays with a pitch of 0.8 to 1.
		Assert.Equal(-Vector3.right, disc.direction);
		Assert.True(sound.isPlaying && disc.DiscHitWall);
		Assert.InRange(sound.pitch, 0.8f, 1);
		
		// Sent upwards, the disc meets the enemy's bottom face, disables the enemy and comes back
		// down.
		go.SendMessage("SendUpwards");
		Engine.Run(0.6f);
		Assert.Equal(new[] { "Disabled" }, enemy.events);
		Assert.Equal(-Vector3.up, disc.direction);
		
		// Holding the right button recalls the disc to the player, who catches it; the disc is
		// destroyed and the thrower can throw again.
		Input.SetMouseButton(1, true);
		Engine.Run(2);
		Assert.True(go == null);
		Assert.True(disc.playerThrowingScript.canThrowDisc);
	}
	
	[Fact]
	public void DiscsBounceAboutTheFaceTheyMeet ()
	{
		// The player at (5, -5) stands beyond the wall and out of both discs' paths.
		GameObject player = Player(5, -5);
		Launcher();
		Astar();
		Room();
		Box("Wall", 3, 0, 1, 20, "Solid");
		Disc disc = new GameObject("Disc").AddComponent<Disc>();
		disc.gameObject.AddComponent<AudioSource>();
		disc.discModel = ExampleLevel.Child(disc.gameObject, "Model", Vector3.zero).transform;
		disc.speed = 5;
		disc.direction = new Vector3(1, 1, 0).normalized;
		disc.player = player.transform;
		DiscFixedUpdate fixedDisc = FixedDisc(new Vector3(0, -5, 0), new Vector3(-1, -1, 0).normalized);
		Engine.Run(0.8f);
		// The first disc, moving along (1, 1), meets the wall's vertical face at 2.5, so x flips
		// to give (-1, 1). The fixed disc, moving from (0, -5) along (-1, -1), meets the floor's
		// top at -5.5, so y flips to give (-1, 1).
		Assert.Equal(new Vector3(-1, 1, 0).normalized, disc.direction);
		Assert.Equal(new Vector3(-1, 1, 0).normalized, fixedDisc.direction);
	}
	
	[Fact]
	public void FixedDiscBouncesStunsAndIsCaughtByThePlayer ()
	{
		TallPlayer();
		ThrowDisc1 launcher = Launcher();
		Room();
		Astar();
		Box("Wall", 3, 0, 1, 6, "Solid");
		PlayMakerFSM enemy = Enemy(0, 3, 6);
		DiscFixedUpdate disc = FixedDisc(Vector3.zero, Vector3.up);
		// The fixed disc rises into the enemy's bottom face, disables it and turns down.
		Engine.Run(0.5f);
		Assert.Equal(new[] { "Disabled" }, enemy.events);
		Assert.Equal(-Vector3.up, disc.direction);
		
		// Sent right, it reflects off the wall at 2.5, and the tall player at -3 then catches it
		// and releases the launcher.
		disc.SendMessage("SendRight");
		Engine.Run(0.4f);
		Assert.Equal(-Vector3.right, disc.direction);
		Assert.True(disc.DiscHitWall);
		Engine.Run(1);
		Assert.True(disc == null);
		Assert.True(launcher.canThrowDisc);
	}
	
	[Fact]
	public void FixedDiscSnapsOnWedgesEndsWhenStillAndHandsItsMotionToTheDeadDisc ()
	{
		Player(-3, -5);
		ThrowDisc1 launcher = Launcher();
		Room();
		Astar();
		GameObject wedge = new GameObject("Wedge Block");
		wedge.transform.position = new Vector3(3, 3, 0);
		Box("Wedge", 3, 3, 1, 1, "Wedge").transform.parent = wedge.transform;
		DiscFixedUpdate disc = FixedDisc(new Vector3(0, 0.5f, 0), new Vector3(1, 1, 0).normalized);
		// The loop stops once the direction points mostly up, or after 100 frames.
		for(int i = 0; i < 100 && disc.direction.y < 0.9f; i++)
			Engine.Frame();
		// On the wedge the direction becomes (-1, 1, 0), not normalized, and the disc snaps to
		// 0.16 left of and above the wedge's centre (3, 3).
		Assert.Equal(new Vector3(-1, 1, 0), disc.direction);
		Assert.Equal(new Vector3(3 - 0.16f, 3 + 0.16f, 0), disc.transform.position);
		
		// A zero direction ends the disc after one frame and releases the launcher.
		disc.direction = Vector3.zero;
		Engine.Frame();
		Assert.True(disc == null);
		Assert.True(launcher.canThrowDisc);
		
		disc = FixedDisc(new Vector3(0, -2, 0), Vector3.right);
		Engine.Run(0.1f);
		// Deactivated stops the disc and hands its motion to the dead disc: velocity (8, 0, 0)
		// with its renderer on. The dead disc keeps moving right and falls while the disc stays
		// put.
		disc.SendMessage("Deactivated");
		Assert.Equal(new Vector3(8, 0, 0), disc.deadDisc.rigidbody.velocity);
		Assert.True(disc.deadDisc.renderer.enabled && !disc.activated);
		Vector3 stopped = disc.transform.position;
		Engine.Run(0.2f);
		Assert.Equal(stopped, disc.transform.position);
		Assert.True(disc.deadDisc.transform.position.x > stopped.x + 1);
		Assert.True(disc.deadDisc.transform.position.y < stopped.y - 0.1f);
	}
	
	[Fact]
	public void RightClickSendsTheFixedDiscStraightBackOrAlongThePathAroundAWall ()
	{
		Player(-3, 0);
		Launcher();
		Room();
		Astar(new Vector3(0, 3, 0));
		DiscFixedUpdate disc = FixedDisc(new Vector3(2, 0, 0), Vector3.right);
		Engine.Frame();
		Click(1);
		// With a clear line, the disc goes straight back along -x toward the player at (-3, 0).
		Assert.Equal("ReturnToPlayer", disc.state);
		Engine.Frame();
		Assert.Equal(-Vector3.right, disc.direction);
		Engine.Run(1);
		Assert.True(disc == null);
		
		// A wall at x = 0 covering y from -1.5 to 1.5 blocks the line, so the disc follows a path
		// through the node at (0, 3, 0).
		Box("Wall", 0, 0, 1, 3, "Solid");
		disc = FixedDisc(new Vector3(3, 0, 0), Vector3.up);
		Engine.Frame();
		Click(1);
		Engine.Frame();
		Assert.Equal("FollowPath", disc.state);
		Assert.Equal(new Vector3(0, 3, 0), disc.pathPoints[1]);
		// Walled in when the disc reaches the node, the player has no path: the disc flies on.
		GameObject cell = Box("Cell", -3, 0, 1, 1, "Solid");
		// Tracks the highest point reached, to show that the disc climbed toward the node, above
		// 2.5, before it switched state.
		float top = 0;
		for(int i = 0; i < 50; i++)
		{
			top = Math.Max(top, disc.transform.position.y);
			Engine.Frame();
		}
		Assert.Equal("ReturnToPlayer", disc.state);
		// Once the cell is removed, the player can catch the disc within 4 s.
		UnityEngine.Object.Destroy(cell);
		Engine.Run(4);
		Assert.True(disc == null);
		Assert.True(top > 2.5f);
	}
	
	[Fact]
	public void RaycastDiscBouncesStunsSteersToThePlayerAndIsCaught ()
	{
		TallPlayer();
		ThrowDisc1 launcher = Launcher();
		Room();
		Box("Wall", 3, 0, 1, 6, "Solid");
		PlayMakerFSM enemy = Enemy(0, 3, 6);
		GameObject go = new GameObject("Disc");
		DiscRaycastTest disc = go.AddComponent<DiscRaycastTest>();
		disc.characterController = go.AddComponent<CharacterController>();
		disc.characterController.radius = 0.1f;
		disc.characterController.height = 0.2f;
		disc.discModel = ExampleLevel.Child(go, "Model", Vector3.zero).transform;
		disc.speed = 5;
		disc.reflectDistance = 0.3f;
		disc.direction = Vector3.right;
		Engine.Run(0.6f);
		// This uses the same layout as the fixed disc test: the disc reflects off the wall face at
		// 2.5.
		Assert.Equal(-Vector3.right, disc.direction);
		Assert.True(disc.DiscHitWall);
		
		go.SendMessage("SendUpwards");
		Engine.Run(0.6f);
		Assert.Equal(new[] { "Disabled" }, enemy.events);
		Assert.Equal(-Vector3.up, disc.direction);
		
		Input.SetMouseButton(1, true);
		Engine.Frame();
		// After one frame of recall, the x component is below -0.5, so the disc has turned toward
		// the player at -3.
		Assert.True(disc.direction.x < -0.5f);
		Engine.Run(1.5f);
		Assert.True(go == null);
		Assert.True(launcher.canThrowDisc);
	}
	
	[Fact]
	public void RevampedDiscFliesForwardTurnsToThePlayerWhileHeldAndIsCaught ()
	{
		GameObject player = Player(-3, 0);
		ThrowDisc1 launcher = Launcher();
		GameObject go = new GameObject("Disc");
		go.transform.position = new Vector3(0, 2, 0);
		go.transform.LookAt(new Vector3(1, 2, 0));
		CharacterController controller = go.AddComponent<CharacterController>();
		controller.radius = 0.05f;
		controller.height = 0.1f;
		go.AddComponent<DiscRevamp>().speed = 5;
		Engine.Run(0.2f);
		// The disc faces +x at speed 5, so in 0.2 s it moves one unit, from (0, 2) to (1, 2).
		Assert.Equal(new Vector3(1, 2, 0), go.transform.position);
		
		Input.SetMouseButton(1, true);
		Engine.Frame();
		// While recalled, the disc's forward points straight at the player.
		Assert.Equal((player.transform.position - go.transform.position).normalized, go.transform.forward);
		Engine.Run(1.5f);
		Assert.True(go == null);
		Assert.True(launcher.canThrowDisc);
	}
	
	[Fact]
	public void DetectDiscCollisionLogsTouchingSolid ()
	{
		Box("Floor", 0, -1, 4, 1, "Solid");
		GameObject disc = Box("Disc", 0, 1, 0.2f, 0.2f);
		disc.AddComponent<Rigidbody>();
		disc.AddComponent<DetectDiscCollision>();
		Assert.Contains("Hit Solid", Logged(() => Engine.Run(1)));
		// The floor's top is at -0.5, so the 0.2-tall disc rests with its centre at -0.4; the
		// contact with the Solid floor is logged as "Hit Solid".
		Assert.Equal(-0.4f, disc.transform.position.y, 3);
	}
}
