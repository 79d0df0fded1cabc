/*
 * Tests of the limits behind the level features: when the first range is lost, won or moved past;
 * the coin and unlock sums at a win; and the health, item, blast radius and timer colour
 * thresholds. Each case sets PlayerPrefs or GUI fields, then sends commands through the Scene base
 * and checks the result.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the features rest on: the first range's ends, the end of level sums, the clamps.</summary>
public class Rules : Scene
{
	/// <summary>
	/// Sends the given number of shots without scoring, spending bullets only.
	/// </summary>
	static void shoot(int rounds)
	{
		for (int i = 0; i < rounds; i++)
			run("send first_person shoot_pressed");
	}

	[Fact]
	public void first_range_is_lost_once_the_bullets_left_cannot_reach_the_score()
	{
		// 29 short needs 2 full rounds of 11 and a part: 3 bullets can, 2 cannot.
		shoot(3);
		run("send ingamegui add_score 1");
		Assert.False(gui.is_game_ended);
		shoot(1);
		// The loss is asserted only after a score arrives, once two bullets are left.
		run("send ingamegui add_score 1");
		Assert.True(shown("level_fail_panel"));
	}

	[Fact]
	public void first_range_is_lost_out_of_bullets_short_when_the_rest_is_whole_rounds()
	{
		shoot(6);
		// Six shots leave no bullets, and 30 - 8 = 22 short is exactly two whole rounds of 11.
		run("send ingamegui add_score 8");
		Assert.True(shown("level_fail_panel"));
	}

	[Fact]
	public void last_bullet_reaching_the_score_moves_on_to_the_next_milestone_without_winning()
	{
		// Two scored rounds bring the score to 20, and the remaining shots end with the 10 points
		// that reach 30.
		run("send first_person shoot_pressed", "send ingamegui add_score 10", "send first_person shoot_pressed", "send ingamegui add_score 10");
		shoot(4);
		run("send ingamegui add_score 10");
		Assert.True(shown("Player") && shown("enemy1") && !gui.is_game_ended);
	}

	[Fact]
	public void first_range_is_won_when_no_milestone_follows()
	{
		// The third-person player is out of the scene in first person, so the helicopter call fails.
		errors_expected = true;
		// With no next milestone, finishing the range counts as a win instead of switching to
		// third person.
		get<array_start_pos>("env").next_milestone = null;
		finish_range();
		Assert.True(gui.is_game_ended && !shown("ingame_penel") && !shown("level_fail_panel"));
		Assert.False(shown("Player"));
	}

	[Theory]
	[InlineData(5, 5, 6, "1", "2", 2, 3)]
	[InlineData(1, 5, 5, "", "", 1, 1)]
	public void won_level_sums_coins_unlocks_the_next_level_and_rewards_items(int level, int unlocked, int unlocked_after, string medic_reward, string air_reward, int medic_kits, int air_strikes)
	{
		// These are set before "load level" so the reloaded scene reads them. Row one replays the
		// newest level: 5 unlocks 6, and the starting single items gain 1 and 2 to reach 2 and 3.
		// Row two replays level 1, which leaves 5 unlocked and gives no rewards.
		GameManager.level_no = level;
		PlayerPrefs.SetInt("levels_unlocked", unlocked);
		PlayerPrefs.SetInt("total_coins", 10);
		run("load level");
		finish_range();
		// Fixing time_remain at 40 makes the coin sum independent of the ticks spent.
		gui.time_remain = 40;
		run("send ingamegui level_complete", "send ingamegui set_level_success_again", "tick 0.1");
		// (score 30 + rings 3 + saved bullets 0 + 80 s used) / 2
		Assert.Equal(("56", 66), (text("end_coins"), PlayerPrefs.GetInt("total_coins")));
		Assert.Equal(unlocked_after, PlayerPrefs.GetInt("levels_unlocked"));
		Assert.Equal((medic_reward, air_reward), (text("reward_medic_kits"), text("reward_air_strikes")));
		Assert.Equal((medic_kits, air_strikes), (PlayerPrefs.GetInt("medic_pack_count"), PlayerPrefs.GetInt("air_strike_count")));
		Assert.True(shown("star_score") && shown("star_rings") && shown("star_health") && !shown("star_time"));
	}

	[Theory]
	[InlineData(140, 1f, "100")]
	[InlineData(-5, 0f, "0")]
	public void health_is_clamped_to_0_and_100(int health, float fill, string shown_health)
	{
		// Values are clamped at both ends: 140 shows as 100 with a full bar, and -5 as 0 with an
		// empty bar.
		run("send ingamegui health_changes " + health);
		Assert.Equal((fill, shown_health), (get<Image>("health_slider").fillAmount, text("health")));
	}

	[Theory]
	[InlineData("air_strike_pressed", "air_strike_count", "air_strike_tab")]
	[InlineData("medi_kit_pressed", "medic_pack_count", "medic_tab")]
	[InlineData("stablizer_pressed", "stablizer_count", "stablizer_tab")]
	[InlineData("time_add_pressed", "time_count", "time_tab")]
	public void item_with_none_left_opens_the_store_at_its_tab(string button, string key, string tab)
	{
		PlayerPrefs.SetInt(key, 0);
		// The count is refreshed first so the GUI sees zero. The predicate overload of Single then
		// checks that exactly one tab is active.
		run("send ingamegui refresh_values", "send ingamegui " + button, "tick 0.1");
		Assert.True(shown("store_panel") && shown(tab));
		Assert.Single(new[] { "medic_tab", "air_strike_tab", "stablizer_tab", "time_tab" }, shown);
	}

	[Fact]
	public void only_a_hit_over_80_blasts_and_only_soldiers_within_15()
	{
		run("send player_switcher SwitchToThirdPerson", "tick 0.1", "hit 80");
		Assert.Equal(1f, find("enemy2_health_bar_fg").transform.localScale.x);
		// A hit of 80 leaves enemy2 full, while 81 kills it. enemy3 stays alive and at full
		// health.
		run("hit 81");
		Assert.Equal("dead_soldier", find("enemy2").tag);
		Assert.Equal(("enemy_soldier", 1f), (find("enemy3").tag, find("enemy3_health_bar_fg").transform.localScale.x));
	}

	[Fact]
	public void timer_turns_red_at_10_seconds()
	{
		gui.time_remain = 10.5f;
		// 10.5 - 0.1 leaves 10.4, still uncoloured; another 0.5 s reaches 9.9, which turns the
		// text red.
		run("tick 0.1");
		Assert.NotEqual(Color.red, get<Text>("time_fps").color);
		run("tick 0.5");
		Assert.Equal(Color.red, get<Text>("time_fps").color);
	}
}
