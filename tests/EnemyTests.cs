/*
 * Drives the enemy, hazard, platform and menu scripts through the engine frame by frame and checks
 * their states, positions, tags and the messages they send. Each test builds a scene from
 * SceneTest's helpers (Box, Player, Astar, MainCamera) and sometimes ExampleLevel's factories,
 * advances time with Engine.Frame or Engine.Run, and then asserts. Between runs, several tests
 * move the player or deactivate a blocking Screen box to change what an enemy can see.
 * Physics.Contacts reports a pair only when one side is a CharacterController or has a Rigidbody,
 * which is why many hazards get a kinematic Rigidbody. Player resets are read from the
 * ResetCounter on the player object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The robots, the path finder, the hazards and platforms, and the pause menu.
/// </summary>
public class EnemyTests : SceneTest
{
	/// <summary>
	/// Places a Bot1 at (5, 0.3) above a solid block, so it has ground to patrol; several tests use
	/// it when they need a bot in its ordinary patrol.
	/// </summary>
	static Bot1 BotOnBlock ()
	{
		Box("Block", 5, -0.25f, 4, 0.5f, "Solid");
		return ExampleLevel.Bot(new Vector3(5, 0.3f, 0));
	}
	
	[Fact]
	public void Bot1WaitsPatrolsTurnsAtTheLedgeAndExplodesOnThePlayer ()
	{
		Bot1 bot = BotOnBlock();
		// The bot is unmoved after 2.9 s but heading left by 3.4 s, so its opening wait ends
		// between the two.
		Engine.Run(2.9f);
		Assert.Equal(new Vector3(5, 0.3f, 0), bot.transform.position);
		Engine.Run(0.5f);
		Assert.True(bot.transform.position.x < 4.8f);
		Assert.Equal("left", ExampleLevel.Clip(bot.characterSprite));
		Engine.Run(2);
		Assert.Equal("patrollingRight", bot.state);
		Assert.Equal("right", ExampleLevel.Clip(bot.characterSprite));
		Assert.True(bot.transform.position.x > 3);
		
		// Placed after the bot has turned, at x 4.5, which is ahead of a bot walking right from
		// beyond x 3.
		GameObject player = Player(4.5f, 0.5f);
		Engine.Run(1.5f);
		Assert.Equal(1, player.GetComponent<ResetCounter>().resets);
		Assert.True(bot == null);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
	}
	
	[Fact]
	public void Bot1TurnsAtSolidWallsAndBeforeGroundThatIsNotSolid ()
	{
		Box("Ground", 0, -0.25f, 4, 0.5f, "Solid");
		Box("Ice", 3, -0.25f, 2, 0.5f);
		Box("Wall", -2.5f, 0.5f, 1, 1, "Solid");
		Bot1 bot = ExampleLevel.Bot(new Vector3(0, 0.3f, 0));
		// Tracking the smallest and largest x over 450 frames pins where the bot turns, a set
		// margin short of the wall and of the non-solid Ice, rather than only checking that it
		// turns.
		float least = 0, most = 0;
		for(int i = 0; i < 450; i++)
		{
			Engine.Frame();
			least = Math.Min(least, bot.transform.position.x);
			most = Math.Max(most, bot.transform.position.x);
		}
		Assert.InRange(least, -1.55f, -1.45f);
		Assert.InRange(most, 1.75f, 1.85f);
	}
	
	[Fact]
	public void StunnedBot1StopsUntaggedForTwoSecondsThenPatrolsAgain ()
	{
		// At 3.2 s the opening wait is over, so the bot is moving when stunned, and a later change
		// of position shows it has resumed.
		Bot1 bot = BotOnBlock();
		Engine.Run(3.2f);
		bot.SendMessage("Disable");
		Assert.True(!bot.canMove && !bot.collider.enabled && bot.audio.mute);
		Assert.Equal("Untagged", bot.tag);
		Assert.Equal("lefthit", ExampleLevel.Clip(bot.characterSprite));
		Vector3 stunned = bot.transform.position;
		// 1.9 s and then 0.2 s bracket the two-second stun: unchanged at 1.9 s, then moving,
		// collidable, unmuted and tagged Enemy again at 2.1 s.
		Engine.Run(1.9f);
		Assert.Equal(stunned, bot.transform.position);
		Engine.Run(0.2f);
		Assert.True(bot.canMove && bot.collider.enabled && !bot.audio.mute);
		Assert.Equal("Enemy", bot.tag);
		Assert.NotEqual(stunned, bot.transform.position);
	}
	
	[Fact]
	public void Bot2FacesAVisiblePlayerMovesOnlyWhileItIsAheadAndComesBackSolid ()
	{
		Box("Floor", 0, -0.5f, 20, 1, "Solid");
		// Bot2 is assembled by hand as a kinematic trigger box tagged Enemy, so contact messages
		// count it as a body, with a left/right/hit sprite and a Hit Box child.
		GameObject go = Box("Bot2", 0, 0.3f, 0.6f, 0.6f, "Enemy");
		go.collider.isTrigger = true;
		go.AddComponent<Rigidbody>().isKinematic = true;
		go.AddComponent<AudioSource>();
		Bot2 bot = go.AddComponent<Bot2>();
		bot.patrolSpeed = 1;
		bot.characterSprite = ExampleLevel.Sprite(go, "left", "right", "lefthit", "righthit");
		bot.spriteAnimation = bot.characterSprite.anim;
		bot.hitBox = ExampleLevel.Child(go, "Hit Box", Vector3.zero).transform;
		Player(4, 0.5f);
		// The Screen stands between the bot at x 0 and the player at x 4; while it is active the
		// bot faces left and stays at x 0.
		GameObject screen = Box("Screen", 2, 0.5f, 0.2f, 1);
		Engine.Run(3.5f);
		Assert.Equal("patrollingLeft", bot.state);
		Assert.Equal(0, go.transform.position.x);
		
		// Deactivating the Screen clears the line to the player, so the bot turns right toward it
		// and moves.
		screen.active = false;
		Engine.Run(0.5f);
		Assert.Equal("patrollingRight", bot.state);
		Assert.Equal(new Vector3(0, 0, -1), bot.hitBox.forward);
		Assert.True(go.transform.position.x > 0.2f);
		
		// After a stun this bot comes back tagged Solid, not Enemy as Bot1 does.
		go.SendMessage("Disable");
		Assert.Equal("Untagged", go.tag);
		Engine.Run(2.1f);
		Assert.Equal("Solid", go.tag);
	}
	
	[Fact]
	public void BatBotRestsUnderTheCeilingChasesOnSightAndDropsMarkersWhenSightIsLost ()
	{
		Box("Ceiling", 0, 5, 20, 1, "Solid");
		GameObject screen = Box("Screen", 2, 2, 0.2f, 8);
		GameObject player = Player(4, 0);
		GameObject go = new GameObject("Bat");
		go.transform.position = new Vector3(0, 2, 0);
		CharacterController controller = go.AddComponent<CharacterController>();
		controller.radius = 0.2f;
		controller.height = 0.4f;
		BatBot bat = go.AddComponent<BatBot>();
		bat.speed = 3;
		bat.trackerMarkers = new Vector3[5];
		bat.trackMarkerObject = new GameObject("Marker");
		bat.trackMarkerObject.tag = "Markers";
		// The marker object is registered with ExampleLevel.Prefab for the bat to clone when it
		// drops markers.
		ExampleLevel.Prefab(bat.trackMarkerObject);
		Engine.Run(1.5f);
		Assert.Equal("Resting", bat.state);
		Assert.InRange(go.transform.position.y, 4, 4.1f);
		
		screen.active = false;
		Engine.Frame();
		Assert.Equal("Chase", bat.state);
		Engine.Run(0.2f);
		Assert.True(go.transform.position.x > 0.3f);
		
		// Sight is blocked again, and the player is moved between frames so that the recorded
		// marker differs from the spot where sight was lost; slot 2 must then hold the new
		// position (5, 0, 0).
		screen.active = true;
		Engine.Frame();
		Assert.Equal("Track", bat.state);
		Engine.Frame();
		player.transform.position = new Vector3(5, 0, 0);
		Engine.Frame();
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Markers").Length);
		Assert.Equal(new Vector3(5, 0, 0), bat.trackerMarkers[2]);
	}
	
	/// <summary>
	/// Built through dynamic so that one builder serves both spider types, which are set up through
	/// the same member names.
	/// </summary>
	static dynamic Spider (Type type)
	{
		GameObject go = Box("Spider", 0, 0.2f, 0.4f, 0.4f);
		go.collider.isTrigger = true;
		go.AddComponent<Rigidbody>().isKinematic = true;
		go.AddComponent<AudioSource>();
		dynamic spider = go.AddComponent(type);
		spider.state = "OnGround";
		spider.speed = 2f;
		spider.spriteTransform = ExampleLevel.Child(go, "Sprite", Vector3.zero).transform;
		spider.characterSprite = ExampleLevel.Sprite(go, "walkleft", "lefthit");
		spider.spriteAnimation = spider.characterSprite.anim;
		spider.explosion = ExampleLevel.Prefab(new GameObject("Explosion"));
		return spider;
	}
	
	[Theory]
	[InlineData(typeof(SpiderBot))]
	[InlineData(typeof(SpiderBot2))]
	public void SpiderCrawlsClockwiseRoundTheRoomWithItsSpriteTurned (Type type)
	{
		// Four solid boxes enclose a room about 6 wide and 3 high inside; in 550 frames the spider
		// must go round it once.
		Box("Floor", 0, -0.5f, 8, 1, "Solid");
		Box("Roof", 0, 3.5f, 8, 1, "Solid");
		Box("Left", -3.5f, 1.5f, 1, 5, "Solid");
		Box("Right", 3.5f, 1.5f, 1, 5, "Solid");
		dynamic spider = Spider(type);
		List<string> states = new List<string>();
		List<Vector3> spriteRight = new List<Vector3>();
		for(int i = 0; i < 550; i++)
		{
			Engine.Frame();
			string state = spider.state;
			// A state and the sprite's right axis are recorded only when the state changes, so the
			// expected lists fix both the order of surfaces and a quarter turn of the sprite on
			// each one.
			if(states.Count == 0 || states.Last() != state)
			{
				states.Add(state);
				spriteRight.Add(spider.spriteTransform.right);
			}
		}
		Assert.Equal(new[] { "OnGround", "OnRightWall", "OnRoof", "OnLeftWall", "OnGround" }, states);
		Assert.Equal(new[] { Vector3.right, Vector3.up, -Vector3.right, -Vector3.up, Vector3.right }, spriteRight);
	}
	
	[Theory]
	[InlineData(typeof(SpiderBot))]
	[InlineData(typeof(SpiderBot2))]
	public void SpiderPausesForASecondWhenDisabledAndResetsThePlayerItTouches (Type type)
	{
		Box("Floor", 0, -0.5f, 20, 1, "Solid");
		dynamic spider = Spider(type);
		GameObject go = spider.gameObject;
		GameObject player = Player(3, 0.5f);
		// 3.2 s lets the spider move before the stun; 0.9 s later it must not have moved, and
		// after a further 1.7 s it is Attacking and its sprite transform is gone.
		Engine.Run(3.2f);
		go.SendMessage("Disable");
		float stopped = go.transform.position.x;
		Engine.Run(0.9f);
		Assert.Equal(stopped, go.transform.position.x);
		Engine.Run(1.7f);
		Assert.Equal("Attacking", spider.state);
		Assert.True(spider.spriteTransform == null);
		// The player is moved away for 0.1 s and then onto the spider, so that a new contact
		// begins; Physics.Contacts sends Enter messages only for a pair that was not touching on
		// the previous step.
		player.transform.position = new Vector3(-5, 0.5f, 0);
		Engine.Run(0.1f);
		player.transform.position = go.transform.position;
		Engine.Run(0.1f);
		Assert.Equal(1, player.GetComponent<ResetCounter>().resets);
		Assert.False(spider.canMove);
	}
	
	[Fact]
	public void JumpingBotJumpsEveryTwoSecondsAndSteersToThePlayerInTheAir ()
	{
		Box("Floor", 0, -0.5f, 40, 1, "Solid");
		Player(10, 0.5f);
		// A second Player, untagged so it is not taken for the player, carries the JumpingBot; the
		// Player at x 10 is the target it steers toward.
		GameObject bot = Player(0, 0.5f);
		bot.tag = "Untagged";
		bot.AddComponent<JumpingBot>().speed = 3;
		// Landed at 1 s and unchanged through 1.9 s, so it rests between jumps; by 2.3 s it is
		// airborne and moving right.
		Engine.Run(1);
		float landed = bot.transform.position.x;
		Engine.Run(0.9f);
		Assert.Equal(landed, bot.transform.position.x);
		Assert.Equal(0.5f, bot.transform.position.y, 3);
		
		Engine.Run(0.4f);
		Assert.True(bot.transform.position.y > 1);
		Assert.True(bot.transform.position.x > landed + 0.5f);
		// Down again by 3.8 s; its gain in x over the next 0.5 s shows that the second jump also
		// heads for the player.
		Engine.Run(1.5f);
		Assert.Equal(0.5f, bot.transform.position.y, 3);
		float second = bot.transform.position.x;
		Engine.Run(0.5f);
		Assert.True(bot.transform.position.x > second + 0.5f);
	}
	
	[Fact]
	public void PathFinderGoesRoundSolidBlocksAndFindsNoWayIntoAWalledSpace ()
	{
		// The wall blocks the straight line from x -3 to x 3. Of the points given to Astar, (0, 3)
		// is 4.24 from each end and (0, -4) is 5, so the shorter route (8.49 against 10) goes over
		// the top. The non-solid Crate leaves the direct path to x -1 open, and the four solid
		// sides enclose x 8.
		Box("Wall", 0, 0, 1, 3, "Solid");
		Box("Crate", -1.5f, 0, 0.5f, 0.5f);
		Box("Cell Left", 6.5f, 0, 1, 4, "Solid");
		Box("Cell Right", 9.5f, 0, 1, 4, "Solid");
		Box("Cell Top", 8, 2, 4, 1, "Solid");
		Box("Cell Bottom", 8, -2, 4, 1, "Solid");
		LoPolyAStar astar = Astar(new Vector3(0, 3, 0), new Vector3(0, -4, 0), new Vector3(8, 3, 0));
		Engine.Frame();
		Vector3 start = new Vector3(-3, 0, 0);
		// FindPath returns a UnityScript Array; ToBuiltin copies it into a Vector3[] so the whole
		// path can be compared at once.
		Vector3[] path = (Vector3[])astar.FindPath(start, new Vector3(3, 0, 0)).ToBuiltin(typeof(Vector3));
		Assert.Equal(new[] { start, new Vector3(0, 3, 0), new Vector3(3, 0, 0) }, path);
		path = (Vector3[])astar.FindPath(start, new Vector3(-1, 0, 0)).ToBuiltin(typeof(Vector3));
		Assert.Equal(new[] { start, new Vector3(-1, 0, 0) }, path);
		Assert.Equal(0, astar.FindPath(start, new Vector3(8, 0, 0)).length);
	}
	
	[Fact]
	public void FollowPathWalksThePathChasesOnSightAndSeeksAPathAgainWhenSightIsLost ()
	{
		Box("Wall", 0, 0, 1, 3, "Solid");
		GameObject player = Player(-3, 0);
		FollowPath follower = new GameObject("Follower").AddComponent<FollowPath>();
		follower.transform.position = new Vector3(3, 0, 0);
		follower.speed = 3;
		follower.state = "FindPlayer";
		// With the wall between them, the follower first gets a path over (0, 3) and follows it
		// until the player comes into view, which is expected to happen above the wall.
		follower.aStar = Astar(new Vector3(0, 3, 0));
		Engine.Frame();
		Assert.Equal("FollowPath", follower.state);
		Assert.Equal(new[] { new Vector3(3, 0, 0), new Vector3(0, 3, 0), new Vector3(-3, 0, 0) }, follower.pathPoints);
		// Capped at 100 frames, so a follower that never switches state fails the assertion
		// instead of looping forever.
		for(int i = 0; i < 100 && follower.state == "FollowPath"; i++)
			Engine.Frame();
		Assert.Equal("ChasePlayer", follower.state);
		Assert.True(follower.transform.position.y > 1.5f);
		
		// The jump to (-3, -5) is expected to lose sight: one frame switches to FindPlayer, and
		// the next builds a new path that ends at the player's new position.
		player.transform.position = new Vector3(-3, -5, 0);
		Engine.Frame();
		Assert.Equal("FindPlayer", follower.state);
		Engine.Frame();
		Assert.Equal("FollowPath", follower.state);
		Assert.Equal(new Vector3(-3, -5, 0), follower.pathPoints.Last());
	}
	
	[Fact]
	public void TurretWaitsForSightTurnsAndFiresOneMissileAtATime ()
	{
		GameObject player = Player(5, 0);
		// The Screen stands between the turret at the origin and the player at x 5, so the turret
		// waits and fires nothing.
		GameObject screen = Box("Screen", 2.5f, 0, 0.2f, 2);
		// Tagged Missile and given a kinematic Rigidbody, so it counts as a body for trigger
		// contacts; the turret fires clones of it.
		GameObject missile = Box("Missile", 0, 0, 0.2f, 0.2f, "Missile");
		missile.collider.isTrigger = true;
		missile.AddComponent<Rigidbody>().isKinematic = true;
		Missile missileScript = missile.AddComponent<Missile>();
		missileScript.speed = 10;
		missileScript.explosion = ExampleLevel.Prefab(new GameObject("Explosion"));
		Turret turret = new GameObject("Turret").AddComponent<Turret>();
		turret.state = "waitForPlayer";
		turret.rotationDamping = 5;
		turret.missile = ExampleLevel.Prefab(missile);
		turret.missileSpawnPoint = ExampleLevel.Child(turret.gameObject, "Muzzle", Vector3.zero);
		Engine.Run(0.5f);
		Assert.Equal("waitForPlayer", turret.state);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Missile"));
		
		screen.active = false;
		Engine.Run(1);
		Assert.True(Vector3.Distance(turret.transform.forward, Vector3.right) < 0.05f);
		GameObject fired = GameObject.FindGameObjectsWithTag("Missile").Single();
		Assert.Equal(Vector3.right, fired.GetComponent<Missile>().direction);
		Assert.False(turret.canFireMissile);
		
		// At speed 10 the missile covers the 5 units to the player in about 0.5 s, resets the
		// player and leaves an Explosion; exactly one new missile is then in flight.
		Engine.Run(0.5f);
		Assert.Equal(1, player.GetComponent<ResetCounter>().resets);
		Assert.True(fired == null);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Missile"));
	}
	
	[Fact]
	public void DiscEnteringTheBackHitBoxStunsTheEnemyTwoLevelsUp ()
	{
		Player(-5, 0);
		GameObject enemy = new GameObject("Enemy");
		PlayMakerFSM fsm = enemy.AddComponent<CheckIfLeftOrRight>().FSM = enemy.AddComponent<PlayMakerFSM>();
		// The back hit box sits two levels under the enemy (Enemy, then Hit Boxes, then Back),
		// which is the depth the test name refers to.
		GameObject hitBox = Box("Back", 0, 0, 1, 1);
		hitBox.collider.isTrigger = true;
		hitBox.AddComponent<EnemyBackHitBox>();
		hitBox.transform.parent = ExampleLevel.Child(enemy, "Hit Boxes", Vector3.zero).transform;
		// Both the plain ball and the Disc-tagged disc get a kinematic Rigidbody, so entering the
		// trigger produces a contact message; only the disc should stun.
		GameObject ball = Box("Ball", 3, 0, 0.2f, 0.2f);
		ball.AddComponent<Rigidbody>().isKinematic = true;
		GameObject disc = Box("Disc", 3, 2, 0.2f, 0.2f, "Disc");
		disc.AddComponent<Rigidbody>().isKinematic = true;
		// Each object spends a frame outside the box before it is moved in, so the contact set
		// sees a new pair and sends OnTriggerEnter.
		Engine.Frame();
		ball.transform.position = Vector3.zero;
		Engine.Frame();
		Assert.Empty(fsm.events);
		disc.transform.position = Vector3.zero;
		Engine.Frame();
		Assert.Equal(new[] { "Disabled" }, fsm.events);
	}
	
	[Fact]
	public void PatrolWrapsToTheFirstWaypointPastTheEnd ()
	{
		Patrol patrol = new GameObject("Patrol").AddComponent<Patrol>();
		patrol.waypoints = new[] { new GameObject("A").transform, new GameObject("B").transform };
		// Index 1 is in range and selects B; index 2 is one past the end, and the next frame wraps
		// it to 0, selecting A.
		patrol.currentWaypointIndex = 1;
		Engine.Frame();
		Assert.Same(patrol.waypoints[1], patrol.currentWaypoint);
		patrol.currentWaypointIndex = 2;
		Engine.Frame();
		Assert.Equal(0, patrol.currentWaypointIndex);
		Assert.Same(patrol.waypoints[0], patrol.currentWaypoint);
	}
	
	[Fact]
	public void SpikesResetThePlayerAndForceMoveMovesAtItsSpeed ()
	{
		GameObject player = Player(0, 0);
		Box("Spike", 0, -0.6f, 1, 0.4f).AddComponent<Spike>().collider.isTrigger = true;
		Box("Moving Spike", 2, 0, 1, 1).AddComponent<MovingSpike>();
		// The player at the origin overlaps the Spike trigger from the first frame and is reset
		// once; at x 1.25 it touches the MovingSpike box and is reset again.
		Engine.Frame();
		Assert.Equal(1, player.GetComponent<ResetCounter>().resets);
		player.transform.position = new Vector3(1.25f, 0, 0);
		Engine.Frame();
		Assert.Equal(2, player.GetComponent<ResetCounter>().resets);
		
		// Starting at x -3 and moving at 2 per second, the pusher should reach x 1 after 2 s (-3 +
		// 2 × 2) and log Hit Player on the way.
		GameObject pusher = Box("Pusher", -3, 0, 0.5f, 0.5f);
		pusher.collider.isTrigger = true;
		pusher.AddComponent<Rigidbody>().isKinematic = true;
		pusher.AddComponent<ForceMove>().speed = new Vector3(2, 0, 0);
		Assert.Contains("Hit Player", Logged(() => Engine.Run(2)));
		Assert.Equal(1, pusher.transform.position.x, 3);
	}
	
	[Fact]
	public void MovingPlatformCarriesThePlayerWhileOnItAndDropsItOnLeaving ()
	{
		// In physics terms the platform is a CharacterController with radius 1 and the default
		// height 2, a 2 × 2 × 2 box moving right at 1 per second; the trigger child just above its
		// top detects a player standing on it.
		GameObject platform = new GameObject("Platform");
		platform.AddComponent<CharacterController>().radius = 1;
		MovingPlatformCharController mover = platform.AddComponent<MovingPlatformCharController>();
		mover.speed = 1;
		mover.direction = Vector3.right;
		GameObject trigger = Box("Trigger", 0, 1.25f, 2, 0.5f);
		trigger.collider.isTrigger = true;
		trigger.AddComponent<MovingPlatform>();
		trigger.transform.parent = ExampleLevel.Child(platform, "Top", Vector3.zero).transform;
		GameObject player = Player(0, 1.5f);
		// After 1 s both the platform and the player are at x 1, because the player is parented to
		// the platform and carried with it.
		Engine.Run(1);
		Assert.Same(platform.transform, player.transform.parent);
		Assert.Equal(1, platform.transform.position.x, 3);
		Assert.Equal(1, player.transform.position.x, 3);
		
		// Raised to y 4, the player is off the trigger and unparented; over the next second its x
		// stays at 1 while the platform keeps moving.
		player.transform.position = new Vector3(1, 4, 0);
		Engine.Frame();
		Assert.Null(player.transform.parent);
		Engine.Run(1);
		Assert.Equal(1, player.transform.position.x, 3);
	}
	
	[Fact]
	public void PauseMenuClickLoadsLevelSelect ()
	{
		// Both levels are registered so that LoadLevel("LevelSelect") finds index 1; a name
		// missing from the list gives -1, which only logs.
		Engine.AddLevel("Level 1", () => { });
		Engine.AddLevel("LevelSelect", () => { });
		MainCamera();
		Box("Menu Button", 2, 1, 1, 1).AddComponent<PauseMenu>();
		// A click over (0, 0) misses the button at (2, 1), so nothing loads and the level name
		// stays empty; a click over (2, 1) hits the button.
		Input.mousePosition = ScreenAt(0, 0);
		Click(0);
		Assert.Equal("", Application.loadedLevelName);
		Input.mousePosition = ScreenAt(2, 1);
		Click(0);
		Assert.Equal("LevelSelect", Application.loadedLevelName);
	}
	
	[Fact]
	public void PauseStopsTheFixedStepAndTheWaits ()
	{
		// The LevelManager gets a MusicPlayer-tagged object to find and may pause; the pusher
		// moves right at 1 per second with no collider, so its x shows whether movement advances.
		new GameObject("Music").tag = "MusicPlayer";
		LevelManager manager = new GameObject("Level Manager").AddComponent<LevelManager>();
		manager.canPause = true;
		GameObject pusher = new GameObject("Pusher");
		pusher.AddComponent<Rigidbody>().isKinematic = true;
		pusher.AddComponent<ForceMove>().speed = Vector3.right;
		Bot1 bot = BotOnBlock();
		Engine.Run(1);
		// Escape is pressed and the next frame applies the pause; for the following 5 s the pusher
		// must hold still and the bot must be unable to move.
		Press("escape");
		Engine.Frame();
		float paused = pusher.transform.position.x;
		Engine.Run(5);
		Assert.Equal(paused, pusher.transform.position.x);
		Assert.False(bot.canMove);
		
		// A second escape resumes play: within 2.5 s the pusher gains more than 2 units and the
		// bot, whose wait was held during the pause, can move again.
		Press("escape");
		Engine.Run(2.5f);
		Assert.True(pusher.transform.position.x > paused + 2);
		Assert.True(bot.canMove);
	}
}
