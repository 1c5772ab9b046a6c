// The 15 mini-games, each built as a prefab MG_x_y_GAME that its day cell's relatedGame names:
// the MAIN script on the root (so that ending or skipping the game removes all of it), its own
// camera at the root, `_CLOCK` with the timer and the Skip button, a GetReady countdown, and what
// the game's scripts use, 10 units in front of the camera. Games stand at z 100, far from the map.
using System;
using UnityEngine;
using static Build;

public class Games
{
	public static readonly string[] Names =
		{ "MG_1_1", "MG_1_2", "MG_1_3", "MG_1_4", "MG_1_5", "MG_2_1", "MG_2_2", "MG_3_1", "MG_4_1", "MG_4_2", "MG_4_3", "MG_4_4", "MG_5_1", "MG_5_2", "MG_5_3" };

	/// <summary>
	/// app and the four end screens are made once in the constructor and handed to every game that
	/// Build makes, so all 15 games share the same Go sprite, end screens and app screen.
	/// </summary>
	readonly GameObject app, go, finish, timeUp, win, lose;
	/// <summary>
	/// root and cam are set by Main and then read by the MG_ method that called it and by Build, so
	/// each MG_ method must call Main before it adds anything under root or touches cam.
	/// </summary>
	GameObject root;
	Camera cam;

	/// <summary>
	/// The four end screens and the Go sprite are built before any game, because Main wires them
	/// into each game's MAIN script and GetReady.
	/// </summary>
	public Games(GameObject scoreScreen, GameObject appScreen)
	{
		app = appScreen;
		go = Engine.MakePrefab(Sprite("Go", null, 0, 0, 0, 3, 1.5f));
		finish = EndScreen("END_Finish", scoreScreen);
		timeUp = EndScreen("END_TimeUp", scoreScreen);
		win = EndScreen("END_Win", scoreScreen);
		lose = EndScreen("END_Lose", scoreScreen);
	}

	static GameObject EndScreen(string name, GameObject scoreScreen)
	{
		// The 8 by 4 sprite carries an AudioSource that does not play on awake, with its
		// EndMiniGame pointing back at the shared score screen; the Shadow child sits 0.05 down,
		// right and behind.
		GameObject g = Sprite(name, null, 0, 0, 0, 8, 4);
		g.AddComponent<AudioSource>().playOnAwake = false;
		EndMiniGame end = g.AddComponent<EndMiniGame>();
		end.shadow = Sprite("Shadow", g, 0.05f, -0.05f, 0.05f);
		end.score = scoreScreen;
		end.finishSound = Clip();
		return Engine.MakePrefab(g);
	}

	public GameObject Build(int day)
	{
		// Days 1 to 14 pick their own builder, and any other number, 15 as well as 0 or 16, falls
		// to the default arm and builds MG_5_3.
		MonoBehaviour main = day switch
		{
			1 => MG_1_1(), 2 => MG_1_2(), 3 => MG_1_3(), 4 => MG_1_4(), 5 => MG_1_5(),
			6 => MG_2_1(), 7 => MG_2_2(), 8 => MG_3_1(), 9 => MG_4_1(), 10 => MG_4_2(),
			11 => MG_4_3(), 12 => MG_4_4(), 13 => MG_5_1(), 14 => MG_5_2(), _ => MG_5_3(),
		};
		// gameID is set here, after the builder has run, so it lands on whichever MAIN type was
		// chosen; day is a boxed int, so Set writes it only if that field is an int or object.
		Set(main, "gameID", day);
		// root now holds the object made by the Main call inside the builder just run.
		return Engine.MakePrefab(root);
	}

	/// <summary>The root with its MAIN script, camera, clock, Skip button and countdown.</summary>
	T Main<T>(int day, params float[] values) where T : MonoBehaviour, new()
	{
		// Names is zero-based, so day 1 gives MG_1_1_GAME; z 100 keeps every game away from the
		// map at z 0.
		root = Obj(Names[day - 1] + "_GAME", null, 0, 0, 100);
		root.AddComponent<AudioSource>().playOnAwake = false;
		T main = root.AddComponent<T>();
		GameObject camObj = Obj("Camera", root, 0, 0, 0);
		cam = camObj.AddComponent<Camera>();
		// The clock sits at the top right corner in local space (8.9, 5); TimerAlign gets the
		// game's own camera.
		GameObject clock = Obj("_CLOCK", root, 8.9f, 5, 2);
		clock.AddComponent<TimerAlign>().cam = cam;
		// Skip needs both the whole game root and the app screen; it is a child of the clock, so
		// it moves with it.
		SkipGame skip = Button("Skip", clock, -3.8f, -0.6f, 0, 0.8f, 0.8f).AddComponent<SkipGame>();
		skip.minigame = root;
		skip.appScreen = app;
		// GetReady sits at local z 1, just in front of the camera, and gets the MAIN script as
		// comp and the shared Go prefab.
		GetReady ready = Sprite("GetReady", root, 0, 0, 1, 4, 2).AddComponent<GetReady>();
		ready.comp = main;
		ready.Go = go;
		ready.Shadow = Sprite("Shadow", ready.gameObject, 0.05f, -0.05f, 0.05f);
		Set(main, "timer", Text("Timer", clock, -1.6f, -0.6f, 0));
		Set(main, "finish", finish);
		Set(main, "timeUp", timeUp);
		// timeUp is offered under both field names; Set skips whichever one the MAIN script does
		// not declare.
		Set(main, "timeIsUp", timeUp);
		Set(main, "youWin", win);
		Set(main, "youLose", lose);
		Set(main, "bgm", Clip());
		Set(main, "bgm_vol", 0.5f);
		// values are mapped in this order, so Main(1, 10, 2, 4, 6) sets playTime 10, SCORE_LOW 2,
		// SCORE_MID 4 and SCORE_HIGH 6; more than four values would index past this array.
		string[] names = { "playTime", "SCORE_LOW", "SCORE_MID", "SCORE_HIGH" };
		// Each value is a boxed float, so it is written only into a field declared as float or
		// object; any other field keeps its default.
		for (int i = 0; i < values.Length; i++) Set(main, names[i], values[i]);
		return main;
	}

	/// <summary>
	/// Fields are found by name among public instance fields of the runtime type; a missing field
	/// or a value of the wrong type is skipped without error.
	/// </summary>
	static void Set(object target, string field, object value)
	{
		var f = target.GetType().GetField(field);
		if (f != null && f.FieldType.IsInstanceOfType(value)) f.SetValue(target, value);
	}

	/// <summary>
	/// The Rigidbody flags are set from the arguments; kinematic bodies are moved by scripts rather
	/// than by physics.
	/// </summary>
	static GameObject Body(GameObject g, bool kinematic, bool gravity = false)
	{
		Rigidbody rb = g.AddComponent<Rigidbody>();
		rb.isKinematic = kinematic;
		rb.useGravity = gravity;
		return g;
	}

	static GameObject Trigger(string name, GameObject parent, float x, float y, float sx, float sy, int layer = 0)
	{
		// Triggers stand at local z 10, the same depth as items, so they can meet them in the
		// camera's view.
		GameObject g = Obj(name, parent, x, y, 10, sx, sy);
		// Obj always sets z scale 1; the second assignment gives the trigger a depth of 4 so items
		// at the same z fall inside it.
		g.transform.localScale = new Vector3(sx, sy, 4);
		// isTrigger makes the collider report overlaps without blocking; layer defaults to 0
		// unless the caller passes one.
		g.AddComponent<Collider>().isTrigger = true;
		g.layer = layer;
		return g;
	}

	/// <summary>A tappable, colliding sprite 10 units in front of the game's camera.</summary>
	static GameObject Item(string name, GameObject parent, float x, float y, float sx = 1, float sy = 1)
	{
		// As in Trigger, the z scale is widened to 4 after Button has set it to 1.
		GameObject g = Button(name, parent, x, y, 10, sx, sy);
		g.transform.localScale = new Vector3(sx, sy, 4);
		return g;
	}

	MonoBehaviour MG_1_1()
	{
		MG_1_1_MAIN main = Main<MG_1_1_MAIN>(1, 10, 2, 4, 6);
		GameObject player = Body(Item("Player", root, -3, 0), false);
		// Layer 8 marks the player; triggers here are left on layer 0.
		player.layer = 8;
		player.AddComponent<MG_1_1_Player>().main = main;
		// The Finish trigger at x 5 and the narrower SoundTrigger at x 1 both span 8 units of
		// height, so the player crosses them whatever its y.
		Trigger("Finish", root, 5, -2, 1.5f, 8);
		GameObject sound = Trigger("SoundTrigger", root, 1, -2, 0.5f, 8);
		sound.AddComponent<AudioSource>().playOnAwake = false;
		sound.AddComponent<MG_1_1_SoundTrigger>().sounds = new[] { Clip(), Clip() };
		// The controls group stands at the bottom left corner (-8.9, -5) and is kept there by its
		// align script using the game camera.
		GameObject align = Obj("MG_1_1_ControlsAlign", root, -8.9f, -5, 5);
		align.AddComponent<MG_1_1_ControlsAlign>().cam = cam;
		// The four arrows form a cross around (2, 2) in the group's space: up at y 3, down at y 1,
		// left at x 1, right at x 3.
		foreach (var (name, x, y) in new[] { ("GoUp", 2f, 3f), ("GoDown", 2f, 1f), ("GoLeft", 1f, 2f), ("GoRight", 3f, 2f) })
		{
			MG_1_1_ControlArrow arrow = Button(name, align, x, y, 0, 0.9f, 0.9f).AddComponent<MG_1_1_ControlArrow>();
			arrow.targetObject = player;
			// The button's own name is the name of the function the arrow calls on the player.
			arrow.targetFunction = name;
		}
		return main;
	}

	MonoBehaviour MG_1_2()
	{
		MG_1_2_MAIN main = Main<MG_1_2_MAIN>(2);
		GameObject wave = Sprite("WaveSurfer", root, 0, -2.5f, 11, 6, 1);
		wave.AddComponent<MG_1_2_OndaSurfista>();
		// Two 32 wide waves at x 0 and x 32 lie edge to edge.
		for (int i = 0; i < 2; i++) Sprite("Wave_" + (i + 1), root, i * 32, -3.5f, 12, 32, 2).AddComponent<MG_1_2_Onda>();
		// Only here does the surfer carry both the player script and the reference on main, so
		// main and player reach each other.
		GameObject surfer = Body(Item("Surfer", root, 0, -1, 1, 2), false);
		MG_1_2_Player player = surfer.AddComponent<MG_1_2_Player>();
		player.main = main;
		player.armSX = Sprite("ArmSX", surfer, -0.5f, 0.3f, -0.1f, 0.4f, 0.1f);
		player.armDX = Sprite("ArmDX", surfer, 0.5f, 0.3f, -0.1f, 0.4f, 0.1f);
		player.splash = Clip();
		main.surfer = surfer;
		return main;
	}

	MonoBehaviour MG_1_3()
	{
		MG_1_3_MAIN main = Main<MG_1_3_MAIN>(3, 15, 2, 4, 6);
		// Steps spawned from spawnableStep go under this group, which the player script also gets.
		main.stepGroup = Obj("Steps", root, -4, -3, 10);
		main.spawnableStep = Engine.MakePrefab(Sprite("Step", null, 0, 0, 0, 2, 0.5f));
		main.spawnableFinish = Engine.MakePrefab(Sprite("StepFinish", null, 0, 0, 0, 2, 0.5f));
		GameObject playerObj = Obj("Player", root, -4, -2, 9);
		MG_1_3_Player player = playerObj.AddComponent<MG_1_3_Player>();
		player.main = main;
		player.stepGroup = main.stepGroup;
		player.background = Sprite("Background", root, 0, 0, 12, 18, 10);
		player.mySprite = Sprite("Sprite", playerObj, 0, 0, 0);
		// Four step textures and four step sounds are handed to the player.
		player.stepOne = Tex(); player.stepTwo = Tex(); player.stepStand = Tex(); player.stepFinish = Tex();
		player.step1 = Clip(); player.step2 = Clip(); player.step3 = Clip(); player.stepFinal = Clip();
		return main;
	}

	MonoBehaviour MG_1_4()
	{
		MG_1_4_MAIN main = Main<MG_1_4_MAIN>(4, 15);
		// The camera script goes on the game's own camera, made by Main.
		cam.gameObject.AddComponent<MG_1_4_Camera>();
		GameObject player = Body(Item("Player", root, 0, -3), false);
		MG_1_4_Player walker = player.AddComponent<MG_1_4_Player>();
		walker.main = main;
		walker.sprite = Sprite("Sprite", player, 0, 0, -0.1f);
		// The road and background both scroll; the background stands further back at z 13.
		walker.road = Sprite("Road", root, 0, 0, 12, 6, 10).AddComponent<MG_1_4_ScrollBG>();
		walker.bg = Sprite("Background", root, 0, 0, 13, 18, 10).AddComponent<MG_1_4_ScrollBG>();
		walker.textureOne = Tex(); walker.textureTwo = Tex();
		walker.stepSoundOne = Clip(); walker.stepSoundTwo = Clip(); walker.stepSoundThree = Clip(); walker.stepSoundFour = Clip();
		walker.statueCollision = Clip();
		main.playerObj = player;
		// The two spawn points stand 16 units above, 1.5 either side of centre, each with one Moai
		// prefab to spawn.
		main.spawnSX = Obj("SpawnSX", root, -1.5f, 16, 10);
		main.spawnDX = Obj("SpawnDX", root, 1.5f, 16, 10);
		main.spawnableSX = new[] { Moai() };
		main.spawnableDX = new[] { Moai() };
		return main;
	}

	static GameObject Moai()
	{
		GameObject moai = Item("Moai", null, 0, 0, 2.4f, 2);
		// Layer 9 sets the statues apart from the default layer.
		moai.layer = 9;
		moai.AddComponent<MG_1_4_Moai>().pivot = Sprite("Pivot", moai, 0, -0.5f, 0);
		return Engine.MakePrefab(moai);
	}

	/// <summary>
	/// MG_1_5 and MG_4_4 are the same puzzle with different script types, on days 5 and 12.
	/// </summary>
	MonoBehaviour MG_1_5() => Puzzle<MG_1_5_MAIN, MG_1_5_Item>(5);

	MonoBehaviour MG_4_4() => Puzzle<MG_4_4_MAIN, MG_4_4_Item>(12);

	/// <summary>Eight pieces on the right, eight Position_N triggers on the left.</summary>
	MonoBehaviour Puzzle<TMain, TItem>(int day) where TMain : MonoBehaviour, new() where TItem : MonoBehaviour, new()
	{
		// Every puzzle gets playTime 20 and score steps 2, 5 and 8.
		TMain main = Main<TMain>(day, 20, 2, 5, 8);
		for (int i = 1; i <= 8; i++)
		{
			// Four to a row: for i = 6, col is 1 and row is 1, so Position_6 is at (-4.7, -0.5)
			// and Piece_6 at (3.4, -1).
			int col = (i - 1) % 4, row = (i - 1) / 4;
			Trigger("Position_" + i, root, -6.5f + col * 1.8f, 2 - row * 2.5f, 1.5f, 1.5f);
			// Pieces are kinematic, so they move only where their script puts them.
			TItem piece = Body(Item("Piece_" + i, root, 1.5f + col * 1.9f, 2 - row * 3, 1.2f, 1.2f), true).AddComponent<TItem>();
			// The item type is a type parameter, so its fields are set by name through Set.
			Set(piece, "pieceID", i);
			Set(piece, "main", main);
			Set(piece, "click", Clip());
			Set(piece, "deClick", Clip());
		}
		return main;
	}

	MonoBehaviour MG_2_1()
	{
		MG_2_1_MAIN main = Main<MG_2_1_MAIN>(6);
		main.openTomb = Tex();
		main.closedTomb = Tex();
		main.shuffleSFX = Clip(); main.open = Clip(); main.close = Clip();
		main.spawnableItem = Engine.MakePrefab(Sprite("Reward", null, 0, 0, 0, 0.8f, 0.8f));
		main.cups = new Transform[3];
		main.places = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			// Each place and its tomb start at the same x: -4, 0 and 4.
			main.places[i] = Obj("Place_" + (i + 1), root, -4 + i * 4, -1, 10).transform;
			MG_2_1_Item tomb = Item("Tomb_" + (i + 1), root, -4 + i * 4, -1, 2.5f, 3).AddComponent<MG_2_1_Item>();
			tomb.main = main;
			// assignedPos records which place the tomb starts at, matching its index in cups and
			// places.
			tomb.assignedPos = i;
			main.cups[i] = tomb.transform;
		}
		return main;
	}

	MonoBehaviour MG_2_2()
	{
		MG_2_2_MAIN main = Main<MG_2_2_MAIN>(7, 15, 3, 6, 9);
		for (int i = 0; i < 11; i++)
		{
			// Six animals to a row: i = 7 gives x -4.2 and y -2, so the second row holds five.
			MG_2_2_Item animal = Item("Animal_" + (i + 1), root, -7 + (i % 6) * 2.8f, 2 - (i / 6) * 4, 1.2f, 1.2f).AddComponent<MG_2_2_Item>();
			animal.main = main;
			animal.sound = Clip();
		}
		return main;
	}

	MonoBehaviour MG_3_1()
	{
		MG_3_1_MAIN main = Main<MG_3_1_MAIN>(8);
		// The boomerang is built from a bare Obj so that its collider can be made a trigger; Item
		// would give it a solid one.
		GameObject boomerang = Body(Obj("Boomerang", root, 0, -3.5f, 10, 3, 3), false);
		boomerang.AddComponent<Renderer>();
		boomerang.AddComponent<Collider>().isTrigger = true;
		boomerang.AddComponent<AudioSource>().playOnAwake = false;
		MG_3_1_Boomerang b = boomerang.AddComponent<MG_3_1_Boomerang>();
		b.main = main;
		b.whoosh = Clip();
		b.bananaHit = Clip();
		// The two lianas are kinematic bodies 2 units apart, standing above the boomerang.
		b.lianaSX = Body(Sprite("LianaSX", root, -1, 1.5f, 10, 0.2f, 3), true);
		b.lianaDX = Body(Sprite("LianaDX", root, 1, 1.5f, 10, 0.2f, 3), true);
		// The banana is kinematic with useGravity on, and layer 9.
		GameObject banana = Body(Item("Banana", root, 0, 0), true, true);
		banana.layer = 9;
		// The three lose zones on layer 10 close the sides and the bottom.
		Trigger("LoseZoneSX", root, -7, -3, 2, 8, 10);
		Trigger("LoseZoneDX", root, 7, -3, 2, 8, 10);
		Trigger("LoseZoneBottom", root, 0, -8, 20, 2, 10);
		return main;
	}

	MonoBehaviour MG_4_1()
	{
		MG_4_1_MAIN main = Main<MG_4_1_MAIN>(9, 15, 3, 6, 9);
		// The player's lane is at local z 10, and the CPU lane sits 2.5 below it.
		GameObject lane = Obj("LanePlayer", root, 0, 0, 10), cpuLane = Obj("LaneCPU", root, 0, -2.5f, 10);
		GameObject runner = Body(Item("Runner", lane, -6, -0.5f, 1, 1.5f), true);
		// Item has put the runner at local z 10; inside a lane already at z 10 that would make 20,
		// so z is reset to 0 to keep it at the lane's depth.
		runner.transform.localPosition = new Vector3(-6, -0.5f, 0);
		MG_4_1_Player player = runner.AddComponent<MG_4_1_Player>();
		player.main = main;
		player.sounds = new[] { Clip(), Clip() };
		player.player_arm = Sprite("Arm", runner, 0.3f, 0.2f, -0.1f, 0.4f, 0.1f);
		player.player_leg_SX = Sprite("LegSX", runner, -0.2f, -0.6f, -0.1f, 0.1f, 0.4f);
		player.player_leg_DX = Sprite("LegDX", runner, 0.2f, -0.6f, -0.1f, 0.1f, 0.4f);
		// The CPU runner is a plain sprite in its own lane with arms and legs like the player's.
		player.CPU = Sprite("CPU", cpuLane, -5, -0.5f, 0, 1, 1.5f);
		player.cpu_arm = Sprite("Arm", player.CPU, 0.3f, 0.2f, -0.1f, 0.4f, 0.1f);
		player.cpu_leg_SX = Sprite("LegSX", player.CPU, -0.2f, -0.6f, -0.1f, 0.1f, 0.4f);
		player.cpu_leg_DX = Sprite("LegDX", player.CPU, 0.2f, -0.6f, -0.1f, 0.1f, 0.4f);
		Sprite("PlayerArrow", runner, 0, 1.2f, -0.1f, 0.3f, 0.3f).AddComponent<MG_4_1_PlayerArrow>();
		// Win and Start are reset to local z 0 for the same reason as the runner.
		Body(Item("Win", lane, 6, -0.5f, 1, 3), false).transform.localPosition = new Vector3(6, -0.5f, 0);
		Body(Item("Start", lane, -8, -0.5f, 1, 3), false).transform.localPosition = new Vector3(-8, -0.5f, 0);
		return main;
	}

	MonoBehaviour MG_4_2()
	{
		MG_4_2_MAIN main = Main<MG_4_2_MAIN>(10, 15);
		Sprite("Snow", root, 0, 0, 12, 18, 10).AddComponent<MG_4_2_ScrollBG>();
		GameObject skier = Body(Item("Skier", root, 0, -3), false);
		MG_4_2_Player player = skier.AddComponent<MG_4_2_Player>();
		player.main = main;
		player.sprite_body = Sprite("Body", skier, 0, 0, -0.1f);
		player.sprite_arm_sx = Sprite("ArmSX", skier, -0.4f, 0.2f, -0.1f, 0.4f, 0.1f);
		player.sprite_arm_dx = Sprite("ArmDX", skier, 0.4f, 0.2f, -0.1f, 0.4f, 0.1f);
		player.sprite_leg_sx = Sprite("LegSX", skier, -0.2f, -0.6f, -0.1f, 0.1f, 0.4f);
		player.sprite_leg_dx = Sprite("LegDX", skier, 0.2f, -0.6f, -0.1f, 0.1f, 0.4f);
		// Trees spawn at the edges (x ±7) and poles nearer the middle (x ±2), all 7 units up.
		main.spawnSX = Obj("SpawnSX", root, -7, 7, 10);
		main.spawnDX = Obj("SpawnDX", root, 7, 7, 10);
		main.spawnPoleSX = Obj("SpawnPoleSX", root, -2, 7, 10);
		main.spawnPoleDX = Obj("SpawnPoleDX", root, 2, 7, 10);
		main.poleSX = Pole(false);
		main.poleDX = Pole(false);
		// The tutorial poles differ only by their Hint child.
		main.poleSXtutorial = Pole(true);
		main.poleDXtutorial = Pole(true);
		GameObject tree = Sprite("Tree", null, 0, 0, 0, 1, 2);
		tree.AddComponent<MG_4_2_Deco>();
		main.spawnables = new[] { Engine.MakePrefab(tree) };
		return main;
	}

	static GameObject Pole(bool tutorial)
	{
		GameObject pole = Sprite(tutorial ? "PoleTutorial" : "Pole", null, 0, 0, 0, 3.2f, 0.6f);
		// The z scale of 4 gives the trigger depth, as in Trigger.
		pole.transform.localScale = new Vector3(3.2f, 0.6f, 4);
		pole.layer = 9;
		pole.AddComponent<Collider>().isTrigger = true;
		pole.AddComponent<MG_4_2_Deco>();
		if (tutorial) Sprite("Hint", pole, 0, 1.5f, -0.1f, 0.2f, 1);
		return Engine.MakePrefab(pole);
	}

	MonoBehaviour MG_4_3()
	{
		MG_4_3_MAIN main = Main<MG_4_3_MAIN>(11, 15, 3, 6, 9);
		main.swordOut = Clip();
		main.gong = Clip();
		// The Touch object is kinematic, on layer 8, at z 13, and its trail starts disabled.
		GameObject touch = Body(Obj("Touch", root, 0, 0, 13, 0.6f, 0.6f), true);
		touch.layer = 8;
		touch.AddComponent<TrailRenderer>().enabled = false;
		touch.AddComponent<Collider>().isTrigger = true;
		touch.AddComponent<AudioSource>().playOnAwake = false;
		MG_4_3_Touch blade = touch.AddComponent<MG_4_3_Touch>();
		blade.cam = cam.gameObject;
		blade.main = main;
		blade.sounds = new[] { Clip() };
		main.spawnableItems = new[] { Fruit("Melon"), Fruit("Orange") };
		return main;
	}

	static GameObject Fruit(string name)
	{
		GameObject fruit = Body(Sprite(name, null, 0, 0, 0, 1.5f, 1.5f), false, true);
		// The Rigidbody added by Body is reached here through the rigidbody property, to give the
		// fruit a mass of 0.7.
		fruit.rigidbody.mass = 0.7f;
		fruit.AddComponent<Collider>();
		MG_4_3_Item item = fruit.AddComponent<MG_4_3_Item>();
		item.sounds = new[] { Clip() };
		// The Half child is a kinematic body with gravity on and a solid collider.
		item.child = Body(Sprite("Half", fruit, 0.2f, 0, -0.1f, 0.5f, 1), true, true);
		item.child.AddComponent<Collider>();
		return Engine.MakePrefab(fruit);
	}

	MonoBehaviour MG_5_1()
	{
		MG_5_1_MAIN main = Main<MG_5_1_MAIN>(13, 15, 3, 6, 9);
		// Two spawn points on each side sit 6 units below centre.
		main.spawnPointsSX = new[] { Obj("SpawnSX_1", root, -7, -6, 10), Obj("SpawnSX_2", root, -4, -6, 10) };
		main.spawnPointsDX = new[] { Obj("SpawnDX_1", root, 7, -6, 10), Obj("SpawnDX_2", root, 4, -6, 10) };
		// Four fish prefabs, of which only Orca has its flag set.
		main.spawnableItems = new[] { Fish("Fish", false), Fish("Tuna", false), Fish("Dolphin", false), Fish("Orca", true) };
		for (int i = 0; i < 2; i++) Sprite("Wave_" + (i + 1), root, -4 + i * 8, -4.5f, 9, 9, 1).AddComponent<MG_5_1_Wave>();
		return main;
	}

	static GameObject Fish(string name, bool orca)
	{
		GameObject fish = Body(Item(name, null, 0, 0, 1.4f, 1.4f), true);
		// Fish are prefabs with no parent, so the z 10 from Item is reset to 0.
		fish.transform.localPosition = Vector3.zero;
		fish.AddComponent<MG_5_1_Item>().orca = orca;
		return Engine.MakePrefab(fish);
	}

	MonoBehaviour MG_5_2()
	{
		// This game's score steps 12, 13 and 14 lie close together.
		MG_5_2_MAIN main = Main<MG_5_2_MAIN>(14, 15, 12, 13, 14);
		main.pourTea = Clip();
		GameObject clock = Sprite("Clock", root, -4, 1, 10, 4, 4);
		clock.AddComponent<AudioSource>().playOnAwake = false;
		MG_5_2_Lancette hands = clock.AddComponent<MG_5_2_Lancette>();
		hands.main = main;
		hands.tick = Clip();
		// The minutes hand is longer and the hours hand sits nearer the camera at z -0.2.
		hands.minutesTicker = Sprite("Minutes", clock, 0, 0, -0.1f, 0.05f, 0.45f);
		hands.hourTicker = Sprite("Hours", clock, 0, 0, -0.2f, 0.07f, 0.3f);
		main.tickers = hands;
		GameObject teapotObj = Sprite("Teapot", root, 4, 1.5f, 10, 2, 1.5f);
		MG_5_2_Teapot teapot = teapotObj.AddComponent<MG_5_2_Teapot>();
		// The tea stream is a child of the teapot, below its spout side.
		teapot.teaStream = Sprite("Tea", teapotObj, -0.4f, -1, -0.1f, 0.1f, 1).AddComponent<MG_5_2_The>();
		GameObject cupObj = Item("Teacup", root, 3, -2.5f, 2, 1.5f);
		MG_5_2_Teacup cup = cupObj.AddComponent<MG_5_2_Teacup>();
		cup.main = main;
		// The cup links the teapot and the clock hands, which main also holds.
		cup.teapot = teapot;
		cup.tickers = hands;
		main.teacup = cupObj;
		return main;
	}

	MonoBehaviour MG_5_3()
	{
		MG_5_3_MAIN main = Main<MG_5_3_MAIN>(15, 15, 1, 3, 5);
		GameObject pizza = Sprite("Pizza", root, 0, 2, 11, 4, 4);
		main.ingredients = Obj("Ingredients", root, 0, -3, 10);
		for (int i = 1; i <= 12; i++)
		{
			// Twelve items 2 units apart fill x 0 to 22 inside Ingredients.
			MG_5_3_Item item = Item("Item_" + i, main.ingredients, (i - 1) * 2, 0, 1.5f, 1.5f).AddComponent<MG_5_3_Item>();
			// Ingredients already stands at z 10, so the item's z is reset to 0.
			item.transform.localPosition = new Vector3((i - 1) * 2, 0, 0);
			item.main = main;
			// Items 3, 6, 9 and 12 get no topping; for i = 5 the hidden topping sits at (-0.1,
			// 0.2) on the pizza.
			if (i % 3 != 0) item.pizzaObject = Sprite("Topping_" + i, pizza, (i % 4) * 0.2f - 0.3f, (i % 3) * 0.2f - 0.2f, -0.1f, 0.2f, 0.2f, false);
		}
		return main;
	}
}
