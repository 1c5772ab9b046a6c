// Level 0, the map, built in code the way the scripts look it up: MAIN_GROUP with its camera,
// balloon and 15 day cells, glows and pins, audio, tutorials, ticker and buttons, and the screen
// prefabs. The map lies at z 0, the camera at z -20; overlays hang from the camera at local z 5
// (screens) and 13 (skylines); the lock layer and the map buttons lie between them and the map.
using System;
using UnityEngine;
using static Build;

/// <summary>
/// All objects and prefabs are built in a single Build call, and the scripts on them are wired here
/// by direct field assignment.
/// </summary>
public static class Level0
{
	/// <summary>
	/// The order sets each continent's x on the map; GameManager needs public fields glowX and pinX
	/// for each name, or the reflection below throws.
	/// </summary>
	public static readonly string[] Continents = { "America", "Africa", "Oceania", "Asia", "Europe" };

	public static void Build()
	{
		// The GameManager, GameSettings and CalendarObjects components share the single MAIN_GROUP
		// object.
		GameObject main = Obj("MAIN_GROUP", null, 0, 0, 0);
		GameManager gm = main.AddComponent<GameManager>();
		GameSettings settings = main.AddComponent<GameSettings>();
		CalendarObjects calendarObjects = main.AddComponent<CalendarObjects>();

		GameObject camObj = Obj("Main Camera", main, 0, 0, -20);
		Camera cam = camObj.AddComponent<Camera>();
		CalendarScroller scroller = camObj.AddComponent<CalendarScroller>();
		// TOP and BOTTOM bound how far the camera scroller moves.
		scroller.TOP = -3;
		scroller.BOTTOM = 3;

		// The lock layer is a wide 100 by 50 blocker at z -5 with its collider off at start; the
		// balloon and pins are given it.
		GameObject lockLayer = Obj("LockLayer", null, 0, 0, -5, 100, 50);
		lockLayer.AddComponent<Collider>().enabled = false;

		GameObject calendar = Obj("Calendar", main, 0, 0, 0);
		GameObject balloonObj = Obj("Mongolfiera", calendar, 0, -3.6f, -0.5f);
		// The balloon's trigger is 2 deep so the day cells at z 0 fall inside it from z -0.5.
		balloonObj.transform.localScale = new Vector3(1, 1, 2);
		Rigidbody body = balloonObj.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		balloonObj.AddComponent<Collider>().isTrigger = true;
		balloonObj.AddComponent<AudioSource>().playOnAwake = false;
		Mongolfiera balloon = balloonObj.AddComponent<Mongolfiera>();
		balloon.sprite = Sprite("Sprite", balloonObj, 0, 0, 0);
		balloon.shadow = Sprite("Shadow", balloonObj, 0, -0.6f, 0.1f, 0.9f, 0.3f);
		balloon.cam = cam;
		balloon.lockLayer = lockLayer;
		balloon.sfx_click = Clip();
		balloon.sfx_deClick = Clip();
		scroller.balloon = balloon;

		// The app screen is built first because the score screen, the games and every skyline take
		// it.
		GameObject screenApp = AppScreenPrefab();
		GameObject screenScore = ScoreScreenPrefab(screenApp);
		GameObject tooEarly = ClosableScreen("SCREEN_TooEarly");
		Engine.RegisterResource("Schermate/SCREEN_NoConnection", NoConnectionPrefab());

		var games = new Games(screenScore, screenApp);
		// Five cells to a row: n = 7 gives col 1, row 1, at (-2.4, 0.4).
		GameObject caselle = Obj("Caselle", main, 0, 0, 0);
		var days = new DayItem[15];
		for (int n = 1; n <= 15; n++)
		{
			int col = (n - 1) % 5, row = (n - 1) / 5;
			GameObject cell = Obj("DayItem_" + n, caselle, -4.8f + col * 2.4f, 2.6f - row * 2.2f, 0, 2, 1.8f);
			// Day cells are on layer 11.
			cell.layer = 11;
			cell.AddComponent<Collider>();
			DayItem day = cell.AddComponent<DayItem>();
			// Each cell reveals three days after the one before; AddDays carries over month ends,
			// so day and month are read back from the result.
			DateTime reveal = new DateTime(2014, 6, 12).AddDays(3 * (n - 1));
			day.revealDay = reveal.Day;
			day.revealMonth = reveal.Month;
			day.gameID = n;
			// The skyline index equals n, matching the resource registered below.
			day.Skyline = n;
			day.TooEarlyScreen = tooEarly;
			// Every cell builds and owns its own game prefab.
			day.relatedGame = games.Build(n);
			day.gestureSprite = Tex();
			day.gameDescription = "DAY " + n;
			day.spriteDay = Sprite("Date", cell, 0, 0, -0.1f);
			day.spriteBalloon = Sprite("BalloonMark", cell, 0, 0.3f, -0.1f, 0.3f, 0.3f);
			day.appIcon = Sprite("AppIcon", cell, 0.3f, -0.3f, -0.2f, 0.3f, 0.3f, false);
			// The app icon has both its renderer off and its object inactive.
			day.appIcon.SetActive(false);
			day.baglioreA = Sprite("FlareA", cell, 0, 0, 0.1f, 1.3f, 1.3f);
			day.baglioreB = Sprite("FlareB", cell, 0, 0, 0.1f, 1.3f, 1.3f);
			day.medal_1 = Sprite("Medal_1", cell, -0.3f, -0.4f, -0.2f, 0.15f, 0.15f);
			day.medal_2 = Sprite("Medal_2", cell, 0, -0.4f, -0.2f, 0.15f, 0.15f);
			day.medal_3 = Sprite("Medal_3", cell, 0.3f, -0.4f, -0.2f, 0.15f, 0.15f);
			days[n - 1] = day;
			Engine.RegisterResource("Skylines/SCREEN_SKYLINE_" + n, SkylinePrefab(n, screenApp));
		}
		settings.days = days;
		calendarObjects.mainCalendar = calendar;
		calendarObjects.mainCaselle = caselle;
		calendarObjects.mainCamera = camObj;
		calendarObjects.mongolfiera = balloonObj;

		// The tutorials sit at z -1, just in front of the map.
		GameObject tutorials = Obj("Tutorials", null, 0, 0, -1);
		GameObject tutBalloon = Obj("TUT_Balloon", tutorials, 0, -2.2f, 0);
		TutorialBalloon hint = tutBalloon.AddComponent<TutorialBalloon>();
		hint.floatText = Text("Text", tutBalloon, 0, 0.6f, 0, "DRAG THE BALLOON ONTO A DAY").gameObject;
		hint.gestureSprite = Sprite("Hand", tutBalloon, 0, 0, 0);
		hint.startPos = Obj("Start", tutBalloon, 0, -1.4f, 0);
		hint.endPos = Obj("End", tutBalloon, 0, 1.4f, 0);
		gm.MedalTutorialWin = MedalTutorial("TUT_WinMedals_Win", tutorials, "YOU WON MEDALS!");
		gm.MedalTutorialLose = MedalTutorial("TUT_WinMedals_Lose", tutorials, "PLAY AGAIN TO WIN MEDALS!");
		GameObject tutPins = Obj("TUT_WinPins", tutorials, 0, 3, 0);
		tutPins.AddComponent<TutorialWinPins>().floatText = Text("Text", tutPins, 0, 0, 0, "A CONTINENT IS COMPLETE!").gameObject;

		GameObject finalScreen = ClosableScreen("SCREEN_Final");
		// The five continents sit at x -7, -3.5, 0, 3.5 and 7; each pin starts at y 9, above its
		// spawn point at y 1 and its target at y 4.
		for (int i = 0; i < 5; i++)
		{
			string c = Continents[i];
			float x = -7 + i * 3.5f;
			GameObject glow = Sprite("GLOW_" + c, null, x, 3.9f, 0.5f, 3, 1.5f, false);
			glow.AddComponent<CountryGlow>();
			GameObject pinObj = Sprite("PIN_" + c, null, x, 9, -0.3f, 0.5f, 0.8f);
			pinObj.AddComponent<AudioSource>().playOnAwake = false;
			PinAnimation pin = pinObj.AddComponent<PinAnimation>();
			pin.lockLayer = lockLayer;
			pin.spawnPosition = Obj("PIN_" + c + "_Spawn", null, x, 1, -0.3f);
			pin.targetPosition = Obj("PIN_" + c + "_Target", null, x, 4, -0.3f);
			pin.scroller = camObj;
			pin.balloon = balloonObj;
			pin.GlowA = Sprite("PIN_" + c + "_GlowA", null, x, 1, -0.2f, 2, 2, false);
			pin.GlowB = Sprite("PIN_" + c + "_GlowB", null, x, 1, -0.2f, 2, 2, false);
			pin.finishScreen = finalScreen;
			pin.pinTutorial = tutPins;
			// The glow and pin fields are looked up by continent name, so a missing field throws
			// here.
			typeof(GameManager).GetField("glow" + c).SetValue(gm, glow);
			typeof(GameManager).GetField("pin" + c).SetValue(gm, pinObj);
		}

		GameObject audio = Obj("Audio", null, 0, 0, 0);
		foreach (string s in new[] { "MapWind", "MapMusic", "GameAmbient", "GameMusic", "SystemFX" })
		{
			AudioSource source = Obj(s, audio, 0, 0, 0).AddComponent<AudioSource>();
			// Only MapMusic plays on awake and loops; every source starts at volume 0.
			source.playOnAwake = s == "MapMusic";
			source.loop = s == "MapMusic";
			source.clip = Clip();
			source.volume = 0;
		}

		Obj("GoogleAnalytics", null, 0, 0, 0).AddComponent<GoogleAnalytics>();

		// The camera is at z -20, so local z 16 puts the ticker and buttons at world z -4, between
		// the camera and the lock layer.
		TextMesh ticker = Text("Ticker", camObj, 0, -4.6f, 16);
		ticker.transform.localScale = new Vector3(6, 0.4f, 1);
		ticker.gameObject.AddComponent<TickerText>().upperOnly = true;

		InfoButton info = Button("InfoButton", camObj, -8, 4.2f, 16, 0.8f, 0.8f).AddComponent<InfoButton>();
		info.CreditsScreen = ClosableScreen("SCREEN_Credits");
		Button("FacebookButton", camObj, -6.8f, 4.2f, 16, 0.8f, 0.8f).AddComponent<FacebookButton>();
		Button("ResetButton", camObj, -5.6f, 4.2f, 16, 0.8f, 0.8f).AddComponent<DeleteSave>();
		Sprite("MenuArrow", camObj, 8, -4, 16, 0.5f, 0.5f).AddComponent<SpinnerAlign>().cam = cam;
	}

	static GameObject MedalTutorial(string name, GameObject parent, string text)
	{
		GameObject g = Obj(name, parent, 0, -1, 0);
		TutorialWinMedals t = g.AddComponent<TutorialWinMedals>();
		t.floatText = Text("Text", g, 0, 0, 0, text).gameObject;
		t.floatArrow = Sprite("Arrow", g, 0, 0.8f, 0, 0.4f, 0.4f);
		return g;
	}

	static GameObject NoConnectionPrefab()
	{
		GameObject screen = Sprite("SCREEN_NoConnection", null, 0, 0, 0, 17.8f, 10);
		// A collider but no button script.
		screen.AddComponent<Collider>(); // a modal: its backdrop takes every touch that falls on it
		// The result goes to RegisterResource without passing through MakePrefab.
		Button("ButtonRefresh", screen, 0, -0.2f, -0.5f, 0.2f, 0.1f).AddComponent<ButtonRefresh>();
		return screen;
	}

	static GameObject SkylinePrefab(int n, GameObject appScreen)
	{
		GameObject root = Obj("SCREEN_SKYLINE_" + n, null, 0, 0, 0);
		SkylineScreen sky = root.AddComponent<SkylineScreen>();
		sky.appScreen = appScreen;
		sky.whoosh = Clip();
		sky.mg_ambient = Clip();
		sky.mg_ambient_vol = 0.6f;
		// Each layer is a pair of 17.8 wide sprites at x 0 and 17.8, lying side by side, with
		// layers stepping nearer from z 0.9 to 0.4.
		sky.back_1 = Sprite("Back_1", root, 0, 0, 0.9f, 17.8f, 10);
		sky.back_2 = Sprite("Back_2", root, 17.8f, 0, 0.9f, 17.8f, 10);
		sky.mid_1 = Sprite("Mid_1", root, 0, -1, 0.8f, 17.8f, 6);
		sky.mid_2 = Sprite("Mid_2", root, 17.8f, -1, 0.8f, 17.8f, 6);
		sky.top_1 = Sprite("Top_1", root, 0, -2, 0.7f, 17.8f, 4);
		sky.top_2 = Sprite("Top_2", root, 17.8f, -2, 0.7f, 17.8f, 4);
		sky.balloon = Sprite("Balloon", root, -5, 2, 0.6f);
		sky.element = Sprite("Element", root, 0, 0, 0.5f, 3, 3);
		sky.presentation = Obj("Presentation", root, 0, 0, 0.4f);
		sky.gestureSprite = Sprite("Gesture", sky.presentation, -3, 1, 0);
		sky.descriptionText = Text("Description", sky.presentation, 2, 1, 0);
		Button("StartButton", root, 0, -3, -1, 3, 1).AddComponent<StartButton>().target = root.transform;
		// Both skip buttons share one spot; the one for the animation is nearer, at z -2.
		GameObject skipAnimation = Button("SkipSkylineButton", root, 7.6f, 3.8f, -2);
		skipAnimation.AddComponent<SkipSkylineButton>().target = sky;
		skipAnimation.AddComponent<SkipAlign>();
		GameObject skipGame = Button("SkipSkylineGame", root, 7.6f, 3.8f, -1);
		skipGame.AddComponent<SkipSkylineGame>().target = root.transform;
		skipGame.AddComponent<SkipAlign>();
		// Only skyline 10 gets this extra sound component.
		if (n == 10) root.AddComponent<HongKongSound>().clip = Clip();
		return root;
	}

	static GameObject AppScreenPrefab()
	{
		GameObject root = Sprite("SCREEN_App", null, 0, 0, 0, 1, 1);
		root.AddComponent<AudioSource>().playOnAwake = false;
		AppScreen app = root.AddComponent<AppScreen>();
		app.text = Text("AppName", root, 0, 3.6f, -0.1f);
		// The landscape and portrait screenshots share a position.
		app.screenshotLandscape = Button("ScreenshotLandscape", root, -3, 0, -0.1f, 5, 2.8f);
		app.screenshotPortrait = Button("ScreenshotPortrait", root, -3, 0, -0.1f, 1.8f, 3.2f);
		app.screenshotLandscape.AddComponent<OpenScreenshot>();
		app.screenshotPortrait.AddComponent<OpenScreenshot>();
		app.spinner = Sprite("Loading", root, -3, 0, -0.2f, 0.5f, 0.5f);
		app.spinner.AddComponent<Loading>();
		app.screenshotLandscapeBig = Sprite("ScreenshotLandscapeBig", root, 0, 0, -1, 15, 8.4f, false);
		app.screenshotPortraitBig = Sprite("ScreenshotPortraitBig", root, 0, 0, -1, 5, 9, false);
		app.screenshotBG = Button("ScreenshotBG", root, 0, 0, -0.9f, 17.8f, 10);
		// The full-screen screenshot backdrop starts with its renderer and collider off.
		app.screenshotBG.renderer.enabled = false;
		app.screenshotBG.collider.enabled = false;
		app.screenshotBG.AddComponent<OpenScreenshot>();
		app.closeBTN = Sprite("CloseBig", root, 7.5f, 4, -1.1f, 0.8f, 0.8f, false);
		app.downloadButton = Button("DownloadButton", root, 4, -1, -0.1f, 3.5f, 1.2f);
		app.downloadButton.AddComponent<DownloadButton>();
		Button("QuitCheck", root, 8, 4.3f, -0.1f, 0.8f, 0.8f).AddComponent<QuitCheck>();
		return Engine.MakePrefab(root);
	}

	static GameObject ScoreScreenPrefab(GameObject appScreen)
	{
		GameObject root = Obj("SCREEN_Score", null, 0, 0, 0);
		root.AddComponent<AudioSource>().playOnAwake = false;
		ScoreScreen score = root.AddComponent<ScoreScreen>();
		score.appScreen = appScreen;
		score.background = Sprite("Background", root, 0, 0, 0.1f, 17.8f, 10);
		score.texStandard = Tex();
		score.texDemo = Tex();
		score.mascotteLoseTex = Tex();
		score.mascotte = Sprite("Mascotte", root, -5, -1, 0, 3, 4);
		score.star1 = Sprite("Star_1", root, -2, 1.5f, 0, 1.5f, 1.5f, false);
		score.star2 = Sprite("Star_2", root, 0, 1.5f, 0, 1.5f, 1.5f, false);
		score.star3 = Sprite("Star_3", root, 2, 1.5f, 0, 1.5f, 1.5f, false);
		score.text = Text("Rating", root, 0, -0.5f, 0);
		score.loseMusic = Clip();
		score.coccarda1 = Clip();
		score.coccarda2 = Clip();
		score.coccarda3 = Clip();
		// The prize and back buttons share a spot at (3, -3).
		score.button_prize = Button("PrizeButton", root, 3, -3, -0.1f, 3, 1);
		score.button_prize.AddComponent<PrizeButton>();
		score.button_back = Button("button_back", root, 3, -3, -0.1f, 3, 1);
		score.button_back.AddComponent<QuitCheck>();
		Button("RestartButton", root, -1, -3, -0.1f, 3, 1).AddComponent<RestartButton>();
		return Engine.MakePrefab(root);
	}
}
