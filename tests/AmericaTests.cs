// The America games, the start of a game, the Skip button and the score screen, played from the
// map with the host's touches.
using UnityEngine;
using Xunit;

/// <summary>
/// Each scenario builds its own World inside a using block, so every world is disposed when its
/// block ends.
/// </summary>
public class AmericaTests
{
	[Fact]
	public void Skyline_start_button_counts_down_then_runs_the_game()
	{
		using var w = new World();
		// Lands the balloon on day 3, taps the skyline's StartButton and lets one second pass. The
		// GetReady countdown must be showing, the calendar hidden and the game not yet running.
		w.Start().Land(3).Run("tap SCREEN_SKYLINE_3(Clone)/StartButton", "wait 1");
		Assert.True(w.Active("MG_1_3_GAME/GetReady"));
		Assert.False(w.Active("MAIN_GROUP/Calendar"));
		Assert.False(w.Get<MG_1_3_MAIN>("MG_1_3_GAME").gameRunning);
		// Four seconds after the tap in all, GetReady must be destroyed, so Find gives null, the
		// game must be running and game 3 must be current.
		w.Run("wait 3");
		Assert.Null(w.Find("MG_1_3_GAME/GetReady"));
		Assert.True(w.Get<MG_1_3_MAIN>("MG_1_3_GAME").gameRunning);
		Assert.Equal(3, w.GM.currentGameID);
	}

	[Fact]
	public void Skip_button_leaves_the_game_for_the_map()
	{
		using var w = new World();
		// Half a second after Skip is tapped, the game object must be gone and the balloon and app
		// screen must be back.
		w.Play(1).Run("tap MG_1_1_GAME/_CLOCK/Skip", "wait 0.5");
		Assert.Null(w.Find("MG_1_1_GAME"));
		Assert.True(w.Active("MAIN_GROUP/Calendar/Mongolfiera"));
		Assert.True(w.Active("SCREEN_App(Clone)"));
	}

	[Fact]
	public void MG_1_1_holding_an_arrow_to_the_finish_wins_and_the_clock_running_out_loses()
	{
		using (var w = new World())
		{
			w.Play(1).Run("press MG_1_1_GAME/MG_1_1_ControlsAlign/GoRight", "wait 1", "release");
			Assert.Equal(3, w.Stars());
		}
		using (var w = new World())
		{
			// The same one-second hold, started after 9.6 seconds, must give zero stars and no
			// STARS line at all; the MG_1_2 fall below instead expects "STARS: 0".
			w.Play(1).Run("wait 9.6", "press MG_1_1_GAME/MG_1_1_ControlsAlign/GoRight", "wait 1", "release");
			Assert.Equal(0, w.Stars());
			Assert.DoesNotContain("STARS", w.Output);
		}
	}

	[Fact]
	public void MG_1_2_tilting_against_the_fall_survives_for_three_stars_and_a_fall_loses()
	{
		using (var w = new World())
		{
			GameObject surfer = w.Play(2).Find("MG_1_2_GAME/Surfer");
			// Steps the engine frame by frame for at most 600 frames and stops early once the
			// surfer is destroyed, since a destroyed GameObject tests false.
			for (int i = 0; i < 600 && surfer; i++)
			{
				// Maps the angle from 0..360 to -180..180, so a lean of 350 degrees becomes -10.
				float z = surfer.transform.localEulerAngles.z;
				if (z > 180) z -= 360;
				// Proportional term plus damping term: 10 times the lean in radians plus 5 times
				// the z spin, divided by 1.9 and then clamped to -1..1. For example, a 5 degree
				// lean at rest gives 10 × 0.0873 / 1.9 ≈ 0.46.
				float a = (10 * z * Mathf.Deg2Rad + 5 * surfer.rigidbody.angularVelocity.z) / 1.9f;
				Input.acceleration = new Vector3(Mathf.Clamp(a, -1, 1), 0, 0);
				// Calling Engine.Step directly lets the tilt be set again before every single
				// frame.
				Engine.Step();
			}
			Assert.Equal(3, w.Stars());
		}
		using (var w = new World())
		{
			// A fixed tilt of 1 instead of the controller must end in a fall, with "STARS: 0"
			// printed.
			w.Play(2).Run("tilt 1");
			Assert.Equal(0, w.Stars());
			Assert.Contains("STARS: 0", w.Output);
		}
	}

	[Fact]
	public void MG_1_3_climbing_every_step_wins_and_too_few_taps_run_out_of_time()
	{
		using (var w = new World())
		{
			w.Play(3);
			// Seventy taps at the centre of the 1280 by 720 screen must climb every step for three
			// stars.
			for (int i = 0; i < 70; i++) w.Run("tap 640 360");
			Assert.Equal(3, w.Stars());
		}
		using (var w = new World())
		{
			w.Play(3);
			for (int i = 0; i < 10; i++) w.Run("tap 640 360");
			Assert.Equal(0, w.Stars());
		}
	}

	[Fact]
	public void MG_1_3_mid_step_pose_follows_only_the_last_step()
	{
		using var w = new World();
		// Two taps 0.06 s apart. The pose is checked at 0, 0.04 and 0.10 s after the second tap:
		// it must still be stepOne at 0.04 s, which is 0.10 s after the first tap, and stepStand
		// by 0.10 s.
		w.Play(3).Run("tap 640 360", "wait 0.06", "tap 640 360");
		var player = w.Get<MG_1_3_Player>("MG_1_3_GAME/Player");
		// Reads the texture again on each call, so every assert sees the current frame's sprite.
		Texture sprite() => w.Find("MG_1_3_GAME/Player/Sprite").renderer.material.mainTexture;
		Assert.Same(player.stepOne, sprite());
		w.Run("wait 0.04");
		Assert.Same(player.stepOne, sprite());
		w.Run("wait 0.06");
		Assert.Same(player.stepStand, sprite());
	}

	[Fact]
	public void MG_1_4_dodging_the_moai_survives_and_a_hit_ends_the_run()
	{
		using (var w = new World())
		{
			// Drags the player to screen point 1100,200 and holds it there for 16 seconds before
			// letting go.
			w.Play(4).Run("press MG_1_4_GAME(Clone)/Player", "move 1100 200", "wait 16", "release");
			Assert.Equal(3, w.Stars());
		}
		using (var w = new World())
		{
			w.Play(4).Run("wait 4");
			// With no input, the player must be below world y -3.5 after four seconds, and the run
			// must be lost.
			Assert.True(w.Find("MG_1_4_GAME(Clone)/Player").transform.position.y < -3.5f);
			Assert.Equal(0, w.Stars());
		}
	}

	[Fact]
	public void MG_1_5_every_piece_on_its_place_wins_and_time_up_loses()
	{
		using (var w = new World())
		{
			w.Play(5).PlacePieces("MG_1_5_GAME");
			Assert.Equal(3, w.Stars());
		}
		using (var w = new World())
		{
			w.Play(5).Run("wait 21");
			Assert.Equal(0, w.Stars());
		}
	}

	[Fact]
	public void MG_1_5_a_piece_dragged_out_of_its_place_counts_no_more()
	{
		using var w = new World();
		var main = w.Play(5).Get<MG_1_5_MAIN>("MG_1_5_GAME");
		// The finger stays down on position 1 for 0.1 s, and the piece must already count as
		// placed.
		w.Run("press MG_1_5_GAME/Piece_1", "move MG_1_5_GAME/Position_1", "wait 0.1");
		Assert.Equal(1, main.placedPieces);
		// Moving the same finger on to position 2 must take the count back to zero.
		w.Run("move MG_1_5_GAME/Position_2", "wait 0.1", "release");
		Assert.Equal(0, main.placedPieces);
	}

	[Fact]
	public void Score_screen_keeps_the_best_updates_the_day_and_shows_stars_and_words()
	{
		using var w = new World();
		// A stored best of 1 for game 3: the perfect run below must raise it to 3, and the later
		// zero-star replay must leave it at 3.
		PlayerPrefs.SetInt("3_SCORE", 1);
		// The whole intro plays: its whoosh stops the map music.
		w.Start().Land(3).Run("wait 5", "tap SCREEN_SKYLINE_3(Clone)/StartButton", "wait 4");
		for (int i = 0; i < 70; i++) w.Run("tap 640 360");
		Assert.Equal(3, w.Stars());
		Assert.Equal(3, PlayerPrefs.GetInt("3_SCORE"));
		Assert.True(w.Active("DayItem_3/Medal_3"));
		Assert.True(w.Find("SCREEN_Score(Clone)/Star_3").renderer.enabled);
		Assert.Equal("PERFECT!", w.Get<TextMesh>("SCREEN_Score(Clone)/Rating").text);
		// Restart replays game 3, and half a second later the map music must be stopped.
		w.Run("tap SCREEN_Score(Clone)/RestartButton", "wait 0.5");
		Assert.False(w.GM.MapMusic.isPlaying);
		// Eleven seconds without taps must end the replay at zero stars with the rating BAD...
		w.Run("wait 11");
		Assert.Equal(0, w.Stars());
		Assert.Equal(3, PlayerPrefs.GetInt("3_SCORE"));
		Assert.Equal("BAD...", w.Get<TextMesh>("SCREEN_Score(Clone)/Rating").text);
		w.Run("tap SCREEN_Score(Clone)/PrizeButton", "wait 0.5");
		Assert.Null(w.Find("SCREEN_Score(Clone)"));
		Assert.True(w.Active("SCREEN_App(Clone)"));
	}

	[Fact]
	public void Score_screen_in_demo_mode_goes_back_to_the_map()
	{
		// The rewrite changes the catalogue's enabled value from ok to no, which gives demo mode.
		using var w = new World(text => text.Replace("\"enabled\": \"ok\"", "\"enabled\": \"no\""));
		w.Play(1).Run("wait 11");
		Assert.Equal(0, w.Stars());
		// In demo mode the score screen has no PrizeButton. Its back button must close the screen
		// with no app screen and start the map music again.
		Assert.False(w.Active("SCREEN_Score(Clone)/PrizeButton"));
		w.Run("tap SCREEN_Score(Clone)/button_back", "wait 0.5");
		Assert.Null(w.Find("SCREEN_Score(Clone)"));
		Assert.Null(w.Find("SCREEN_App(Clone)"));
		Assert.True(w.GM.MapMusic.isPlaying);
	}
}
