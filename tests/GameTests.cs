// What the game does, each played through the example's scenes on the stand-in's host side,
// then the rules they rest on. The stand-in's state is shared, so the tests run one at a time.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Each key gets one frame held and one frame released in Tap, so entering this whole sequence
	/// takes 20 frames.
	/// </summary>
	static readonly KeyCode[] Konami = { KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.B, KeyCode.A };

	/// <summary>
	/// xUnit builds a new instance for every test, so this runs before each one: the shared state
	/// is reset first and the scenes are added afterwards. Tests are not parallelised, so one test
	/// never sees another's state.
	/// </summary>
	public GameTests()
	{
		Host.Reset();
		Scenes.Add();
	}

	/// <summary>
	/// Unity's FindObjectOfType returns null when nothing matches, which is what the Assert.Null
	/// checks rely on after a menu closes or an object is destroyed.
	/// </summary>
	static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
	static GameObject Find(string name) => GameObject.Find(name);
	/// <summary>
	/// SceneManager.LoadScene only records the next scene, so this name changes once the frame
	/// ends, not at the call.
	/// </summary>
	static string Scene => SceneManager.GetActiveScene().name;
	static Vector3 Player => Find("Player").transform.position;
	static string PlayerState => Host.State(Find<PlayerControls>().animControl);
	/// <summary>
	/// Reads 1 while the ring is shown, 0 once rune mode is off, and 0.4 when a lock is refused.
	/// </summary>
	static float RingAlpha => Find<RuneController>().runeSprite.color.a;
	/// <summary>
	/// Matches a whole log line such as "sound: gold" exactly, not a prefix.
	/// </summary>
	static bool Said(string line) => Host.Log.Contains(line);

	/// <summary>
	/// The pointer moves before the click so the click lands there. The one frame after it lets any
	/// reaction finish before the caller asserts, including a scene load asked for during that
	/// frame.
	/// </summary>
	static void Click(float x, float y)
	{
		Host.Mouse(x, y);
		Host.Click();
		Host.Run(1);
	}

	/// <summary>
	/// A press and its release fall in separate frames, so each key is seen as pressed and then as
	/// released; n keys take 2n frames.
	/// </summary>
	static void Tap(params KeyCode[] keys)
	{
		foreach (KeyCode key in keys)
		{
			Host.Press(key);
			Host.Run(1);
			Host.Release(key);
			Host.Run(1);
		}
	}

	/// <summary>
	/// The extra frame after the release lets the release be seen before the caller checks the
	/// position.
	/// </summary>
	static void Walk(KeyCode key, int frames)
	{
		Host.Press(key);
		Host.Run(frames);
		Host.Release(key);
		Host.Run(1);
	}

	// The level, with the player landed on the floor at x -1; sounds are on unless a test set them, as the title's options do.
	static void Level(string name = "Intro 1")
	{
		// A test that has already set Sounds to 0 keeps it.
		if (!PlayerPrefs.HasKey("Sounds")) PlayerPrefs.SetInt("Sounds", 1);
		Host.LoadScene(name);
		// Forty frames are enough to fall and land: the fall test still sees "Fall" at frame 5 and
		// finds the player on the floor by frame 40.
		Host.Run(40);
	}

	// Rune mode on, the ring over the four blocks, one turn, rune mode off.
	static void TurnRing()
	{
		Tap(KeyCode.Space);
		Host.Mouse(2, 3);
		// The 60-frame waits let the ring travel to (2, 3), finish its turn and fade out.
		Host.Run(60);
		Click(2, 3);
		Host.Run(60);
		Tap(KeyCode.Space);
		Host.Run(60);
	}

	static void Finish()
	{
		// Spawns the level's finish menu directly, so a test can finish without walking to the
		// end.
		GameObject menu = Find<PlayerControls>().finishMenu;
		Object.Instantiate(menu, menu.transform.position, Quaternion.identity);
		Host.Run(1);
	}

	static void DebugMode(string scene)
	{
		// Both Konami tests show the Splash scene for one frame before the scene where the code is
		// entered.
		Host.LoadScene("Splash");
		Host.Run(1);
		Host.LoadScene(scene);
		Tap(Konami);
		Host.Run(2);
	}

	[Fact]
	public void SplashTurnsWithItsSoundsThenLoadsTheTitle()
	{
		Host.LoadScene("Splash");
		Host.Run(1);
		Assert.False(Cursor.visible);
		Host.Run(200);
		// Skip(1) leaves out the log's first entry and compares the rest in order: three turns,
		// the gling, then the title load.
		Assert.Equal(new[] { "sound: splash turn 1", "sound: splash turn 2", "sound: splash turn 3", "sound: gling", "scene: Title" }, Host.Log.Skip(1));
	}

	[Fact]
	public void TitleFadesInItsLogoAndItsButtonOpensTheOptions()
	{
		Host.LoadScene("Title");
		Host.Run(20);
		// After 20 frames the logo is opaque and the fade has turned itself off.
		Assert.Equal(1, Find("Logo").GetComponent<SpriteRenderer>().color.a);
		Assert.False(Find<TitleFade>().enabled);
		Assert.True(Find<TitleMenu>().optionsCheck.isActive);
		Click(-3, 0);
		Host.Run(20);
		Assert.Equal(1, Find<TitleMenu>().state);
		Assert.Equal(1, Find<OptionsMenu>().state);
		Assert.True(Find<OptionsMenu>().backCheck.isActive);
	}

	[Fact]
	public void OptionsFlipMusicAndSoundsAndBackOrEscapeReturnToTheTitle()
	{
		Host.LoadScene("Title");
		Host.Run(20);
		Click(-3, 0);
		Host.Run(20);
		OptionsMenu options = Find<OptionsMenu>();
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Click(2.5f, 1);
		Click(2.5f, 0);
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.Equal(0, PlayerPrefs.GetInt("Sounds"));
		Assert.Same(options.musicOff, options.musicSprite.sprite);
		Click(2.5f, 0);
		Assert.Equal(1, PlayerPrefs.GetInt("Sounds"));
		Assert.Same(options.soundsOn, options.soundsSprite.sprite);
		Click(2.5f, -1);
		Assert.Equal(2, options.state);
		Assert.Equal(2, Find<TitleMenu>().state);
		Host.Run(20);
		Assert.True(Find<TitleMenu>().optionsCheck.isActive);
		Click(-3, 0);
		Host.Run(20);
		Tap(KeyCode.Escape);
		Assert.Equal(2, options.state);
		Assert.Equal(2, Find<TitleMenu>().state);
	}

	[Fact]
	public void LevelGroupShowsRunesOnHoverAndLoadsItsGroup()
	{
		Host.LoadScene("Title");
		// Hovering the group at (-3, -2) shows both of its runes, and moving the pointer away
		// hides them again.
		Host.Mouse(-3, -2);
		Host.Run(1);
		Assert.True(Find<LevelGroup>().runeLeft.enabled && Find<LevelGroup>().runeRight.enabled);
		Host.Mouse(0, 0);
		Host.Run(1);
		Assert.False(Find<LevelGroup>().runeLeft.enabled);
		Click(-3, -3);
		Assert.Equal("Main Levels", Scene);
		Assert.Equal("Main Levels", PlayerPrefs.GetString("Level Group"));
	}

	[Fact]
	public void LevelButtonsShowProgressAndOpenOnlyUnlockedLevels()
	{
		// Stored values mean 1 unlocked, 2 complete and 3 complete with gold. Opening the list
		// gives Intro 1 the value 1, while Intro 4, with no key, stays locked and shows only its
		// number.
		PlayerPrefs.SetInt("Intro 2", 2);
		PlayerPrefs.SetInt("Intro 3", 3);
		Host.LoadScene("Intro Levels");
		Host.Run(1);
		LevelButton first = Find("Intro 1").GetComponent<LevelButton>(), locked = Find("Intro 4").GetComponent<LevelButton>();
		Assert.Equal(1, PlayerPrefs.GetInt("Intro 1"));
		Assert.Equal(3, PlayerPrefs.GetInt("Intro 3"));
		Assert.True(first.unlocked.enabled && Find("Intro 2").GetComponent<LevelButton>().complete.enabled && Find("Intro 3").GetComponent<LevelButton>().completeGold.enabled);
		Assert.Equal("4", locked.textCheck.text);
		// A click on the locked button neither loads its level nor shows its runes.
		Click(-4, 3);
		Assert.False(locked.runes.enabled);
		Assert.Equal("Intro Levels", Scene);
		Host.Mouse(-7, 3);
		Host.Run(1);
		Assert.True(first.runes.enabled);
		Click(0, -3);
		Assert.Equal("Title", Scene);
		Host.LoadScene("Intro Levels");
		Host.Run(1);
		Click(-7, 3);
		Assert.Equal("Intro 1", Scene);
	}

	[Fact]
	public void PlayerFallsLandsWalksIntoWallsAndBoundsAndJumps()
	{
		Host.LoadScene("Intro 1");
		Host.Run(5);
		Assert.Equal("Fall", PlayerState);
		Host.Run(35);
		// The player lands at x -1 with y 0.375.
		Assert.True(Player == new Vector3(-1, 0.375f, 0));
		Assert.Equal("Idle", PlayerState);
		Host.Press(KeyCode.RightArrow);
		Host.Run(15);
		Assert.Equal(0, Player.x, 2);
		Assert.Equal("Walk", PlayerState);
		Host.Run(60);
		// Walking right stops at a wall, with x 3 - 0.21875 = 2.78125. Walking left stops at the
		// bound, x -3.5.
		Assert.Equal(3 - 0.21875f, Player.x);
		Host.Release(KeyCode.RightArrow);
		Walk(KeyCode.LeftArrow, 160);
		Assert.Equal(-3.5f, Player.x);
		Host.Press(KeyCode.UpArrow);
		Host.Run(10);
		Assert.Equal("Jump", PlayerState);
		Assert.True(Player.y > 1);
		// Y is on a 1/32 grid while the player is in the air.
		Assert.Equal(Player.y, Mathf.Round(Player.y * 32) / 32);
		Host.Run(60);
		Assert.Equal(0.375f, Player.y);
		// With 1/30 s frames, 11 frames still end exactly on the floor.
		Host.FrameTime = 1 / 30f;
		Host.LoadScene("Intro 1");
		Host.Run(11);
		Assert.Equal(0.375f, Player.y);
	}

	[Fact]
	public void JumpIsHigherWhileHeldAndCutShortByACeiling()
	{
		// Keeps the highest y over 40 frames, then releases Up and waits 60 frames so the next
		// jump starts from the floor.
		float Peak()
		{
			float peak = 0;
			for (int i = 0; i < 40; i++, Host.Run(1)) peak = System.Math.Max(peak, Player.y);
			Host.Release(KeyCode.UpArrow);
			Host.Run(60);
			return peak;
		}
		Level();
		Host.Press(KeyCode.UpArrow);
		float held = Peak();
		// Up is held for only one frame here.
		Tap(KeyCode.UpArrow);
		float tapped = Peak();
		// The ceiling is on the Walls layer so the jump collides with it. A default 1×1 box at y
		// 1.5 has its bottom at 1, so the peak stops at 1 - 0.375 = 0.625.
		var ceiling = new GameObject("Ceiling") { layer = LayerMask.NameToLayer("Walls") };
		ceiling.transform.position = new Vector3(-1, 1.5f, 0);
		ceiling.AddComponent<BoxCollider2D>();
		Host.Press(KeyCode.UpArrow);
		float underCeiling = Peak();
		Assert.True(tapped < held);
		Assert.Equal(1 - 0.375f, underCeiling);
	}

	[Fact]
	public void RuneModeLiftsThePlayerAndTheLockedRingTurnsTheBlocksClockwise()
	{
		Level();
		// The extra 30 frames let the boundary runes fade to 0.
		Host.Run(30);
		Assert.Equal(0, Find("Left Boundary Runes").GetComponent<SpriteRenderer>().color.a);
		// The blocks are taken before the turn so each can be followed to where it ends up.
		GameObject[] blocks = Host.Objects.Where(o => o.name == "Block").ToArray();
		Tap(KeyCode.Space);
		Host.Run(30);
		Assert.True(Cursor.visible);
		// Rune mode lifts the player by 0.09375 (3/32).
		Assert.Equal(0.375f + 0.09375f, Player.y);
		Assert.Equal(1, Find<CollarRuneFade>().runeSprite.color.a);
		Host.Mouse(2, 3);
		Host.Run(60);
		Assert.True(Find<RuneController>().transform.position == new Vector3(2, 3, -5));
		Assert.Equal(1, RingAlpha);
		Click(2, 3);
		Host.Run(60);
		Assert.Contains(Host.Log, line => line.StartsWith("sound: turn "));
		Vector3[] turned = { new Vector3(1.5f, 3.5f, 0), new Vector3(1.5f, 2.5f, 0), new Vector3(2.5f, 3.5f, 0), new Vector3(2.5f, 2.5f, 0) };
		// The turn is clockwise about (2, 3). The first block goes from (1.5, 2.5), bottom left,
		// to (1.5, 3.5), top left.
		Assert.All(Enumerable.Range(0, 4), i => Assert.True(blocks[i].transform.position == turned[i]));
		// The pipe's second connection moves with the turn.
		Assert.True(Find<PipeControl>().connectionTwo.position == new Vector3(1.1f, 2.5f, 0));
		Tap(KeyCode.Space);
		Host.Run(60);
		Assert.False(Cursor.visible);
		Assert.Equal(0, RingAlpha);
		Assert.Equal(0.375f, Player.y);
	}

	[Fact]
	public void RingDoesNotLockWithThePlayerInsideItsSquare()
	{
		Level();
		// A Player-layer box stands inside the ring's square, so the lock is refused. The ring
		// dims to 0.4, nothing turns, and the first block stays at (1.5, 2.5).
		var inside = new GameObject("Player On The Blocks") { layer = LayerMask.NameToLayer("Player") };
		inside.transform.position = new Vector3(2, 4.2f, 0);
		inside.AddComponent<BoxCollider2D>().size = new Vector2(0.375f, 0.75f);
		Tap(KeyCode.Space);
		Host.Mouse(2, 3);
		Host.Run(60);
		Click(2, 3);
		Host.Run(60);
		Assert.Equal(0.4f, RingAlpha, 3);
		Assert.False(Find<RuneController>().isTurning);
		Assert.True(Find("Block").transform.position == new Vector3(1.5f, 2.5f, 0));
	}

	[Fact]
	public void RuneErrorZoneShowsTheErrorRunesInsteadOfRuneMode()
	{
		Level();
		// Twenty frames of walking left puts the player where Space shows the error runes instead
		// of starting rune mode, with no lift; they are gone 30 frames later.
		Walk(KeyCode.LeftArrow, 20);
		Tap(KeyCode.Space);
		Host.Run(10);
		Assert.Equal(1, Find<RuneErrorFade>().errorSprite.color.a);
		Assert.False(Find<RuneController>().isActive);
		Assert.Equal(0.375f, Player.y);
		Host.Run(30);
		Assert.False(Find<RuneErrorFade>().isActive);
	}

	[Fact]
	public void MachineOpensTheDoorItsPipesReachAfterRuneModeAndDoorsCloseInRuneMode()
	{
		Level();
		DoorControl door = Find<DoorControl>();
		// This extra pipe's two connections are what the test adds before the turn that opens the
		// door.
		var loop = new GameObject("Loop Pipe").AddComponent<PipeControl>();
		loop.connectionOne = Scenes.Connection("Connection 1", 3.9f, 2.5f, loop.transform, "Pipe");
		loop.connectionTwo = Scenes.Connection("Connection 2", 3.5f, 2.9f, loop.transform, "Pipe");
		Assert.Equal("Door Close", Host.State(door.animControl));
		TurnRing();
		Assert.Equal("Door Open", Host.State(door.animControl));
		Assert.False(door.wallCollider.activeInHierarchy);
		// Entering rune mode closes the door and restores its wall within the Tap's frames;
		// leaving it reopens the door after 60 frames.
		Tap(KeyCode.Space);
		Assert.Equal("Door Close", Host.State(door.animControl));
		Assert.True(door.wallCollider.activeInHierarchy);
		Tap(KeyCode.Space);
		Host.Run(60);
		Assert.Equal("Door Open", Host.State(door.animControl));
	}

	[Fact]
	public void GoldIsCollectedByAJumpAndGoesOnceItsSoundEnds()
	{
		Level();
		// Fifteen frames of walking put the player under the gold. The jump takes the overlay at
		// once, then the gold rises above 1.25, grows, and is destroyed 40 frames later.
		Walk(KeyCode.RightArrow, 15);
		Assert.NotNull(Find("Gold Overlay"));
		Host.Press(KeyCode.UpArrow);
		Host.Run(10);
		Assert.True(Said("sound: gold"));
		Assert.Null(Find("Gold Overlay"));
		Assert.True(Find("Gold").transform.position.y > 1.25f && Find("Gold").transform.localScale.y > 1);
		Host.Run(40);
		Assert.Null(Find("Gold"));
	}

	[Fact]
	public void GoldHidesUnderAWallAndOnlyOneStaysTaggedGold()
	{
		Level();
		// The second GoldDetect object is removed within a frame, so only one object remains
		// tagged Gold.
		var second = new GameObject("Second Gold");
		second.AddComponent<GoldDetect>();
		// A wall tile over the gold turns it transparent. Destroy takes effect at the end of the
		// frame, so two frames pass before the gold shows again.
		var tile = new GameObject("Tile") { layer = LayerMask.NameToLayer("Walls") };
		tile.transform.position = new Vector3(0, 1.25f, 0);
		tile.AddComponent<BoxCollider2D>();
		Host.Run(1);
		Assert.Equal(0, Find("Gold").GetComponent<SpriteRenderer>().color.a);
		Assert.Null(Find("Second Gold"));
		Assert.Equal("Gold", Find("Gold").tag);
		Object.Destroy(tile);
		Host.Run(2);
		Assert.Equal(1, Find("Gold").GetComponent<SpriteRenderer>().color.a);
	}

	[Fact]
	public void FinishStoresTheResultUnlocksTheNextLevelAndNextLoadsIt()
	{
		Host.LoadScene("Intro Levels");
		Host.Run(1);
		PlayerPrefs.SetString("Level Group", "Intro Levels");
		// Intro 1 is opened from the list. Without the gold, finishing stores 2 for Intro 1 and 1
		// for Intro 2.
		Click(-7, 3);
		Host.Run(40);
		TurnRing();
		Host.Press(KeyCode.RightArrow);
		Host.Run(120);
		Assert.Equal("Finish", PlayerState);
		Assert.Null(Find<LevelCompleControl>());
		// The finish menu appears only 60 frames after the "Finish" state.
		Host.Run(60);
		Assert.NotNull(Find<LevelCompleControl>());
		Assert.Null(Find("Paused"));
		Assert.Equal(2, PlayerPrefs.GetInt("Intro 1"));
		Assert.Equal(1, PlayerPrefs.GetInt("Intro 2"));
		Assert.True(Find<LevelCompleControl>().nextCheck.isActive);
		Host.Release(KeyCode.RightArrow);
		Click(-1, -3);
		Assert.Equal("Intro 2", Scene);
	}

	[Fact]
	public void FinishKeepsTheBestResultAndUnlocksOnlyALockedLevel()
	{
		PlayerPrefs.SetString("Level Group", "Intro Levels");
		Level("Intro 1");
		// With no stored value for Intro 1, finishing stores 2 and gives Intro 2 no key.
		Finish();
		Assert.Equal(2, PlayerPrefs.GetInt("Intro 1"));
		Assert.False(PlayerPrefs.HasKey("Intro 2"));
		// A stored 3 is kept over a later 2.
		PlayerPrefs.SetInt("Intro 1", 3);
		Level("Intro 1");
		Finish();
		Assert.Equal(3, PlayerPrefs.GetInt("Intro 1"));
		PlayerPrefs.SetInt("Intro 3", 2);
		Level("Intro 2");
		// With the gold gone, finishing stores 3. Intro 3's stored 2 is left as it is.
		Object.Destroy(Find("Gold"));
		Host.Run(1);
		Finish();
		Assert.Equal(3, PlayerPrefs.GetInt("Intro 2"));
		Assert.Equal(2, PlayerPrefs.GetInt("Intro 3"));
		Level("Intro 15");
		Finish();
		// Both Space and Escape on the finish menu return to the group's level list.
		Host.Run(20);
		Tap(KeyCode.Space);
		Assert.Equal("Intro Levels", Scene);
		Level("Intro 3");
		Finish();
		Host.Run(20);
		Tap(KeyCode.Escape);
		Assert.Equal("Intro Levels", Scene);
	}

	[Fact]
	public void PauseStopsTimeAndResumesRetriesOrGoesToTheMenu()
	{
		PlayerPrefs.SetString("Level Group", "Intro Levels");
		Level();
		// Pause sets timeScale to 0, so walking for 10 frames leaves x at -1. Up resumes play.
		Tap(KeyCode.Escape);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Cursor.visible);
		Walk(KeyCode.RightArrow, 10);
		Assert.Equal(-1, Player.x);
		Host.Run(20);
		Assert.Equal(1, Find("Paused Title").GetComponent<SpriteRenderer>().color.a);
		Tap(KeyCode.UpArrow);
		Host.Run(20);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Cursor.visible);
		Tap(KeyCode.Escape);
		Host.Run(20);
		// The button at y -3.75 reloads the level, logged a second time. The one at -4.5 opens the
		// stored group's list.
		Click(-1, -3.75f);
		Assert.Equal(2, Host.Log.Count(line => line == "scene: Intro 1"));
		Host.Run(1);
		Tap(KeyCode.Escape);
		Host.Run(20);
		Click(-1, -4.5f);
		Assert.Equal("Intro Levels", Scene);
	}

	[Fact]
	public void KonamiCodeOpensTheDebugMenuWhichClearsUnlocksAndCloses()
	{
		DebugMode("Title");
		Assert.True(Said("Debug mode active"));
		DebugMenu menu = Find<DebugMenu>();
		PlayerPrefs.SetInt("Intro 1", 3);
		// Down highlights the second item, and Space on it sets every level with no stored value
		// to 1, keeping Intro 1's 3. The next Up and Space clears the keys, and the one after that
		// closes the menu.
		Tap(KeyCode.DownArrow);
		Assert.Equal(menu.onColour, menu.menu2.color);
		Tap(KeyCode.Space);
		Assert.Equal(3, PlayerPrefs.GetInt("Intro 1"));
		Assert.Equal(1, PlayerPrefs.GetInt("Intro 2"));
		Assert.Equal(1, PlayerPrefs.GetInt("Main 45"));
		Tap(KeyCode.UpArrow, KeyCode.Space);
		Assert.False(PlayerPrefs.HasKey("Intro 1") || PlayerPrefs.HasKey("Main 45"));
		Tap(KeyCode.UpArrow, KeyCode.Space);
		Assert.True(Said("Exit debug mode"));
		Assert.Null(Find<DebugMenu>());
	}

	[Fact]
	public void KonamiCodeStartsOverOnAWrongKeyOrAPause()
	{
		Host.LoadScene("Splash");
		Host.Run(1);
		Host.LoadScene("Title");
		// A wrong key after three correct ones starts the count over, so the remaining seven keys
		// do nothing. A 40-frame pause partway through also starts it over.
		Tap(Konami.Take(3).Append(KeyCode.A).Concat(Konami.Skip(3)).ToArray());
		Tap(Konami.Take(2).ToArray());
		Host.Run(40);
		Tap(Konami.Skip(2).ToArray());
		Host.Run(2);
		Assert.False(Said("Debug mode active"));
	}

	[Fact]
	public void DebugMenuReloadsTheLevelSelectAndClosesInALevel()
	{
		DebugMode("Intro Levels");
		// Space on the first item reloads the list. Loading a level then closes debug mode.
		Tap(KeyCode.Space);
		Assert.Equal(2, Host.Log.Count(line => line == "scene: Intro Levels"));
		Host.LoadScene("Intro 1");
		Host.Run(2);
		Assert.True(Said("Exit debug mode"));
		Assert.Null(Find<DebugMenu>());
	}

	[Fact]
	public void WithSoundsOffTheRingAndTheGoldAreSilent()
	{
		// Level keeps this 0, so the turn and the gold write no sound lines.
		PlayerPrefs.SetInt("Sounds", 0);
		Level();
		TurnRing();
		Walk(KeyCode.RightArrow, 15);
		Host.Press(KeyCode.UpArrow);
		Host.Run(30);
		Assert.Null(Find("Gold"));
		Assert.DoesNotContain(Host.Log, line => line.StartsWith("sound:"));
	}
}
