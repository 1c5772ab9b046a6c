// The games of Africa, Oceania and Asia, played from the map with the host's touches.
using System.Linq;
using UnityEngine;
using Xunit;

public class AsiaAfricaTests
{
	[Fact]
	public void MG_2_1_the_tomb_hiding_the_reward_wins_and_another_loses()
	{
		// Plays twice, each time in a fresh world: once picking the tomb with the reward, once a
		// tomb without it.
		foreach (bool pickWinner in new[] { true, false })
		{
			using var w = new World();
			// The reward must be visible at 1 s and hidden by 3 s; six more seconds then pass
			// before the pick.
			w.Play(6).Run("wait 1");
			Assert.True(w.Find("Reward(Clone)").renderer.enabled);
			w.Run("wait 2");
			Assert.False(w.Find("Reward(Clone)").renderer.enabled);
			w.Run("wait 6");
			var tombs = w.Get<MG_2_1_MAIN>("MG_2_1_GAME").cups.Select(c => c.GetComponent<MG_2_1_Item>()).ToList();
			// The tombs' rounded x positions must not read -4, 0, 4 in that order, so the layout
			// has changed.
			Assert.NotEqual(new[] { -4f, 0f, 4f }, tombs.Select(t => (float)System.Math.Round(t.transform.position.x)));
			MG_2_1_Item pick = tombs.First(t => t.isWinner == pickWinner);
			// The tap uses the scene path of the chosen tomb, which Engine.PathOf gives.
			w.Run("tap " + Engine.PathOf(pick.gameObject));
			Assert.Equal(pickWinner ? 3 : 0, w.Stars());
		}
	}

	[Fact]
	public void MG_2_2_tapping_all_eleven_animals_wins_and_time_up_loses()
	{
		using (var w = new World())
		{
			w.Play(7);
			for (int i = 1; i <= 11; i++) w.Run("tap MG_2_2_GAME/Animal_" + i);
			Assert.Equal(3, w.Stars());
		}
		using (var w = new World())
		{
			w.Play(7);
			for (int i = 1; i <= 10; i++) w.Run("tap MG_2_2_GAME/Animal_" + i);
			// Ten animals are tapped, then 16 seconds pass before the eleventh. The result must be
			// zero stars and no STARS line.
			w.Run("wait 16", "tap MG_2_2_GAME/Animal_11");
			Assert.Equal(0, w.Stars());
			Assert.DoesNotContain("STARS", w.Output);
		}
	}

	/// <summary>
	/// Each row gives where the swipe from 640,100 ends, the stars expected, and whether the game
	/// still runs one second after release.
	/// </summary>
	[Theory]
	[InlineData("640 300", 3, true)]
	[InlineData("940 100", 0, false)]
	[InlineData("540 300", 0, true)]
	public void MG_3_1_a_swipe_throws_the_boomerang_at_the_banana_a_lose_zone_or_nothing(string to, int stars, bool runningAfterASecond)
	{
		using var w = new World();
		w.Play(8).Run("press 640 100", "move " + to, "release", "wait 1");
		// The banana must be non-kinematic exactly in the three-star case.
		Assert.Equal(stars == 3, !w.Find("Banana").rigidbody.isKinematic);
		Assert.Equal(runningAfterASecond, w.Get<MG_3_1_MAIN>("MG_5_1_GAME").gameRunning);
		Assert.Equal(stars, w.Stars());
	}

	[Fact]
	public void MG_4_1_tapping_runs_to_the_win_and_standing_still_loses()
	{
		using (var w = new World())
		{
			w.Play(9);
			for (int i = 0; i < 80; i++) w.Run("tap 640 360");
			Assert.Equal(3, w.Stars());
		}
		using (var w = new World())
		{
			w.Play(9);
			// No taps at all must give zero stars and no STARS line.
			Assert.Equal(0, w.Stars());
			Assert.DoesNotContain("STARS", w.Output);
		}
	}

	[Fact]
	public void MG_4_2_dragging_the_skier_past_the_poles_survives_and_a_pole_ends_the_run()
	{
		using (var w = new World())
		{
			w.Play(10).Run("press MG_4_2_GAME/Skier", "move 1100 200", "wait 16", "release");
			Assert.Equal(3, w.Stars());
		}
		using (var w = new World())
		{
			w.Play(10);
			Assert.Equal(0, w.Stars());
		}
	}

	[Fact]
	public void MG_4_3_fast_swipes_slice_fruit_and_the_count_gives_the_stars()
	{
		using (var w = new World())
		{
			var main = w.Play(11).Get<MG_4_3_MAIN>("MG_4_3_GAME");
			w.Run("press 640 360");
			// Sweeps until the game stops, each time aiming at the first fruit that has a collider
			// and lies within 4 units of y = 0.
			while (main.gameRunning)
			{
				MG_4_3_Item fruit = Engine.SceneObjects.Select(g => g.GetComponent<MG_4_3_Item>())
					.FirstOrDefault(f => f != null && f.collider && Mathf.Abs(f.transform.position.y) < 4);
				// With no fruit in reach, a sweep across the middle keeps the finger moving, and
				// the loop tries again.
				if (fruit == null) { w.Run("move 640 360", "move 200 360"); continue; }
				Vector2 at = Engine.ScreenPoint(fruit.gameObject);
				// A 300 pixel stroke from left to right, done in two moves, ends on the fruit.
				w.Run($"move {at.x - 300} {at.y}", $"move {at.x} {at.y}");
			}
			Assert.True(main.score >= 9, "sliced " + main.score);
			Assert.Equal(3, w.Stars());
		}
		using (var w = new World())
		{
			var main = w.Play(11).Get<MG_4_3_MAIN>("MG_4_3_GAME");
			// The finger is held still for 16 seconds, so nothing is sliced.
			w.Run("press 640 360", "wait 16");
			Assert.Equal(0, main.score);
			Assert.Equal(0, w.Stars());
		}
	}

	[Fact]
	public void MG_4_4_every_piece_on_its_place_wins_and_time_up_loses()
	{
		using (var w = new World())
		{
			w.Play(12).PlacePieces("MG_4_4_GAME");
			Assert.Equal(3, w.Stars());
		}
		using (var w = new World())
		{
			w.Play(12).Run("wait 21");
			Assert.Equal(0, w.Stars());
		}
	}
}
