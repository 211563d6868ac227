// The host's part in Unity's place: the game's scenes, built in code. Unity's scene files are not written;
// sprites and sound clips are blank placeholders that carry only a name.
using UnityEngine;

/// <summary>
/// Builds each of the game's scenes in code and registers the builders with Host, which on
/// LoadScene runs the first builder whose name test accepts the scene name. Each builder starts
/// with a camera. It then makes objects through Make, gives them box colliders, placeholder sprites
/// and the game's scripts, and wires those scripts' fields to one another. Every sprite and clip is
/// a new object that carries only a name, and a clip also carries a length. Builders can start from
/// an empty scene, since LoadScene first removes all objects not kept by DontDestroyOnLoad.
/// </summary>
public static class Scenes
{
	public static void Add()
	{
		Host.AddScene(name => name == "Splash", name => Splash());
		Host.AddScene(name => name == "Title", name => Title());
		// Both level-select scenes share one builder, which gets the scene name and reads the
		// group from its first word.
		Host.AddScene(name => name == "Intro Levels" || name == "Main Levels", LevelSelect);
		Host.AddScene(IsLevel, Level);
	}

	/// <summary>
	/// Accepts two-word names whose number is in range for the group: "Intro 15" and "Main 45"
	/// pass, while "Intro 16", "Intro 0" and "Intro Levels" do not. Any other first word gets a
	/// limit of 0, so nothing passes, and a doubled space gives three words and fails.
	/// </summary>
	static bool IsLevel(string name)
	{
		string[] words = name.Split(' ');
		return words.Length == 2 && int.TryParse(words[1], out int number) && number >= 1 && number <= (words[0] == "Intro" ? 15 : words[0] == "Main" ? 45 : 0);
	}

	static void Splash()
	{
		MainCamera();
		var splash = Make("Splash", 0, 0).AddComponent<SplashControl>();
		splash.splash2 = Sprite(Make("splash2", -1, 0), "splash2").gameObject;
		splash.splash3 = Sprite(Make("splash3", 1, 0), "splash3").gameObject;
		splash.soundPlay = splash.gameObject.AddComponent<AudioSource>();
		splash.turnSound1 = Clip("splash turn 1", 0.2f);
		splash.turnSound2 = Clip("splash turn 2", 0.2f);
		splash.turnSound3 = Clip("splash turn 3", 0.2f);
		splash.glingSound = Clip("gling", 0.7f);

		var konami = Make("Konami Code", 0, 0).AddComponent<KonamiCode>();
		// The debug menu hangs under the Konami Code object and starts inactive. Host wakes and
		// updates only objects active in the hierarchy, so its script runs only once konami.menu
		// is switched on.
		var debug = Make("Debug Menu", 0, 0, konami.transform).AddComponent<DebugMenu>();
		debug.menu1 = Text("Clear progress", 0, 0, debug.transform);
		debug.menu2 = Text("Unlock all levels", 0, -0.5f, debug.transform);
		debug.menu3 = Text("Exit", 0, -1, debug.transform);
		debug.offColour = new Color(1, 1, 1, 0.5f);
		debug.onColour = new Color(1, 1, 1, 1);
		debug.gameObject.SetActive(false);
		konami.menu = debug.gameObject;
	}

	static void Title()
	{
		MainCamera();
		Sprite(Make("Logo", 0, 3), "logo").gameObject.AddComponent<TitleFade>();
		var title = Make("Title Menu", 0, 0).AddComponent<TitleMenu>();
		title.optionsCheck = Button("Options", -3, 0, title.transform);

		var options = Make("Options Menu", 0, 0).AddComponent<OptionsMenu>();
		// The title and options menus point at each other; TitleMenu hands over by setting
		// optionsSection.state to 1 when Options is clicked.
		options.titleSection = title;
		title.optionsSection = options;
		options.musicCheck = Button("Music", 3, 1, options.transform);
		options.soundsCheck = Button("Sounds", 3, 0, options.transform);
		options.backCheck = Button("Back", 3, -1, options.transform);
		// These are the same SpriteRenderers that Button made for Music and Sounds, so the options
		// menu can set their sprite to the on and off sprites below.
		options.musicSprite = options.musicCheck.sprite;
		options.soundsSprite = options.soundsCheck.sprite;
		options.musicOn = new Sprite { name = "music on" };
		options.musicOff = new Sprite { name = "music off" };
		options.soundsOn = new Sprite { name = "sounds on" };
		options.soundsOff = new Sprite { name = "sounds off" };
		options.musicOffObject = Make("Music Off", 3, 1, options.transform);
		options.soundsOffObject = Make("Sounds Off", 3, 0, options.transform);

		Group("Intro Levels", -3, -2);
		Group("Main Levels", -3, -3);
	}

	/// <summary>
	/// Makes a clickable level-group entry: a 2 by 0.5 box, and a sprite and a levelGroup both
	/// named after the group, which is also the name of a level-select scene. It also adds two
	/// hidden runes just past the box's ends.
	/// </summary>
	static void Group(string name, float x, float y)
	{
		var group = Make(name, x, y).AddComponent<LevelGroup>();
		Box(group.gameObject, 2, 0.5f);
		Sprite(group.gameObject, name);
		group.levelGroup = name;
		group.runeLeft = Sprite(Make(name + " Left Rune", x - 1.25f, y, group.transform), "rune", false);
		group.runeRight = Sprite(Make(name + " Right Rune", x + 1.25f, y, group.transform), "rune", false);
	}

	static void LevelSelect(string name)
	{
		MainCamera();
		string group = name.Split(' ')[0];
		// This gives 15 buttons for Intro and 45 for Main; the counts match IsLevel's limits, so
		// every button names a level that LoadScene can build.
		for (int i = 1; i <= (group == "Intro" ? 15 : 45); i++)
		{
			// Rows of 15, one unit apart: x runs from -7 to 7 and y drops by one each row, so
			// button 1 is at (-7, 3), 15 at (7, 3), 16 at (-7, 2) and 45 at (7, 1).
			var button = Make(group + " " + i, (i - 1) % 15 - 7, 3 - (i - 1) / 15).AddComponent<LevelButton>();
			Box(button.gameObject, 1, 1);
			button.textCheck = button.gameObject.AddComponent<TextMesh>();
			button.textSet = i.ToString();
			button.level = group + " " + i;
			// Only the first level starts with a saveData of 1.
			button.saveData = i == 1 ? 1 : 0;
			button.unlocked = Sprite(Make("Unlocked", 0, 0, button.transform), "unlocked", false);
			button.complete = Sprite(Make("Complete", 0, 0, button.transform), "complete", false);
			button.completeGold = Sprite(Make("Complete Gold", 0, 0, button.transform), "complete gold", false);
			button.runes = Sprite(Make("Runes", 0, 0, button.transform), "runes", false);
		}
		var back = Make("Back", 0, -3).AddComponent<LevelSelectBack>();
		Box(back.gameObject, 2, 0.5f);
		Sprite(back.gameObject, "back");
		back.runeLeft = Sprite(Make("Back Left Rune", -1.25f, -3, back.transform), "rune", false);
		back.runeRight = Sprite(Make("Back Right Rune", 1.25f, -3, back.transform), "rune", false);
	}

	// One small level: the player starts at the left; the door at x 3.5 opens once a ring turn about (2, 3) joins
	// the machine's pipes to it, and the finish lies behind it. The gold above x 0 takes a jump.
	static void Level(string name)
	{
		MainCamera();
		// The floor is 14 wide, from x -5 to 9, with its top at y 0. Layer names such as Walls,
		// Rune Error and Finish are not built in, so the stub's NameToLayer numbers them from 8 in
		// order of first use.
		Box(Make("Floor", 2, -0.5f, null, "Walls"), 14, 1);
		Box(Make("Rune Error", -2.5f, 0.5f, null, "Rune Error"), 1, 1);
		Box(Make("Finish", 5, 0.5f, null, "Finish"), 0.5f, 1);

		var ring = Make("Rune Ring", 0, 0).AddComponent<RuneController>();
		ring.runeSprite = Sprite(Make("Ring Runes", 0, 0, ring.transform), "ring runes");
		ring.soundPlay = ring.gameObject.AddComponent<AudioSource>();
		ring.turnSound1 = Clip("turn 1", 0.3f);
		ring.turnSound2 = Clip("turn 2", 0.3f);
		ring.turnSound3 = Clip("turn 3", 0.3f);
		ring.turnSound4 = Clip("turn 4", 0.3f);
		ring.turnSound5 = Clip("turn 5", 0.3f);

		var pivot = Make("Pivot", 2, 3).AddComponent<PivotSet>();
		// The pivot sits at z -1 so that, where it overlaps the blocks, Host's mouse check, which
		// takes the collider with the lowest z, picks the pivot.
		pivot.transform.position = new Vector3(2, 3, -1);
		Box(pivot.gameObject, 1, 1);
		pivot.runes = ring;

		// Four blocks fill the square from (1, 2) to (3, 4) around the pivot; each is on Blocks
		// and carries a same-sized child wall on Walls.
		foreach ((float x, float y) in new[] { (1.5f, 2.5f), (2.5f, 2.5f), (1.5f, 3.5f), (2.5f, 3.5f) })
		{
			GameObject block = Make("Block", x, y, null, "Blocks");
			Box(block, 1, 1);
			Sprite(block, "block");
			Box(Make("Block Wall", x, y, block.transform, "Walls"), 1, 1);
			// Only the right column, at x 2.5, carries a pipe, with connection points 0.4 above
			// and below its centre on the Pipe layer.
			if (x > 2)
			{
				var pipe = Make("Pipe", x, y, block.transform).AddComponent<PipeControl>();
				Sprite(pipe.gameObject, "pipe");
				pipe.connectionOne = Connection("Connection 1", x, y + 0.4f, pipe.transform, "Pipe");
				pipe.connectionTwo = Connection("Connection 2", x, y - 0.4f, pipe.transform, "Pipe");
			}
		}
		Sprite(Make("Machine", 0.5f, 2.5f), "machine").gameObject.AddComponent<MachineControl>();

		var door = Make("Door", 3.5f, 1.5f).AddComponent<DoorControl>();
		door.animControl = door.gameObject.AddComponent<Animator>();
		door.openAnim = "Door Open";
		door.closeAnim = "Door Close";
		// The door's wall, 1 by 3 from y 0 to 3, stands between the player and the finish. The
		// door's four connection points sit on its left and right edges at y 2.5, near its top and
		// near its bottom.
		door.wallCollider = Make("Door Wall", 3.5f, 1.5f, door.transform, "Walls");
		Box(door.wallCollider, 1, 3);
		door.connectionOne = Connection("Connection 1", 3.1f, 2.5f, door.transform, "Door");
		door.connectionTwo = Connection("Connection 2", 3.9f, 2.5f, door.transform, "Door");
		door.connectionThree = Connection("Connection 3", 3.5f, 2.9f, door.transform, "Door");
		door.connectionFour = Connection("Connection 4", 3.5f, 0.1f, door.transform, "Door");

		GameObject gold = Make("Gold", 0, 1.25f);
		Sprite(gold, "gold");
		var goldControl = gold.AddComponent<GoldControl>();
		gold.AddComponent<GoldDetect>();
		goldControl.overlay = Sprite(Make("Gold Overlay", 0, 1.25f, gold.transform), "gold overlay").gameObject;
		goldControl.audioPlay = gold.AddComponent<AudioSource>();
		goldControl.audioSound = Clip("gold", 0.5f);

		GameObject player = Make("Player", -1, 1, null, "Player");
		Box(player, 0.375f, 0.75f);
		Sprite(player, "player");
		var controls = player.AddComponent<PlayerControls>();
		controls.animControl = player.AddComponent<Animator>();
		controls.animControl.Play("Idle");
		controls.leftRune = Boundary("Left Boundary Runes", -3.5f);
		controls.rightRune = Boundary("Right Boundary Runes", 6.5f);
		// The player and the pivot hold the same RuneController.
		controls.runes = ring;
		controls.collarRunes = Make("Collar Runes", -1, 1, player.transform).AddComponent<CollarRuneFade>();
		controls.collarRunes.runeSprite = Sprite(controls.collarRunes.gameObject, "collar runes");
		controls.errorRunes = Make("Error Runes", -1, 1.5f, player.transform).AddComponent<RuneErrorFade>();
		controls.errorRunes.errorSprite = Sprite(controls.errorRunes.gameObject, "error runes");

		var pause = Make("Paused", 0, -3).AddComponent<PauseControl>();
		pause.titleSprite = Sprite(Make("Paused Title", 0, -2, pause.transform), "paused");
		pause.menuButtons = Make("Paused Buttons", 0, -3, pause.transform);
		pause.resumeCheck = Button("Resume", 0, -3, pause.menuButtons.transform);
		pause.retryCheck = Button("Retry", 0, -3.75f, pause.menuButtons.transform);
		pause.menuCheck = Button("Menu", 0, -4.5f, pause.menuButtons.transform);

		var complete = Make("Level Complete", 0, -3).AddComponent<LevelCompleControl>();
		complete.titleSprite = Sprite(Make("Level Complete Title", 0, -2, complete.transform), "level complete");
		complete.menuButtons = Make("Level Complete Buttons", 0, -3, complete.transform);
		complete.nextCheck = Button("Next", 0, -3, complete.menuButtons.transform);
		complete.retryCheck = Button("Retry", 0, -3.75f, complete.menuButtons.transform);
		complete.menuCheck = Button("Menu", 0, -4.5f, complete.menuButtons.transform);
		// Host.Prefab takes the level-complete menu and its children out of the scene, leaving
		// finishMenu as the only handle to it. Prefab walks only the children that exist at the
		// time of the call, so it must come after the buttons are made. The pause menu, by
		// contrast, stays in the scene.
		Host.Prefab(complete.gameObject);
		controls.finishMenu = complete.gameObject;
	}

	static Transform Boundary(string name, float x)
	{
		var fade = Make(name, x, 0.5f).AddComponent<BoundaryFade>();
		fade.runes = Sprite(fade.gameObject, "boundary runes");
		return fade.transform;
	}

	public static Transform Connection(string name, float x, float y, Transform parent, string layer)
	{
		GameObject connection = Make(name, x, y, parent, layer);
		Box(connection, 0.2f, 0.2f);
		return connection.transform;
	}

	/// <summary>
	/// The button's sprite is named after the button. Its runes start hidden and sit 1.25 from its
	/// centre, a quarter unit past the ends of the 2-wide box.
	/// </summary>
	static ButtonPress Button(string name, float x, float y, Transform parent)
	{
		var button = Make(name, x, y, parent).AddComponent<ButtonPress>();
		Box(button.gameObject, 2, 0.5f);
		button.sprite = Sprite(button.gameObject, name);
		button.leftRune = Sprite(Make(name + " Left Rune", x - 1.25f, y, button.transform), "rune", false);
		button.rightRune = Sprite(Make(name + " Right Rune", x + 1.25f, y, button.transform), "rune", false);
		return button;
	}

	static void MainCamera()
	{
		// Every builder calls this, since loading removes the previous scene's camera; z -10
		// places it before the scene's objects at z 0.
		Make("Main Camera", 1, 1).AddComponent<Camera>().transform.position = new Vector3(1, 1, -10);
	}

	static GameObject Make(string name, float x, float y, Transform parent = null, string layer = null)
	{
		var made = new GameObject(name);
		made.transform.parent = parent;
		made.transform.position = new Vector3(x, y, 0);
		// Without a layer the object keeps its default one; named layers go through NameToLayer.
		if (layer != null) made.layer = LayerMask.NameToLayer(layer);
		return made;
	}

	static void Box(GameObject owner, float width, float height) => owner.AddComponent<BoxCollider2D>().size = new Vector2(width, height);

	static SpriteRenderer Sprite(GameObject owner, string name, bool shown = true)
	{
		var sprite = owner.AddComponent<SpriteRenderer>();
		sprite.sprite = new Sprite { name = name };
		// A hidden sprite is a disabled renderer; the show command in Program lists a sprite only
		// when it is enabled.
		sprite.enabled = shown;
		return sprite;
	}

	static TextMesh Text(string text, float x, float y, Transform parent)
	{
		var mesh = Make(text, x, y, parent).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	/// <summary>
	/// In the stub, length is how long AudioSource.isPlaying stays true after PlayOneShot.
	/// </summary>
	static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };
}
