// The map, through the host's level 0: start, catalogue, ticker, day cells, scroll, balloon,
// skyline, app screen, tutorials, buttons, installed partner apps, resume.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests
{
	const string Balloon = "MAIN_GROUP/Calendar/Mongolfiera";
	const string Camera = "MAIN_GROUP/Main Camera";
	/// <summary>
	/// Replaces only the exact text "enabled": "ok", with that spacing, by "no".
	/// </summary>
	static string Demo(string text) => text.Replace("\"enabled\": \"ok\"", "\"enabled\": \"no\"");

	/// <summary>
	/// Skips the skyline animation, then the game, with a wait after each tap.
	/// </summary>
	static readonly string[] SkipGame = { "tap SCREEN_SKYLINE_2(Clone)/SkipSkylineButton", "wait 0.3", "tap SCREEN_SKYLINE_2(Clone)/SkipSkylineGame", "wait 1" };

	[Fact]
	public void Start_gives_the_manager_its_day_audio_and_catalogue_and_sets_notifications()
	{
		using var w = new World();
		w.Start("wait 1");
		// dayNow must be today's day of the year.
		Assert.Equal(DateTime.Now.DayOfYear, w.GM.dayNow);
		Assert.Same(w.Find("Audio/MapMusic").audio, w.GM.MapMusic);
		Assert.True(w.GM.MapMusic.isPlaying);
		Assert.True(w.GM.canStart);
		Assert.Contains("notify: cancel all", w.Output);
		DateTime now = DateTime.Now;
		// The schedule line must appear exactly when today's day of year falls in the half-open
		// window between the two days built from the 2014 calendar.
		bool window = now.DayOfYear >= new DateTime(2014, 6, 12).DayOfYear && now.DayOfYear < new DateTime(2014, 7, 30).DayOfYear;
		Assert.Equal(window, w.Output.Contains("notify: schedule"));
	}

	[Fact]
	public void Catalogue_enabled_gives_full_mode_with_device_id_on_store_links()
	{
		using (var w = new World())
		{
			w.Start("wait 1");
			Assert.True(w.GM.fullMode);
			// Only app 1's store link must carry the device id as aid; app 4's link must end
			// without it.
			Assert.Equal("Partner App 1", w.GM.app_name[0]);
			Assert.EndsWith("id=com.example.partner01&aid=device42", w.GM.url_store[0]);
			Assert.EndsWith("id=com.example.partner04", w.GM.url_store[3]);
			Assert.Equal("partner02://", PlayerPrefs.GetString("protocol_1"));
		}
		// A catalogue of 20 apps fills 20 slots; the empty ones are not taken for installed apps.
		using (var w = new World(text => string.Join("\n", text.Split('\n').Take(21)).TrimEnd(',') + "\n]}"))
		{
			// Creates a package folder for app 1 under the working directory before start.
			Directory.CreateDirectory("data/data/com.example.partner01");
			// Slot 31 lies past the 20 filled slots, and its stored value must come through
			// unchanged.
			PlayerPrefs.SetInt("Check_App_31", 1);
			w.Start("wait 1");
			Assert.True(w.GM.canStart);
			Assert.Equal("Partner App 20", w.GM.app_name[19]);
			Assert.Equal(1, PlayerPrefs.GetInt("Check_App_31"));
		}
	}

	[Fact]
	public void Catalogue_not_enabled_gives_demo_mode_with_plain_days()
	{
		using var w = new World(Demo);
		w.Start("wait 1");
		Assert.False(w.GM.fullMode);
		// In demo mode, day 9's Date must be hidden and no app names may be loaded.
		Assert.False(w.Active("DayItem_9/Date"));
		Assert.Null(w.GM.app_name[0]);
	}

	[Theory]
	[InlineData("no server")]
	[InlineData("{ not json")]
	[InlineData("{\"status\": \"KO\", \"message\": \"closed\"}")]
	public void Catalogue_failure_shows_a_no_connection_screen_that_blocks_the_map(string answer)
	{
		// The no-server row uses new World(null); each other row replaces the catalogue with the
		// given text.
		using var w = answer == "no server" ? new World(null) : new World(_ => answer);
		w.Start("wait 1");
		Assert.True(w.Active("SCREEN_NoConnection(Clone)"));
		// A modal: the balloon under it can't be dragged, and the skyline's skip corner is dead.
		w.Land(2).Run("tap 1190 630", "wait 1", "tap 1190 630", "wait 1");
		Assert.Null(w.Find("SCREEN_SKYLINE_2(Clone)"));
		Assert.Null(w.Find("SCREEN_App(Clone)"));
	}

	[Fact]
	public void Refresh_on_the_no_connection_screen_reloads_the_level()
	{
		using var w = new World(null);
		// Keeps the old MAIN_GROUP so the refresh can be shown to have built a new one.
		GameObject before = w.Start("wait 1").Find("MAIN_GROUP");
		w.Run("tap SCREEN_NoConnection(Clone)/ButtonRefresh", "wait 0.5");
		Assert.NotSame(before, w.Find("MAIN_GROUP"));
		Assert.True(w.Active("SCREEN_NoConnection(Clone)"));
	}

	[Fact]
	public void Ticker_scrolls_the_feed_lines_or_the_fixed_line_without_server()
	{
		using (var w = new World())
		{
			w.Start("wait 1");
			Assert.Equal("FLY THE BALLOON TO TODAY'S CITY!", w.Get<TextMesh>("Ticker").text);
			float x = w.Find("Ticker").transform.localPosition.x;
			// After 18 seconds, the ticker must show the next feed line and must have moved.
			w.Run("wait 18");
			Assert.Equal("A NEW MINI-GAME OPENS EVERY THREE DAYS.", w.Get<TextMesh>("Ticker").text);
			Assert.NotEqual(x, w.Find("Ticker").transform.localPosition.x);
		}
		using (var w = new World(null))
		{
			// Without a server, the fixed line must show after six seconds.
			w.Start("wait 6");
			Assert.Equal("WELCOME TO THE WORLD CUP 2014 CALENDAR!", w.Get<TextMesh>("Ticker").text);
		}
	}

	[Fact]
	public void Day_cells_lock_flare_open_and_show_medals_and_opened_icons()
	{
		using var w = new World();
		PlayerPrefs.SetInt("1_SCORE", 2);
		PlayerPrefs.SetInt("Opened_App_1", 1);
		w.Start();
		// dayNow is changed after Start but before any frame runs, so the 2 s wait lays out the
		// cells for that day.
		w.GM.dayNow = new DateTime(DateTime.Now.Year, 6, 15).DayOfYear;
		w.Run("wait 2");
		// Day 1 is expected done with medal 2 and its opened icon, day 2 flared with no icon, and
		// day 3 locked with its Date and no balloon mark.
		Assert.False(w.Active("DayItem_1/Date"));
		Assert.True(w.Active("DayItem_1/Medal_2"));
		Assert.False(w.Active("DayItem_1/Medal_3"));
		Assert.True(w.Active("DayItem_1/AppIcon") && w.Find("DayItem_1/AppIcon").renderer.enabled);
		Assert.False(w.Active("DayItem_1/FlareA"));
		Assert.True(w.Active("DayItem_2/FlareA"));
		Assert.False(w.Active("DayItem_2/AppIcon"));
		Assert.True(w.Active("DayItem_3/Date"));
		Assert.False(w.Active("DayItem_3/BalloonMark"));
	}

	[Fact]
	public void Map_scrolls_with_a_drag_and_the_wheel_and_springs_back_inside_its_bounds()
	{
		using var w = new World();
		// A drag 400 pixels to the left must move the camera right of x = 1.
		w.Start("wait 1", "press 640 300", "move 440 300", "move 240 300", "release", "wait 1");
		float dragged = w.Find(Camera).transform.position.x;
		Assert.True(dragged > 1, "camera x " + dragged);
		// The wheel must push the camera past -9.5 at first; within three seconds it must settle
		// between -9.6 and -9.0.
		w.Run("wheel -40", "wait 0.2");
		Assert.True(w.Find(Camera).transform.position.x < -9.5f);
		w.Run("wait 3");
		Assert.InRange(w.Find(Camera).transform.position.x, -9.6f, -9.0f);
	}

	[Fact]
	public void Balloon_released_on_a_day_lands_there_and_opens_its_skyline()
	{
		using var w = new World();
		w.Start("wait 1", "press " + Balloon, "move MAIN_GROUP/Caselle/DayItem_2", "wait 0.5", "release");
		w.Run("wait 0.5");
		// Half a second after release, the LockLayer collider must block input during the flight;
		// two seconds later it must be off again, with the skyline open.
		Assert.True(w.Find("LockLayer").collider.enabled);
		w.Run("wait 2");
		Assert.True(w.Active("MAIN_GROUP/Main Camera/SCREEN_SKYLINE_2(Clone)"));
		Assert.False(w.Find("LockLayer").collider.enabled);
		Assert.InRange(w.Find(Balloon).transform.position.x, -2.5f, -2.1f);
		// Landing on day 2 must store Opened_App_2 as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Opened_App_2"));
	}

	[Fact]
	public void Balloon_dragged_to_the_screen_edge_pans_the_camera()
	{
		using var w = new World();
		// The balloon is held at x = 30, near the left edge, for one second.
		w.Start("wait 1", "press " + Balloon, "move 30 200", "wait 1");
		Assert.True(w.Find(Camera).transform.position.x < -3);
	}

	[Fact]
	public void Balloon_on_a_locked_day_opens_the_too_early_screen_which_a_tap_closes()
	{
		using var w = new World();
		w.Start();
		// dayNow is changed before landing, so day 3 counts as locked.
		w.GM.dayNow = new DateTime(DateTime.Now.Year, 6, 15).DayOfYear;
		w.Land(3);
		Assert.True(w.Active("SCREEN_TooEarly(Clone)"));
		Assert.False(w.Active("SCREEN_SKYLINE_3(Clone)"));
		w.Run("tap SCREEN_TooEarly(Clone)/Close", "wait 0.5");
		Assert.Null(w.Find("SCREEN_TooEarly(Clone)"));
	}

	[Fact]
	public void Skyline_skips_its_animation_then_the_game_to_the_app_screen()
	{
		using var w = new World();
		w.Start().Land(2);
		w.Run("tap SCREEN_SKYLINE_2(Clone)/SkipSkylineButton", "wait 0.5");
		// Skipping the animation must destroy its button and start the game ambient sound.
		Assert.Null(w.Find("SkipSkylineButton"));
		Assert.True(w.GM.GameAmbient.isPlaying);
		w.Run("tap SCREEN_SKYLINE_2(Clone)/SkipSkylineGame", "wait 0.5");
		Assert.Null(w.Find("SCREEN_SKYLINE_2(Clone)"));
		Assert.True(w.Active("SCREEN_App(Clone)"));
		Assert.Equal(2, w.GM.currentGameID);
	}

	[Fact]
	public void Skyline_skip_game_in_demo_mode_returns_to_the_balloon()
	{
		using var w = new World(Demo);
		w.Start().Land(2);
		w.Run(SkipGame);
		Assert.Null(w.Find("SCREEN_SKYLINE_2(Clone)"));
		Assert.Null(w.Find("SCREEN_App(Clone)"));
		Assert.False(w.Find("LockLayer").collider.enabled);
	}

	[Fact]
	public void App_screen_shows_the_partner_app_its_big_screenshot_and_opens_the_store()
	{
		using var w = new World();
		w.Start().Land(2);
		w.Run(SkipGame);
		const string app = "SCREEN_App(Clone)/";
		Assert.Equal("PARTNER APP 3", w.Get<TextMesh>(app + "AppName").text);
		Assert.False(w.Find(app + "Loading").renderer.enabled);
		Assert.NotNull(w.Find(app + "ScreenshotLandscape").renderer.material.mainTexture);
		// The portrait screenshot must be parked at y = 9999 while the landscape one shows.
		Assert.Equal(9999, w.Find(app + "ScreenshotPortrait").transform.position.y);
		Assert.Equal(1, PlayerPrefs.GetInt("Check_App_2"));
		w.Run("tap " + app + "ScreenshotLandscape", "wait 0.1");
		Assert.True(w.Find(app + "ScreenshotLandscapeBig").renderer.enabled);
		w.Run("tap " + app + "ScreenshotBG", "wait 0.1");
		Assert.False(w.Find(app + "ScreenshotLandscapeBig").renderer.enabled);
		w.Run("tap " + app + "DownloadButton", "wait 0.5");
		// The opened store link must carry app 3's id and the device id.
		Assert.Contains("open: http://cloud.games.example/store/details.php?id=com.example.partner03&aid=device42", w.Output);
		w.Run("tap " + app + "QuitCheck", "wait 0.5");
		Assert.Null(w.Find("SCREEN_App(Clone)"));
	}

	[Fact]
	public void Balloon_hint_shows_until_the_first_grab()
	{
		using var w = new World();
		w.Start("wait 1");
		Assert.True(w.Active("Tutorials/TUT_Balloon"));
		// A press and release without a move must remove the hint, and a new start must not bring
		// it back.
		w.Run("press " + Balloon, "release", "wait 0.1");
		Assert.Null(w.Find("Tutorials/TUT_Balloon"));
		w.Start("wait 0.1");
		Assert.Null(w.Find("Tutorials/TUT_Balloon"));
	}

	[Fact]
	public void Credits_open_and_close_and_the_facebook_page_opens()
	{
		using var w = new World();
		w.Start("wait 1", "tap InfoButton", "wait 0.1");
		Assert.True(w.Active("SCREEN_Credits(Clone)"));
		w.Run("tap SCREEN_Credits(Clone)/Close", "wait 0.5", "tap FacebookButton", "wait 0.5");
		Assert.Null(w.Find("SCREEN_Credits(Clone)"));
		Assert.Contains("open: https://www.facebook.com/", w.Output);
	}

	[Fact]
	public void Reset_button_and_F12_delete_the_save_and_reload()
	{
		using var w = new World();
		PlayerPrefs.SetInt("1_SCORE", 3);
		// ResetButton, followed by a two-second wait, must clear the saved score and log the
		// deletion.
		GameObject first = w.Start("wait 1", "tap ResetButton", "wait 2").Find("MAIN_GROUP");
		Assert.Equal(0, PlayerPrefs.GetInt("1_SCORE"));
		Assert.Contains("log: ALL PLAYERPREFS DELETED", w.Output);
		PlayerPrefs.SetInt("1_SCORE", 3);
		// F12 must clear the score set again and reload the level, so a new MAIN_GROUP must exist.
		w.Run("key F12", "wait 1");
		Assert.Equal(0, PlayerPrefs.GetInt("1_SCORE"));
		Assert.NotSame(first, w.Find("MAIN_GROUP"));
	}

	[Fact]
	public void Partner_app_seen_then_installed_is_reported_once_on_the_next_download()
	{
		using var w = new World();
		w.Start().Land(2);
		w.Run(SkipGame);
		// The app 3 package folder appears only after its app screen was seen; two pause and
		// resume rounds follow.
		Directory.CreateDirectory("data/data/com.example.partner03");
		w.Run("pause", "resume", "wait 1", "pause", "resume", "wait 1");
		Assert.Equal(2, PlayerPrefs.GetInt("Check_App_2"));
		string output = w.Output;
		int first = output.IndexOf("analytics: Partner App 3 È STATA INSTALLATA");
		Assert.True(first >= 0);
		// Searching again from one past the first hit must find nothing, so the installed event is
		// sent exactly once.
		Assert.Equal(-1, output.IndexOf("analytics: Partner App 3 È STATA INSTALLATA", first + 1));
		Assert.Contains("parse: saved AppInstallate nome=Partner App 3", output);
	}

	[Fact]
	public void Resume_downloads_the_catalogue_again_and_the_days_follow_it()
	{
		using var w = new World();
		w.Start("wait 2");
		// Serves the demo catalogue from now on.
		w.Rewrite(Demo);
		// Right after the first pause and resume, full mode must still hold.
		w.Run("pause", "resume", "wait 1");
		Assert.True(w.GM.fullMode);
		w.Run("wait 2", "pause", "resume", "wait 1");
		// After another pause and resume, demo mode must hold, day 9's icon must be gone and the
		// map must still be startable.
		Assert.False(w.GM.fullMode);
		Assert.False(w.Active("DayItem_9/AppIcon"));
		Assert.True(w.GM.canStart);
	}
}
