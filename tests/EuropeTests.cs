// The games of Europe, the continent pins with the final screen, and the map's hints.
using System.Linq;
using UnityEngine;
using Xunit;

public class EuropeTests
{
	/// <summary>
	/// Stores a score of 1 for each game from first to last, inclusive. For example, Won(1, 4) sets
	/// 1_SCORE through 4_SCORE.
	/// </summary>
	static void Won(int first, int last)
	{
		for (int i = first; i <= last; i++) PlayerPrefs.SetInt(i + "_SCORE", 1);
	}

	/// <summary>
	/// The first fish or orca whose collider is enabled and whose world position lies inside |x|
	/// &lt; 8 and |y| &lt; 4.5; null when there is none.
	/// </summary>
	static MG_5_1_Item Visible(bool orca) => Engine.SceneObjects.Select(g => g.GetComponent<MG_5_1_Item>())
		.FirstOrDefault(f => f != null && f.orca == orca && f.collider.enabled && Mathf.Abs(f.transform.position.x) < 8 && Mathf.Abs(f.transform.position.y) < 4.5f);

	[Fact]
	public void MG_5_1_tapped_fish_count_for_the_stars_and_the_orca_loses()
	{
		using (var w = new World())
		{
			var main = w.Play(13).Get<MG_5_1_MAIN>("MG_5_1_GAME");
			while (main.gameRunning)
			{
				MG_5_1_Item fish = Visible(false);
				// When no fish is in view, waits 0.1 s and looks again.
				if (fish == null) { w.Run("wait 0.1"); continue; }
				Vector2 at = Engine.ScreenPoint(fish.gameObject);
				w.Run($"tap {at.x} {at.y}");
			}
			Assert.True(main.score >= 9, "score " + main.score);
			Assert.Equal(3, w.Stars());
		}
		using (var w = new World())
		{
			var main = w.Play(13).Get<MG_5_1_MAIN>("MG_5_1_GAME");
			MG_5_1_Item orca;
			while ((orca = Visible(true)) == null) w.Run("wait 0.1");
			Vector2 at = Engine.ScreenPoint(orca.gameObject);
			w.Run($"tap {at.x} {at.y}");
			// The game must stop at once when the orca is tapped.
			Assert.False(main.gameRunning);
			Assert.Equal(0, w.Stars());
		}
		using (var w = new World())
		{
			// A fish tapped in the last three seconds leaves the spawns going.
			var main = w.Play(13).Get<MG_5_1_MAIN>("MG_5_1_GAME");
			MG_5_1_Item fish;
			while (main.nowTimer > 2.5f || (fish = Visible(false)) == null) w.Run("wait 0.1");
			Vector2 at = Engine.ScreenPoint(fish.gameObject);
			w.Run($"tap {at.x} {at.y}");
			// After the tap, SpawnItem must still be pending.
			Assert.True(main.IsInvoking("SpawnItem"));
		}
	}

	[Fact]
	public void MG_5_2_a_tap_after_the_hour_strikes_scores_by_time_left_a_tap_before_loses_and_no_tap_runs_out()
	{
		using (var w = new World())
		{
			// Two taps 4.2 s in. The clock must have started before 15 s, there must be exactly
			// one EndMiniGame, and the result must be three stars.
			w.Play(14).Run("wait 4.2", "tap MG_5_2_GAME/Teacup", "tap MG_5_2_GAME/Teacup");
			Assert.True(Time.time < 15, "the clock started late: " + Time.time);
			Assert.Single(Engine.SceneObjects, g => g.GetComponent<EndMiniGame>() != null);
			Assert.Equal(3, w.Stars());
		}
		using (var w = new World())
		{
			// A tap at 1 s must bring up END_Lose and zero stars.
			w.Play(14).Run("wait 1", "tap MG_5_2_GAME/Teacup");
			Assert.True(w.Active("END_Lose(Clone)"));
			Assert.Equal(0, w.Stars());
		}
		using (var w = new World())
		{
			w.Play(14).Run("wait 20");
			Assert.Equal(0, w.Stars());
		}
	}

	[Fact]
	public void MG_5_3_five_right_ingredients_win_a_wrong_one_costs_one_and_the_strip_can_run_out()
	{
		const string item = "tap MG_5_3_GAME/Ingredients/Item_";
		using (var w = new World())
		{
			// Items 1, 2, 4 and 5, then item 7 after 0.3 s, are the five right ones.
			w.Play(15).Run(item + 1, item + 2, item + 4, item + 5, "wait 0.3", item + 7);
			Assert.Equal(3, w.Stars());
		}
		using (var w = new World())
		{
			// Item 3 is wrong. After items 1, 2 and 3, the count is 2 right minus 1 wrong, which
			// is one okItem and one star.
			var main = w.Play(15).Run(item + 1, item + 2, item + 3).Get<MG_5_3_MAIN>("MG_5_3_GAME");
			Assert.Equal(1, main.okItems);
			Assert.Equal(1, w.Stars());
		}
	}

	[Fact]
	public void Pin_lands_when_a_continent_is_complete_and_stands_in_place_at_the_next_start()
	{
		using var w = new World();
		// Games 1 to 4 are stored as won, so a perfect game 5 completes the continent.
		Won(1, 4);
		w.Play(5).PlacePieces("MG_1_5_GAME");
		Assert.Equal(3, w.Stars());
		w.Run("tap SCREEN_Score(Clone)/PrizeButton", "wait 0.5", "tap SCREEN_App(Clone)/QuitCheck", "wait 0.5");
		// While the pin lands, the glow must show, the LockLayer collider must be on and the
		// camera scroller must be off.
		Assert.True(w.Find("GLOW_America").renderer.enabled);
		Assert.True(w.Find("LockLayer").collider.enabled);
		Assert.False(w.Get<CalendarScroller>("MAIN_GROUP/Main Camera").enabled);
		// Six seconds later, the lock and scroller must be back to normal, the pin must be near y
		// 4, the pins hint must show and there must be no final screen.
		w.Run("wait 6");
		Assert.False(w.Find("LockLayer").collider.enabled);
		Assert.True(w.Get<CalendarScroller>("MAIN_GROUP/Main Camera").enabled);
		Assert.InRange(w.Find("PIN_America").transform.position.y, 3.9f, 4.1f);
		Assert.True(w.Active("Tutorials/TUT_WinPins"));
		Assert.Null(w.Find("SCREEN_Final(Clone)"));
		// On a new start, the America pin must already stand at exactly y 4, Africa's pin must
		// stay hidden, and the map must be unlocked after one second.
		w.Start("wait 1");
		Assert.True(w.Find("PIN_America").renderer.enabled);
		Assert.Equal(4, w.Find("PIN_America").transform.position.y);
		Assert.False(w.Find("PIN_Africa").renderer.enabled);
		Assert.False(w.Find("LockLayer").collider.enabled);
	}

	[Fact]
	public void Last_continent_opens_the_final_screen_without_a_second_pin_hint()
	{
		using var w = new World();
		// All 14 games are won, the other four continents are complete and the pins hint is
		// already seen, so a perfect game 15 completes the last continent.
		Won(1, 14);
		foreach (string c in new[] { "AMERICA", "AFRICA", "OCEANIA", "ASIA" }) PlayerPrefs.SetInt(c + "_COMPLETE", 1);
		PlayerPrefs.SetInt("TUTORIAL_PINS", 1);
		const string item = "tap MG_5_3_GAME/Ingredients/Item_";
		w.Play(15).Run(item + 1, item + 2, item + 4, item + 5, "wait 0.3", item + 7);
		Assert.Equal(3, w.Stars());
		w.Run("tap SCREEN_Score(Clone)/PrizeButton", "wait 0.5", "tap SCREEN_App(Clone)/QuitCheck", "wait 6");
		Assert.Equal(1, PlayerPrefs.GetInt("EUROPE_COMPLETE"));
		Assert.True(w.Active("SCREEN_Final(Clone)"));
		Assert.False(w.Active("Tutorials/TUT_WinPins"));
		// The analytics line must reach the output when the final screen opens.
		Assert.Contains("analytics: Arrivato alla schermata finale!", w.Output);
	}

	[Fact]
	public void Medal_hint_follows_the_first_game_once()
	{
		using var w = new World();
		w.Play(1).Run("press MG_1_1_GAME/MG_1_1_ControlsAlign/GoRight", "wait 1", "release");
		Assert.Equal(3, w.Stars());
		// The medal hint must not show on the score screen; it must show only once the map is
		// back.
		Assert.False(w.Active("Tutorials/TUT_WinMedals_Win"));
		w.Run("tap SCREEN_Score(Clone)/PrizeButton", "wait 0.5", "tap SCREEN_App(Clone)/QuitCheck", "wait 0.5");
		Assert.True(w.Active("Tutorials/TUT_WinMedals_Win"));
		Assert.False(w.Active("Tutorials/TUT_WinMedals_Lose"));
		// Drags the balloon up, then onto day 1, then releases it. The hint must be destroyed by
		// the end.
		w.Run("press MAIN_GROUP/Calendar/Mongolfiera", "move 640 80", "wait 0.5", "move MAIN_GROUP/Caselle/DayItem_1", "wait 0.5", "release", "wait 2.5");
		Assert.Null(w.Find("Tutorials/TUT_WinMedals_Win"));
		w.Run("tap SCREEN_SKYLINE_1(Clone)/StartButton", "wait 15");
		Assert.Equal(0, w.Stars());
		w.Run("tap SCREEN_Score(Clone)/PrizeButton", "wait 0.5", "tap SCREEN_App(Clone)/QuitCheck", "wait 0.5");
		// The zero-star replay must not bring up the lose-side medal hint.
		Assert.False(w.Active("Tutorials/TUT_WinMedals_Lose"));
	}
}
