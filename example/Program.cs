// The host's part, as the engine would play it: ExampleLevel builds what the level's scene would
// hold, and Program loads it and plays about ten seconds of scripted input on the engine stand-in,
// printing what the scripts do.
using System;
using UnityEngine;

public static class ExampleLevel
{
	/// <summary>
	/// The tag decides how other code treats the box: LoPolyAStar's CanSee lets only objects tagged
	/// "Solid" block a line, so the floor, walls and block take "Solid" and the spike does not.
	/// </summary>
	public static GameObject Box (string name, Vector3 position, Vector3 size, string tag)
	{
		GameObject box = new GameObject(name);
		box.tag = tag;
		box.transform.position = position;
		box.AddComponent<BoxCollider>().size = size;
		return box;
	}
	
	/// <summary>
	/// The parent is set before localPosition because the parent setter keeps the child's world
	/// position; set the other way round, the offset would be taken as a world point and kept there
	/// rather than placed relative to the parent.
	/// </summary>
	public static GameObject Child (GameObject parent, string name, Vector3 localPosition)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}
	
	/// <summary>
	/// Clip names are stored in the order given, so each clip's index is its place in the list;
	/// Clip below turns an index back into its name.
	/// </summary>
	public static tk2dAnimatedSprite Sprite (GameObject go, params string[] clips)
	{
		tk2dAnimatedSprite sprite = go.AddComponent<tk2dAnimatedSprite>();
		sprite.anim = go.AddComponent<tk2dSpriteAnimation>();
		sprite.anim.clipNames = clips;
		return sprite;
	}
	
	/// <summary>
	/// A negative clipId reads as "none"; otherwise it indexes the names given to Sprite, so for
	/// the bot a clipId of 2 reads "lefthit".
	/// </summary>
	public static string Clip (tk2dAnimatedSprite sprite)
	{
		return sprite.clipId < 0 ? "none" : sprite.anim.clipNames[sprite.clipId];
	}
	
	/// <summary>
	/// Takes go and everything under it out of the scene, so Find and the frame loop never see it
	/// and only copies made by Instantiate take part in play; returning go lets a call be wrapped
	/// around the object being built.
	/// </summary>
	public static GameObject Prefab (GameObject go)
	{
		Engine.Prefab(go);
		return go;
	}
	
	/// <summary>
	/// A ground robot on a raised Solid block, patrolling between its ledges.
	/// </summary>
	public static Bot1 Bot (Vector3 position)
	{
		GameObject bot = Box("Bot1", position, new Vector3(0.6f, 0.6f, 1), "Enemy");
		bot.collider.isTrigger = true;
		bot.AddComponent<Rigidbody>().isKinematic = true;
		bot.AddComponent<AudioSource>();
		Bot1 bot1 = bot.AddComponent<Bot1>();
		bot1.patrolSpeed = 1;
		bot1.characterSprite = Sprite(bot, "left", "right", "lefthit", "righthit");
		bot1.spriteAnimation = bot1.characterSprite.anim;
		// The explosion is an empty object with no components, taken out of the scene.
		bot1.explosion = Prefab(new GameObject("Explosion"));
		return bot1;
	}
	
	public static GameObject DiscPrefab ()
	{
		GameObject disc = new GameObject("Disc");
		// Print looks a disc up by this tag; the prefab itself is out of the scene, so Print finds
		// a disc only while a copy is live and shows "disc held" otherwise.
		disc.tag = "Disc";
		disc.AddComponent<Rigidbody>().isKinematic = true;
		DiscFixedUpdate discScript = disc.AddComponent<DiscFixedUpdate>();
		discScript.speed = 8;
		discScript.reflectDistance = 0.3f;
		discScript.discModel = Child(disc, "Disc Model", Vector3.zero).transform;
		discScript.deadDisc = Child(disc, "Dead Disc", Vector3.zero);
		discScript.deadDisc.AddComponent<Rigidbody>().isKinematic = true;
		// The dead disc starts with its Renderer turned off.
		discScript.deadDisc.AddComponent<Renderer>().enabled = false;
		return Prefab(disc);
	}
	
	/// <summary>
	/// The hero as the Level Manager spawns it: a CharacterController, its controls and sprite, and
	/// the child "Disc Launcher" with its aim target and the disc.
	/// </summary>
	public static GameObject PlayerPrefab ()
	{
		GameObject player = new GameObject("Dman");
		player.tag = "Player";
		CharacterController controller = player.AddComponent<CharacterController>();
		controller.radius = 0.25f;
		controller.height = 1;
		New2DCharacterControls controls = player.AddComponent<New2DCharacterControls>();
		controls.runSpeed = 4;
		controls.accelertaion = 10;
		controls.decleration = 10;
		controls.gravity = 20;
		controls.terminalVelocity = 10;
		controls.jumpSpeed = 5;
		controls.controlType = "Mouse";
		// Each clip's index is its place here: "right" is 0, "idleright" 4, "jumpright" 8 and
		// "dead" 14; Print shows the name at whatever index the sprite holds.
		controls.characterSprite = Sprite(player, "right", "left", "rightdisc", "leftdisc", "idleright", "idleleft", "idlerightdisc", "idleleftdisc",
			"jumpright", "jumpleft", "jumprightdisc", "jumpleftdisc", "throwright", "throwleft", "dead", "deaddisc");
		GameObject crosshair = new GameObject("Crosshair");
		crosshair.AddComponent<Renderer>();
		crosshair.AddComponent<ControlRender>();
		controls.crosshire = Prefab(crosshair);
		
		// With Child's parent-then-local order, Vector3.zero puts the launcher, its aim target and
		// the marker at the player's own origin.
		GameObject launcher = Child(player, "Disc Launcher", Vector3.zero);
		launcher.tag = "DiscLauncher";
		ThrowDisc1 throwing = launcher.AddComponent<ThrowDisc1>();
		throwing.playerScript = controls;
		throwing.target = Child(launcher, "Aim Target", Vector3.zero);
		Child(throwing.target, "Marker", Vector3.zero).AddComponent<Renderer>();
		// throwing.disc holds the prefab's Transform; instantiating a component copies its whole
		// GameObject with its children, so a copy brings its own "Disc Model" and "Dead Disc".
		throwing.disc = DiscPrefab().transform;
		// Takes the player, launcher, aim target and marker out of the scene; the crosshair and
		// disc were taken out already, so none of these appear until copied.
		return Prefab(player);
	}
	
	public static void Build ()
	{
		// The floor's top is at y -0.5 (centre -1, height 1) and it spans x -15 to 15; the walls'
		// inner faces are at x -9.5 and 9.5; the block rests on the floor, its top at y 0,
		// spanning x 3 to 7.
		Box("Floor", new Vector3(0, -1, 0), new Vector3(30, 1, 1), "Solid");
		Box("Left Wall", new Vector3(-10, 4, 0), new Vector3(1, 10, 1), "Solid");
		Box("Right Wall", new Vector3(10, 4, 0), new Vector3(1, 10, 1), "Solid");
		Box("Block", new Vector3(5, -0.25f, 0), new Vector3(4, 0.5f, 1), "Solid");
		new GameObject("PlayerSpawnPoint").transform.position = new Vector3(-6, 0, 0);
		
		// With no rotation the camera at z -10 faces along +z toward the z = 0 plane where the
		// level is built.
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<PlayMakerFSM>();
		
		GameObject timer = new GameObject("Timer");
		timer.tag = "Timer";
		TrackTime trackTime = timer.AddComponent<TrackTime>();
		trackTime.minutesText = Child(timer, "Minutes", Vector3.zero).AddComponent<TextMesh>();
		trackTime.secondsText = Child(timer, "Seconds", Vector3.zero).AddComponent<TextMesh>();
		trackTime.millisecondsText = Child(timer, "Milliseconds", Vector3.zero).AddComponent<TextMesh>();
		new GameObject("Disc Icon").tag = "DiscIcon";
		
		GameObject astar = new GameObject("Astar");
		astar.tag = "Astar";
		astar.AddComponent<LoPolyAStar>();
		// All three nodes sit at y 3, above the block's top at 0 and below the walls' tops at 9,
		// so no Solid box lies on a line between any two of them and CanSee links every pair.
		Child(astar, "Node", new Vector3(-6, 3, 0));
		Child(astar, "Node", new Vector3(0, 3, 0));
		Child(astar, "Node", new Vector3(6, 3, 0));
		
		// At y 0.3 the 0.6-high bot has its bottom at 0, the top of the block, and x 5 is the
		// block's middle, its ledges at x 3 and 7.
		Bot(new Vector3(5, 0.3f, 0));
		// The spike spans x -9 to -8 and y -0.5 to -0.1, resting on the floor between the left
		// wall and the spawn point at x -6.
		Box("Spike", new Vector3(-8.5f, -0.3f, 0), new Vector3(1, 0.4f, 1), "Untagged").AddComponent<Spike>().collider.isTrigger = true;
		
		GameObject manager = new GameObject("Level Manager");
		manager.tag = "LevelManager";
		LevelManager levelManager = manager.AddComponent<LevelManager>();
		levelManager.canPause = true;
		// Both dManPrefab and musicPlayer point at objects outside the scene, so the level starts
		// with no player or music object in play.
		levelManager.dManPrefab = PlayerPrefab();
		GameObject music = new GameObject("Music Player");
		music.tag = "MusicPlayer";
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicPlayer>();
		levelManager.musicPlayer = Prefab(music);
	}
}

public static class Program
{
	public static void Main ()
	{
		// Starts from a known state: time 0, no input held, an 800 by 600 screen and Random seeded
		// with 0, so random values repeat from run to run.
		Engine.Reset();
		Engine.AddLevel("Level 1", ExampleLevel.Build);
		Application.LoadLevel(0);
		// This frame ends with LoadPending, which runs Build for a requested level; the scripts
		// Build adds get Awake and Start at the start of the loop's first frame.
		Engine.Frame();
		
		// Each frame is 0.02 s at time scale 1, so 500 frames make 10 s and frame 100 falls at 2
		// s.
		for(int frame = 1; frame <= 500; frame++)
		{
			if(frame == 100)
				Input.SetAxis("Horizontal", 1);
			if(frame == 150)
			{
				Input.SetAxis("Horizontal", 0);
				Input.SetButton("Jump", true);
			}
			// Jump is held for 20 frames, 0.4 s.
			if(frame == 170)
				Input.SetButton("Jump", false);
			if(frame == 230)
			{
				// Aims at the top of the robot on the block, so that the disc bounces back over the
				// player's head: the screen is 800 by 600 pixels over 10 units.
				Input.mousePosition = new Vector3(628, 333, 0);
				Input.SetMouseButton(0, true);
			}
			// The left button is held for two frames, so it counts as pressed only on frame 230.
			if(frame == 232)
				Input.SetMouseButton(0, false);
			if(frame == 300)
				Input.SetMouseButton(1, true);
			if(frame == 302)
				Input.SetMouseButton(1, false);
			if(frame == 350)
				Input.SetAxis("Horizontal", -1);
			
			Engine.Frame();
			// Every 50th frame is a whole second, so frame / 50 prints 1 to 10.
			if(frame % 50 == 0)
				Print(frame / 50);
		}
		
		Console.WriteLine("Lumos events:");
		// Each event pairs a name with an optional value; a null value prints the name alone, any
		// other prints with two decimals.
		foreach((string name, float? value) in Lumos.events)
			Console.WriteLine("  " + name + (value == null ? "" : " " + value.Value.ToString("0.00")));
	}
	
	static void Print (int second)
	{
		// Prefabs are out of the scene, so these lookups see only live objects: player stays null,
		// and its part of the line is left out, until a copy is spawned.
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		GameObject disc = GameObject.FindGameObjectWithTag("Disc");
		GameObject bot = GameObject.Find("Bot1");
		GameObject timer = GameObject.Find("Timer");
		string line = "t=" + second + "s";
		if(player != null)
			line += " player (" + player.transform.position.x.ToString("0.00") + ", " + player.transform.position.y.ToString("0.00") + ") clip "
				+ ExampleLevel.Clip(player.GetComponent<tk2dAnimatedSprite>());
		line += disc == null ? " | disc held" : " | disc " + disc.GetComponent<DiscFixedUpdate>().state + " at (" + disc.transform.position.x.ToString("0.00") + ", " + disc.transform.position.y.ToString("0.00") + ")";
		if(bot != null)
		{
			Bot1 bot1 = bot.GetComponent<Bot1>();
			// " (still)" is added only when the bot's canMove is false; only its x position is
			// printed.
			line += " | bot " + bot1.state + (bot1.canMove ? "" : " (still)") + " at " + bot.transform.position.x.ToString("0.00");
		}
		TrackTime time = timer.GetComponent<TrackTime>();
		Console.WriteLine(line + " | timer " + time.minutesText.text + ":" + time.secondsText.text + ":" + time.millisecondsText.text);
	}
}
