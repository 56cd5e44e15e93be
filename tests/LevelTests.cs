/*
 * Unity scene tests for the cursor and render flags, CheckIfLeftOrRight, the level managers, the
 * timer, the level select, the menu and the settings scripts. The tests build objects directly or
 * register scenes with Engine.AddLevel, advance time with Engine.Frame or Engine.Run, and drive
 * keys, buttons and the mouse through Input and the Press helper. They then assert on component
 * fields, PlayerPrefs, Application.loadedLevel and the events gathered in Lumos.events. A scene
 * load replaces that scene's objects, so after a load the tests look the LevelManager up again by
 * tag and give it a frame before calling it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The pointer and render flags, CheckIfLeftOrRight, levels, menus and settings, and the rules
/// they rest on.
/// </summary>
public class LevelTests : SceneTest
{
	/// <summary>
	/// Builds a MusicPlayer-tagged object with an AudioSource and a MusicPlayer and turns it into a
	/// prefab. The tests count MusicPlayer-tagged objects later to check that only one is left
	/// after a load.
	/// </summary>
	static GameObject Music ()
	{
		GameObject music = new GameObject("Music");
		music.tag = "MusicPlayer";
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicPlayer>();
		return ExampleLevel.Prefab(music);
	}
	
	/// <summary>
	/// Builds a manager with one scene before the first level, one after the last, and pausing
	/// allowed. It also gets prefabs for the three characters and the music player. The level
	/// select test overrides scenesBeforeFisrtLevel and spawnPlayer afterwards.
	/// </summary>
	static LevelManager Manager ()
	{
		GameObject go = new GameObject("Level Manager");
		go.tag = "LevelManager";
		LevelManager manager = go.AddComponent<LevelManager>();
		manager.scenesBeforeFisrtLevel = 1;
		manager.scenesAfterLastLevel = 1;
		manager.canPause = true;
		manager.dManPrefab = ExampleLevel.Prefab(new GameObject("Dman"));
		manager.guyPrefab = ExampleLevel.Prefab(new GameObject("Guy"));
		manager.tomPrefab = ExampleLevel.Prefab(new GameObject("Tom"));
		manager.musicPlayer = Music();
		return manager;
	}
	
	/// <summary>
	/// Six scenes, each with a Level Manager: one before the first level and one after the last, so
	/// four levels; the given scene is loaded and started.
	/// </summary>
	static LevelManager Levels (int scene)
	{
		// The lambda runs when its scene loads, so every load brings a new manager in place of the
		// previous scene's one.
		for(int i = 0; i < 6; i++)
			Engine.AddLevel("Scene " + i, () => Manager());
		Application.LoadLevel(scene);
		// The two frames let the loaded scene's manager start, spawning the character and the
		// music, before it is looked up; the callers assert on the spawn right away.
		Engine.Frame();
		Engine.Frame();
		return GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>();
	}
	
	/// <summary>
	/// A bare TextMesh that the timer and the level select write their digits into.
	/// </summary>
	static TextMesh Text ()
	{
		return new GameObject("Text").AddComponent<TextMesh>();
	}
	
	/// <summary>
	/// HideMouse hides the system cursor and DontRenderOnPlay disables the renderer on the first
	/// frame. CustomMouseCursor hides the cursor again after it is turned back on.
	/// </summary>
	[Fact]
	public void CursorFollowsTheMouseAndRenderFlagsFollowTheDisc ()
	{
		MainCamera();
		GameObject host = new GameObject("Host");
		host.AddComponent<HideMouse>();
		Renderer editorOnly = host.AddComponent<Renderer>();
		host.AddComponent<DontRenderOnPlay>();
		Engine.Frame();
		Assert.False(Screen.showCursor);
		Assert.False(editorOnly.enabled);
		
		Screen.showCursor = true;
		GameObject cursor = new GameObject("Cursor");
		host.AddComponent<CustomMouseCursor>().customCursor = cursor;
		Input.mousePosition = ScreenAt(1, 2);
		Engine.Frame();
		// The mouse sits at the screen point for world (1, 2), and the cursor object is expected
		// there with z = -15.
		Assert.Equal(new Vector3(1, 2, -15), cursor.transform.position);
		Assert.False(Screen.showCursor);
		
		ControlRender render = host.AddComponent<ControlRender>();
		// DontRender and Render set and clear discisshot1 at once, with no frame in between.
		host.SendMessage("DontRender");
		Assert.True(render.discisshot1);
		host.SendMessage("Render");
		Assert.False(render.discisshot1);
	}
	
	/// <summary>
	/// The enemy stands at the origin, so a player at x = -2 is on its left and one at x = 3 is on
	/// its right. Only one of the two flags is set at a time.
	/// </summary>
	[Fact]
	public void CheckIfLeftOrRightFlagsThePlayersSideAndHandsOnTheStun ()
	{
		GameObject player = Player(-2, 0);
		GameObject enemy = new GameObject("Enemy");
		CheckIfLeftOrRight check = enemy.AddComponent<CheckIfLeftOrRight>();
		check.FSM = enemy.AddComponent<PlayMakerFSM>();
		Engine.Frame();
		Assert.True(check.left && !check.right);
		
		player.transform.position = new Vector3(3, 0, 0);
		Engine.Frame();
		Assert.True(check.right && !check.left);
		
		// Disable forwards a single "Disabled" event to the FSM held in check.FSM.
		enemy.SendMessage("Disable");
		Assert.Equal(new[] { "Disabled" }, check.FSM.events);
	}
	
	[Fact]
	public void LevelManagerSpawnsTheSavedCharacterKeepsTheMusicAndAnswersItsKeys ()
	{
		// The saved choice decides which prefab is spawned: "Guy" gives Guy(Clone) and no
		// Dman(Clone).
		PlayerPrefs.SetString("SelectedCharacter", "Guy");
		LevelManager manager = Levels(2);
		Assert.NotNull(GameObject.Find("Guy(Clone)"));
		Assert.Null(GameObject.Find("Dman(Clone)"));
		AudioSource music = GameObject.FindWithTag("MusicPlayer").audio;
		Assert.True(music.isPlaying);
		
		// Each escape toggles the pause: timeScale goes to 0 and then back to 1.
		Press("escape");
		Engine.Frame();
		Assert.True(manager.isPaused);
		Assert.Equal(0, Time.timeScale);
		Press("escape");
		Engine.Frame();
		Assert.False(manager.isPaused);
		Assert.Equal(1, Time.timeScale);
		
		// Hold L and press N: the next scene loads and its level is unlocked.
		Input.SetKey("l", true);
		Press("n");
		Input.SetKey("l", false);
		Engine.Frame();
		// Skipping from scene 2 loads scene 3 and sets the unlock count to 2.
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("levelsUnlocked"));
		// The same AudioSource is still there after the load, and it is the only
		// MusicPlayer-tagged object.
		Assert.Same(music, GameObject.FindGameObjectsWithTag("MusicPlayer").Single().audio);
		
		// Pressing and releasing Reset reloads the current scene, so the index stays 3. The reload
		// is logged as "Restarted Level".
		Input.SetButton("Reset", true);
		Engine.Frame();
		Input.SetButton("Reset", false);
		Engine.Frame();
		Assert.Equal(3, Application.loadedLevel);
		
		// The y key starts a new game: scene 2 loads, the unlock count drops to 0 and the saved
		// character is cleared, so Dman(Clone) is spawned.
		Press("y");
		Engine.Frame();
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("levelsUnlocked"));
		Assert.Equal("", PlayerPrefs.GetString("SelectedCharacter"));
		Assert.NotNull(GameObject.Find("Dman(Clone)"));
		// Only the skip and the Reset logged events; the y press added none.
		Assert.Equal(new[] { "SkippedLevel", "Restarted Level" }, Lumos.events.Select(e => e.name));
	}
	
	[Fact]
	public void UnlockCountOnlyRisesWhileTheNextSceneIsALevel ()
	{
		// Moving on from scene 2 reaches scene 3 and raises the unlock count to 2.
		LevelManager manager = Levels(2);
		manager.LoadNextLevel();
		Engine.Frame();
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("levelsUnlocked"));
		
		// With the count raised to 3 by hand, moving from scene 3 to scene 4 leaves it at 3
		// instead of setting it lower.
		PlayerPrefs.SetInt("levelsUnlocked", 3);
		// The load replaced the manager, so the new one is looked up and given a frame before its
		// LoadNextLevel is called.
		manager = GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>();
		Engine.Frame();
		manager.LoadNextLevel();
		Engine.Frame();
		Assert.Equal(3, PlayerPrefs.GetInt("levelsUnlocked"));
		
		// From the last level the next scene is not a level, so nothing more unlocks.
		manager = GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>();
		Engine.Frame();
		manager.LoadNextLevel();
		Engine.Frame();
		Assert.Equal(5, Application.loadedLevel);
		Assert.Equal(3, PlayerPrefs.GetInt("levelsUnlocked"));
		// Each of the three LoadNextLevel calls logs one "Level Complete", the one into the scene
		// after the last level included.
		Assert.Equal(3, Lumos.events.Count(e => e.name == "Level Complete"));
	}
	
	[Fact]
	public void LatestAndSelectedLevelsComeFromTheUnlockCount ()
	{
		LevelManager manager = Levels(0);
		PlayerPrefs.SetInt("levelsUnlocked", 2);
		Engine.Frame();
		// With two levels unlocked, LoadLatestLevel lands in scene 3.
		manager.LoadLatestLevel();
		Engine.Frame();
		Assert.Equal(3, Application.loadedLevel);
		
		manager = GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>();
		Engine.Frame();
		// Selection 4 is refused and the scene stays at 3, while selection 3 loads scene 4.
		manager.LoadLevelSelection(4);
		Engine.Frame();
		Assert.Equal(3, Application.loadedLevel);
		manager.LoadLevelSelection(3);
		Engine.Frame();
		Assert.Equal(4, Application.loadedLevel);
		
		// An unlock count beyond the levels starts a new game.
		PlayerPrefs.SetInt("levelsUnlocked", 9);
		manager = GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>();
		Engine.Frame();
		manager.LoadLatestLevel();
		Engine.Frame();
		// An out-of-range count sends LoadLatestLevel to scene 2 and resets the count to 0, the
		// same result as the y key in the earlier test.
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("levelsUnlocked"));
	}
	
	[Fact]
	public void LevelStartedWithoutTheDiscKeepsThrowingOffAndUnPauseResumes ()
	{
		Engine.AddLevel("Level 1", () =>
		{
			ExampleLevel.Build();
			// stratWithDisc is cleared inside the builder, so it is already false when the level
			// starts.
			GameObject.Find("Level Manager").GetComponent<LevelManager>().stratWithDisc = false;
		});
		Application.LoadLevel(0);
		// At 2.5 s the start-up wait is over, yet the player still can't throw or play the throw
		// animation.
		Engine.Run(2.5f);
		New2DCharacterControls player = GameObject.FindWithTag("Player").GetComponent<New2DCharacterControls>();
		Assert.False(player.throwingScript.canThrowDisc);
		Assert.False(player.canPlayThrowAnimation);
		
		Press("escape");
		Engine.Frame();
		Assert.False(player.canControl);
		// UnPause, sent directly and without a frame, gives control back and restores timeScale 1.
		GameObject.Find("Level Manager").SendMessage("UnPause");
		Assert.True(player.canControl);
		Assert.Equal(1, Time.timeScale);
	}
	
	[Fact]
	public void LevelManagerOldPausesAndRecordsTheSceneCompleted ()
	{
		Engine.AddLevel("Menu", () => { });
		Engine.AddLevel("Level 1", () => { });
		Engine.AddLevel("Level 2", () => { });
		Application.LoadLevel(1);
		Engine.Frame();
		LevelManagerOld manager = new GameObject("Old").AddComponent<LevelManagerOld>();
		// The first escape comes before playerScript is set, so pausing also works without a
		// player.
		Press("escape");
		Assert.True(manager.isPaused);
		Press("escape");
		GameObject player = new GameObject("Player");
		manager.playerScript = player.AddComponent<New2DCharacterControls>();
		manager.playerScript.enabled = false;
		Press("escape");
		// Once the player is assigned, pausing stops time and takes control away; the next escape
		// gives control back.
		Engine.Frame();
		Assert.Equal(0, Time.timeScale);
		Assert.False(manager.playerScript.canControl);
		Press("escape");
		Engine.Frame();
		Assert.True(manager.playerScript.canControl);
		
		// From scene 1, LoadNextLevel loads scene 2 and stores 1 in LevelsCompleted.
		manager.LoadNextLevel();
		Engine.Frame();
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelsCompleted"));
		// Unity's overloaded == reports destroyed objects as null. The manager surviving the load
		// and the player being destroyed are therefore checked with == rather than Assert.Null.
		Assert.True(manager != null);
		Assert.True(player == null);
	}
	
	/// <summary>
	/// Sets up one empty level, a DiscIcon-tagged object that stays active unless a test turns it
	/// off, and three TextMesh outputs for the timer.
	/// </summary>
	static TrackTime Timer ()
	{
		Engine.AddLevel("Level 1", () => { });
		Application.LoadLevel(0);
		Engine.Frame();
		new GameObject("Disc Icon").tag = "DiscIcon";
		TrackTime timer = new GameObject("Timer").AddComponent<TrackTime>();
		timer.minutesText = Text();
		timer.secondsText = Text();
		timer.millisecondsText = Text();
		return timer;
	}
	
	[Fact]
	public void TrackTimeCountsFromTimerAndSavesTheFirstTimeWithTheDisc ()
	{
		TrackTime timer = Timer();
		Engine.Run(1);
		// Without the Timer message, a full second passes and nothing is counted.
		Assert.Equal(0, timer.totalTime);
		
		timer.SendMessage("Timer");
		timer.totalTime = 75.36f;
		Engine.Frame();
		// The Timer message starts the count, and the frame adds its step. The expected 75.38 s
		// shows as minutes 01, seconds 15 and hundredths 38.
		Assert.Equal("01 15 38", timer.minutesText.text + " " + timer.secondsText.text + " " + timer.millisecondsText.text);
		
		timer.totalTime = 42.3456f;
		// SaveTime rounds 42.3456 to 42.35, stores it as the best time and writes it back into
		// totalTime. The Lumos event keeps the raw 42.3456. The active DiscIcon sets the
		// finished-with-disc flag.
		timer.SendMessage("SaveTime");
		Engine.Run(1);
		Assert.Equal(42.35f, PlayerPrefs.GetFloat("Level 1 Best Time"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level 1 Finished With Disc"));
		Assert.Equal(42.3456f, Lumos.events.Single().value);
		// totalTime is unchanged after Run(1), so counting stops once the time is saved.
		Assert.Equal(42.35f, timer.totalTime);
	}
	
	[Fact]
	public void OnlyAFasterTimeReplacesTheBestAndTheDiscFlagIsNeverCleared ()
	{
		PlayerPrefs.SetFloat("Level 1 Best Time", 50);
		TrackTime timer = Timer();
		Engine.Frame();
		// With the DiscIcon inactive, saving doesn't set the disc flag.
		GameObject.FindWithTag("DiscIcon").active = false;
		timer.totalTime = 60;
		timer.SendMessage("SaveTime");
		// 60 is slower than the stored 50, so the best time stays at 50.
		Assert.Equal(50, PlayerPrefs.GetFloat("Level 1 Best Time"));
		Assert.Equal(0, PlayerPrefs.GetInt("Level 1 Finished With Disc"));
		
		PlayerPrefs.SetInt("Level 1 Finished With Disc", 1);
		timer.totalTime = 49.994f;
		timer.SendMessage("SaveTime");
		// 49.994 rounds to 49.99, which beats 50 and replaces it. The disc flag set by hand stays
		// 1 even though the icon is inactive.
		Assert.Equal(49.99f, PlayerPrefs.GetFloat("Level 1 Best Time"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level 1 Finished With Disc"));
	}
	
	[Fact]
	public void LevelSelectTotalsTimesMovesUnlocksAndEntersOnlyUnlockedLevels ()
	{
		PlayerPrefs.SetFloat("One Best Time", 75.25f);
		PlayerPrefs.SetFloat("Two Best Time", 3650.25f);
		// An unlock count of 1 leaves only the first of the three items unlocked.
		PlayerPrefs.SetInt("levelsUnlocked", 1);
		GameObject[] items = new GameObject[3];
		for(int i = 0; i < 3; i++)
		{
			items[i] = new GameObject("Item");
			LevelMenuItem item = items[i].AddComponent<LevelMenuItem>();
			item.levelName = new[] { "One", "Two", "Three" }[i];
			item.levelLockedTumbnail = new GameObject("Lock");
			items[i].AddComponent<PlayMakerFSM>();
		}
		for(int i = 0; i < 4; i++)
			Engine.AddLevel("Scene " + i, () => { });
		LevelSelect select = new GameObject("Level Select").AddComponent<LevelSelect>();
		select.levelsArray = items;
		select.levelManger = Manager();
		// No scenes come before the first level here, and no player is spawned in this menu scene.
		select.levelManger.scenesBeforeFisrtLevel = 0;
		select.levelManger.spawnPlayer = false;
		select.levelText = Text();
		select.levelMinutesText = Text();
		select.levelSecondsText = Text();
		select.levelMillisecondsText = Text();
		select.totalHoursText = Text();
		select.totalMinutesText = Text();
		select.totalSecondsText = Text();
		select.totalMillisecondsText = Text();
		select.levelPreviewLock = new GameObject("Preview Lock");
		select.highLightArrow = new GameObject("Arrow").AddComponent<tk2dSprite>();
		select.startButton = new GameObject("Start");
		GameObject label = ExampleLevel.Child(select.startButton, "Label", Vector3.zero);
		LevelPreview preview = new GameObject("Preview").AddComponent<LevelPreview>();
		preview.sprite = preview.gameObject.AddComponent<tk2dAnimatedSprite>();
		preview.frameNumber = 2;
		Engine.Frame();
		Engine.Frame();
		// The total is 75.25 + 3650.25 = 3725.5 s, which is 1 h, 2 min and 5.5 s and shows as "01
		// 02 05 50". Level One alone, 75.25 s, shows as "01 15 25".
		Assert.Equal("01 02 05 50", select.totalHoursText.text + " " + select.totalMinutesText.text + " " + select.totalSecondsText.text + " " + select.totalMillisecondsText.text);
		Assert.Equal("One 01 15 25", select.levelText.text + " " + select.levelMinutesText.text + " " + select.levelSecondsText.text + " " + select.levelMillisecondsText.text);
		Assert.Equal(new[] { false, true, true }, items.Select(i => i.GetComponent<LevelMenuItem>().locked));
		Assert.True(select.startButton.active && label.active && !select.levelPreviewLock.active);
		Assert.False(items[0].GetComponent<LevelMenuItem>().levelLockedTumbnail.active);
		// The preview's frameNumber of 2 is copied to its sprite's frame.
		Assert.Equal(2, preview.sprite.frame);
		
		// "d" and "right" each move the selection one item, from One to Three, and each sends
		// "Move" to the item FSMs. The selected item is scaled to 5 and the others stay at 3.
		Press("d");
		Press("right");
		Engine.Frame();
		Assert.Equal("Three -- -- --", select.levelText.text + " " + select.levelMinutesText.text + " " + select.levelSecondsText.text + " " + select.levelMillisecondsText.text);
		Assert.Equal(new[] { "Move", "Move" }, items[0].GetComponent<PlayMakerFSM>().events);
		Assert.Equal(new[] { 3f, 3f, 5f }, items.Select(i => i.GetComponent<LevelMenuItem>().scale));
		// Three has no time and is locked, so the lock preview shows while the start button and
		// its label hide.
		Assert.True(select.levelPreviewLock.active && !select.startButton.active && !label.active);
		
		// Return on a locked item loads nothing.
		Press("return");
		Engine.Frame();
		Assert.Equal(0, Application.loadedLevel);
		// "c" sets One's best time to 0 even though Three is selected.
		Press("c");
		Assert.Equal(0, PlayerPrefs.GetFloat("One Best Time"));
		Press("left");
		Press("a");
		// Back on One through "left" and "a", Return loads scene 1.
		Press("return");
		Engine.Frame();
		Assert.Equal(1, Application.loadedLevel);
	}
	
	[Fact]
	public void MenuShowsTheScreenItsStateNamesAndCutscenesSkipOnReturn ()
	{
		Engine.AddLevel("Cutscene", () => new GameObject("Skip").AddComponent<SkipCutscene>());
		Engine.AddLevel("Level 1", () => { });
		Application.LoadLevel(0);
		Engine.Frame();
		MenuManger menu = new GameObject("Menu").AddComponent<MenuManger>();
		menu.mainMenu = new GameObject("Main");
		menu.levelSelect = new GameObject("Levels");
		menu.characterSelect = new GameObject("Characters");
		Engine.Frame();
		// The default state shows only the main menu and "CharacteSelect" shows only the character
		// select. An unknown state changes nothing.
		Assert.True(menu.mainMenu.active && !menu.levelSelect.active && !menu.characterSelect.active);
		menu.state = "CharacteSelect";
		Engine.Frame();
		Assert.True(!menu.mainMenu.active && !menu.levelSelect.active && menu.characterSelect.active);
		menu.state = "Other";
		Engine.Frame();
		Assert.True(menu.characterSelect.active);
		
		// Return in the cutscene scene loads the next scene, index 1.
		Press("return");
		Assert.Equal(1, Application.loadedLevel);
	}
	
	[Fact]
	public void SettingsScriptsApplyAndTheMusicSurvivesLoads ()
	{
		// The Menu scene wipes PlayerPrefs and instantiates its own music player.
		Engine.AddLevel("Menu", () =>
		{
			new GameObject("Wipe").AddComponent<DeletePlayerPrefs>();
			Object.Instantiate(Music(), Vector3.zero, Quaternion.identity);
		});
		// This music object exists before any scene loads, so the test can check whether it
		// outlives one.
		GameObject music = Object.Instantiate(Music(), Vector3.zero, Quaternion.identity) as GameObject;
		QualitySettings.names = new[] { "Low", "Medium", "High" };
		GameObject settings = new GameObject("Settings");
		ChangeQualitySettings quality = settings.AddComponent<ChangeQualitySettings>();
		settings.AddComponent<SetTargetFrameRate>().frameRate = 30;
		Engine.Frame();
		Assert.Equal(QualitySettings.names, quality.qualitySettingNames);
		// vSync is turned off and the target frame rate is set to 30.
		Assert.Equal(0, QualitySettings.vSyncCount);
		Assert.Equal(30, Application.targetFrameRate);
		// Number keys are one-based: "3" selects quality level 2 and "2" selects level 1.
		Press("3");
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Press("2");
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		
		PlayerPrefs.SetInt("levelsUnlocked", 3);
		// Loading Menu destroys the settings object but keeps the earlier music playing. The
		// scene's own music instance doesn't leave a second MusicPlayer, and DeletePlayerPrefs
		// brings the unlock count back to 0.
		Application.LoadLevel(0);
		Engine.Frame();
		Engine.Frame();
		Assert.True(music != null && music.audio.isPlaying);
		Assert.Single(GameObject.FindGameObjectsWithTag("MusicPlayer"));
		Assert.True(settings == null);
		Assert.Equal(0, PlayerPrefs.GetInt("levelsUnlocked"));
		
		GameObject tiles = new GameObject("Tiles");
		NumberedSpriteStates states = tiles.AddComponent<NumberedSpriteStates>();
		states.sprite = tiles.AddComponent<tk2dSprite>();
		states.sprite.spriteNames = new[] { "blank", "rock/0", "rock/1" };
		states.spriteSheetName = "rock";
		// Tile 2 is out of range for the "rock" sheet, which has only rock/0 and rock/1, so it is
		// brought back to 0. A frame later the sprite shows rock/0, which is id 1 because "blank"
		// holds id 0.
		states.tileNumber = 2;
		Engine.Frame();
		Assert.Equal(0, states.tileNumber);
		Engine.Frame();
		Assert.Equal(1, states.sprite.spriteId);
		Assert.Equal("rock/0", states.spriteName);
		
		GameObject line = new GameObject("Line");
		m lineScript = line.AddComponent<m>();
		line.AddComponent<LineRenderer>();
		lineScript.sourceA = new GameObject("A").transform;
		lineScript.sourceB = new GameObject("B").transform;
		lineScript.sourceB.position = new Vector3(2, 3, 0);
		Engine.Frame();
		Assert.Equal(new Vector3(2, 3, 0), line.GetComponent<LineRenderer>().GetPosition(1));
	}
}
