/*
 * Tests for the level, tester and main_menu scenes. Each test class builds its scene through the
 * Scene base and drives it with text commands (tick, send, load, hit, destroy) passed to run. It
 * then reads the results back through find, get, text and shown, PlayerPrefs and the captured log.
 * Commands run in the order given, so a tick placed between two sends is what lets a switch, load
 * or delay take effect before the next step or assertion.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a feature of the level scene, through the example's scene and commands.</summary>
public class Level : Scene
{
	/// <summary>
	/// Counts every live object whose name matches exactly, so clones are counted under their
	/// "(Clone)" names.
	/// </summary>
	static int count(string name) => Engine.Objects.Count(o => o.name == name);
	/// <summary>
	/// An enemy's health bar foreground is scaled on x, so its scale reads as the remaining
	/// fraction: full health is 1 and dead is 0.
	/// </summary>
	static float bar(string enemy) => find(enemy + "_health_bar_fg").transform.localScale.x;

	[Fact]
	public void level_start_shows_goals_items_and_first_person_controls()
	{
		// One second in, the timer reads 01:59, and every item starts at one.
		run("tick 1");
		Assert.Equal(("0/30", "6", "01:59"), (text("score"), text("bullets_left"), text("time_fps")));
		Assert.Equal(new[] { "1", "1", "1", "1" }, new[] { "air_strikes", "medic_kits", "stabilizers", "time_packs" }.Select(text));
		// The -1 default separates a missing key from a stored 0, so this proves the level writes
		// shield_count as 0.
		Assert.Equal(0, PlayerPrefs.GetInt("shield_count", -1));
		Assert.True(shown("first_person") && shown("shoot_btn"));
		Assert.False(shown("Player") || shown("action_btn"));
		// The joystick is hidden by full transparency rather than deactivation, so shown() cannot
		// detect it and its alpha is checked instead.
		Assert.Equal(0f, get<Image>("joystick").color.a);
	}

	[Fact]
	public void timer_counts_down_and_loses_at_zero_then_stops()
	{
		// After 60.5 s the display has dropped below a minute.
		run("tick 60.5");
		Assert.Equal("00:59", text("time_fps"));
		// Another 60 s runs the timer past zero, which loses the level.
		run("tick 60");
		Assert.True(shown("level_fail_panel"));
		// This waits the same 0.3 s that the lost-level test waits before Mode reads 2, then
		// checks that time_remain no longer moves.
		run("tick 0.3");
		float stopped = gui.time_remain;
		run("tick 1");
		Assert.Equal(stopped, gui.time_remain);
	}

	[Fact]
	public void first_person_round_counts_rounds_scores_and_moves_to_the_next_milestone()
	{
		// One shot plus 10 points takes bullets from 6 to 5 and the score to 10/30, and shows both
		// score and time popups at once.
		run("send first_person shoot_pressed", "send ingamegui add_score 10");
		Assert.Equal(("5", "10/30", "+10", "+3"), (text("bullets_left"), text("score"), text("score_popup"), text("time_popup")));
		// The +1 bullet popup appears only after a delay, so it is read after 0.4 s.
		run("tick 0.4");
		Assert.Equal("+1", text("bullet_popup"));
		run("tick 1");
		Assert.False(shown("score_popup"));
		// Two more scored rounds reach 30. The game switches to the third-person player and the
		// first enemy instead of ending the game.
		run("send first_person shoot_pressed", "send ingamegui add_score 10", "send first_person shoot_pressed", "send ingamegui add_score 10");
		Assert.True(shown("Player") && shown("enemy1"));
		Assert.False(shown("first_person") || gui.is_game_ended);
	}

	[Fact]
	public void zoom_button_zooms_the_scope()
	{
		run("send first_person zoom_pressed");
		Assert.True(get<GunHanddle>("first_person").zoomed);
	}

	[Fact]
	public void pause_and_resume()
	{
		run("send ingamegui paused_btn_pressed");
		// ingame_penel is the object's name as spelled in the scene.
		Assert.True(shown("pause_panel") && shown("ad_banner") && !shown("ingame_penel"));
		// Pausing sets Mode 1 and freezes time with timeScale 0.
		Assert.Equal((1, 0f), (gui.Mode, Time.timeScale));
		Assert.Contains("ad shown", log.ToString());
		run("send ingamegui resume_pressed");
		Assert.Equal((0, 1f), (gui.Mode, Time.timeScale));
		Assert.True(shown("ingame_penel") && !shown("pause_panel") && !shown("ad_banner"));
	}

	[Fact]
	public void restart_home_next_and_start_play_load_their_scenes()
	{
		// Each button is followed by a tick before its result is read, so the scene change has
		// happened by then. The 10 points scored before restarting are gone afterwards.
		run("send ingamegui add_score 10", "send ingamegui restart_btn_pressed", "tick 0.1");
		Assert.Equal("0/30", text("score"));
		run("send ingamegui home_btn_pressed", "tick 0.1");
		Assert.Equal("main_menu", SceneManager.GetActiveScene().name);
		// Pressing next on level 1 returns to the menu with level_no advanced to 2.
		run("load level", "send ingamegui next_button_pressed", "tick 0.1");
		Assert.Equal(("main_menu", 2), (SceneManager.GetActiveScene().name, GameManager.level_no));
		run("load level", "send ingamegui add_score 10", "send ingamegui start_play", "tick 0.1");
		Assert.Equal("0/30", text("score"));
	}

	[Fact]
	public void rate_us_opens_the_store_page()
	{
		run("send ingamegui rate_us_pressed");
		// The store URL is built from the app's own identifier, and the log records the OpenURL
		// call.
		Assert.Contains("OpenURL market://details?id=" + Application.identifier, log.ToString());
	}

	[Fact]
	public void air_strike_kills_every_soldier_and_is_spent()
	{
		// The strike is fired after switching to third person plus a 0.1 s tick. All three
		// soldiers end up tagged dead_soldier, and the single starting strike is spent in both the
		// label and PlayerPrefs.
		run("send player_switcher SwitchToThirdPerson", "tick 0.1", "send ingamegui air_strike_pressed");
		Assert.Empty(GameObject.FindGameObjectsWithTag("enemy_soldier"));
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("dead_soldier").Length);
		Assert.Equal(("0", 0), (text("air_strikes"), PlayerPrefs.GetInt("air_strike_count")));
	}

	[Fact]
	public void medic_kit_heals_to_full_and_is_spent()
	{
		// Health is dropped to 40 first, so the kit visibly restores it to 100 and a full bar.
		run("send player_switcher SwitchToThirdPerson", "tick 0.1", "send ingamegui health_changes 40", "send ingamegui medi_kit_pressed");
		Assert.Equal(("100", 1f), (text("health"), get<Image>("health_slider").fillAmount));
		Assert.Equal(("0", 0), (text("medic_kits"), PlayerPrefs.GetInt("medic_pack_count")));
	}

	[Fact]
	public void stabilizer_steadies_the_aim_and_is_spent()
	{
		run("send ingamegui stablizer_pressed");
		Assert.True(get<FPSController>("first_person").stabilized);
		Assert.Equal(("0", 0), (text("stabilizers"), PlayerPrefs.GetInt("stablizer_count")));
	}

	[Fact]
	public void time_pack_adds_15_seconds_and_is_spent()
	{
		float before = gui.time_remain;
		run("send ingamegui time_add_pressed");
		// time_remain is a float, so the 15 s gain is compared to three decimal places.
		Assert.Equal(before + 15, gui.time_remain, 3);
		Assert.Equal(("0", 0), (text("time_packs"), PlayerPrefs.GetInt("time_count")));
	}

	[Fact]
	public void buy_on_the_fail_panel_opens_the_store()
	{
		run("send ingamegui level_failed", "send ingamegui buy_button_pressed");
		// The store opens on top of the fail panel; the fail panel stays active.
		Assert.True(shown("level_fail_panel") && shown("store_panel"));
	}

	[Fact]
	public void health_display_follows_health()
	{
		run("send ingamegui health_changes 40");
		// The bar fill is health divided by 100: 40 gives 0.4.
		Assert.Equal((0.4f, "40"), (get<Image>("health_slider").fillAmount, text("health")));
		run("send ingamegui health_full");
		Assert.Equal((1f, "100"), (get<Image>("health_slider").fillAmount, text("health")));
	}

	[Fact]
	public void lost_level_shows_the_fail_panel_and_an_ad_then_ends()
	{
		run("send ingamegui level_failed");
		Assert.True(shown("level_fail_panel") && !shown("ingame_penel"));
		Assert.Contains("ad shown", log.ToString());
		run("tick 0.3");
		// Mode 2 marks the ended game, against 1 for paused and 0 for playing.
		Assert.Equal(2, gui.Mode);
	}

	[Fact]
	public void won_level_flies_the_player_out_and_pays_coins()
	{
		// Starting with one unlocked level makes level 1 the newest, which is the case where the
		// win unlocks level 2 and adds one medic kit and one air strike, giving 2 each.
		PlayerPrefs.SetInt("levels_unlocked", 1);
		finish_range();
		// After 6.5 s the ladder is shown but the success panel is not yet.
		run("tick 1", "send ingamegui level_complete", "tick 6.5");
		Assert.True(shown("ladder") && !shown("level_success_panel"));
		// Climbing the ladder and waiting 12 s leaves the player parented to the spawned
		// helicopter. Only then does the success panel appear, with coins banked and shown equal
		// to the stored total.
		run("send Player ladder_func", "tick 12");
		Assert.Equal("helicopter(Clone)", find("Player").transform.parent.name);
		Assert.True(shown("level_success_panel") && shown("star_score") && shown("rate_us_panel") && shown("next_button"));
		Assert.True(PlayerPrefs.GetInt("total_coins") > 0);
		Assert.Equal(PlayerPrefs.GetInt("total_coins").ToString(), text("end_coins"));
		Assert.Equal((2, 2, 2), (PlayerPrefs.GetInt("levels_unlocked"), PlayerPrefs.GetInt("medic_pack_count"), PlayerPrefs.GetInt("air_strike_count")));
		Assert.Contains("ad shown", log.ToString());
	}

	[Fact]
	public void coins_double_with_the_reward_video_and_grow_with_a_share()
	{
		// Setting the GUI's total directly to 40 makes the reward video show 80 while PlayerPrefs
		// holds 40.
		gui.total_coins = 40;
		run("send ingamegui reward_video_add_coins");
		Assert.Equal(("80", 40), (text("doubled_coins"), PlayerPrefs.GetInt("total_coins")));
		run("send ingamegui share_game", "send ingamegui simple_share");
		// Sharing adds 100 to both counts: the stored total goes from 40 to 140 and the shown
		// total from 80 to 180.
		Assert.Equal((140, "180", 1), (PlayerPrefs.GetInt("total_coins"), text("end_coins"), PlayerPrefs.GetInt("share_us_propmt")));
		// Splitting on the marker yields one more piece than it has occurrences, so this checks
		// that exactly two shares were logged, one per share command.
		Assert.Equal(2, log.ToString().Split("share: ").Length - 1);
		Assert.True(shown("share_added_coins"));
		run("send ingamegui ok_pressed_doubled", "send ingamegui ok_pressed_share_added_coins");
		Assert.False(shown("doubled_panel") || shown("share_added_coins"));
		// These panels are switched on by hand only so their close buttons can be shown to hide
		// them.
		find("added_coins_panel").SetActive(true);
		find("share_us_panel").SetActive(true);
		run("send ingamegui added_coins_panel_ok_button", "send ingamegui share_close_btn");
		Assert.False(shown("added_coins_panel") || shown("share_us_panel"));
	}

	[Fact]
	public void remove_ads_is_answered_unpaid_and_the_cash_panel_opens()
	{
		run("send ingamegui remove_ads");
		Assert.Contains("not paid", log.ToString());
		run("send ingamegui paused_btn_pressed", "send ingamegui open_nec_panel");
		// Opening the cash panel from pause hides the ad banner that pausing showed.
		Assert.True(shown("nec_panel") && !shown("ad_banner"));
		find("nec_panel").SetActive(false);
		run("send ingamegui more_cash");
		Assert.True(shown("nec_panel"));
	}

	[Fact]
	public void action_and_crouch_zones_light_up_and_dim()
	{
		Image action = get<Image>("action_btn"), crouch = get<Image>("crouch_btn");
		run("send ingamegui player_Trigger_Exit", "send ingamegui Cruoch_trigger_Exit");
		// Leaving a zone fades its button to 0.3 alpha. The action button also stops taking
		// raycasts, so while faded it cannot be tapped.
		Assert.Equal((0.3f, false, 0.3f), (action.color.a, action.raycastTarget, crouch.color.a));
		run("send ingamegui player_Trigger_Enter", "send ingamegui Cruoch_trigger_Enter");
		Assert.Equal((1f, true, 1f), (action.color.a, action.raycastTarget, crouch.color.a));
	}

	[Fact]
	public void switching_between_first_and_third_person()
	{
		run("send player_switcher SwitchToThirdPerson");
		Assert.True(shown("Player") && shown("main_camera") && shown("action_btn") && shown("enemy1"));
		Assert.False(shown("first_person") || shown("shoot_btn"));
		run("send player_switcher SwitchToFirstPerson");
		Assert.True(shown("first_person") && shown("shoot_btn"));
		Assert.False(shown("Player") || shown("action_btn"));
	}

	[Fact]
	public void soldiers_drop_and_shoot_at_the_camera_every_fifth_at_the_player_none_under_the_golden_shot()
	{
		var bullets = new List<GameObject>();
		void collect(float seconds)
		{
			// Runs 30 zero-length ticks per second asked for: 4.5 gives 135. After each one it
			// adds only bullet clones not yet gathered, so the list keeps firing order without
			// duplicates.
			for (int frame = 0; frame < seconds * 30; frame++)
			{
				run("tick 0");
				bullets.AddRange(Engine.Objects.Where(o => o.name == "enemy_bullet(Clone)" && !bullets.Contains(o)).ToList());
			}
		}
		run("send player_switcher SwitchToThirdPerson", "tick 0.1", "send enemy1 start_shooting");
		collect(4.5f);
		var targets = bullets.Select(b => b.GetComponent<enemy_bullet_mover>().target).ToList();
		Assert.Equal(5, targets.Count);
		// Of five bullets, the first four aim at the camera's depth and the fifth at the player's
		// exact position.
		Assert.All(targets.Take(4), t => Assert.Equal(find("main_camera").transform.position.z, t.z));
		Assert.Equal(find("Player").transform.position, targets[4]);
		collect(2.5f);
		// After 2.5 s more, enemy3 has landed at y -0.3 with its parachute hidden.
		Assert.Equal(-0.3f, find("enemy3").transform.position.y, 3);
		Assert.False(shown("enemy3_parachute"));
		golden_effect_controller.is_golden_bullet = true;
		// Once the golden flag is set, no new bullet appears in three more seconds.
		int fired = bullets.Count;
		collect(3);
		Assert.Equal(fired, bullets.Count);
	}

	[Fact]
	public void soldiers_take_damage_and_die()
	{
		run("send player_switcher SwitchToThirdPerson", "tick 0.1", "hit -");
		// A "hit -" leaves enemy1 at half health; a following 60 kills it, leaving two blood
		// clones from the two hits.
		Assert.Equal(0.5f, bar("enemy1"));
		run("hit 60");
		Assert.Equal(("dead_soldier", 0f), (find("enemy1").tag, bar("enemy1")));
		Assert.Equal(2, count("blood(Clone)"));
		run("send enemy2 damage_is 30");
		// damage_is 30 takes the bar from 1 to 0.7, while a bare damage message kills enemy2
		// outright.
		Assert.Equal(0.7f, bar("enemy2"), 3);
		run("send enemy2 damage");
		Assert.Equal("dead_soldier", find("enemy2").tag);
		run("tick 4.1");
		// A dead soldier is removed within 4.1 s, after which find returns null.
		Assert.Null(find("enemy1"));
	}

	[Fact]
	public void air_strike_explosion_throws_fire_that_burns_out()
	{
		run("send player_switcher SwitchToThirdPerson", "tick 0.1", "send ingamegui air_strike_pressed", "tick 0.1");
		// Three explosions throw nine fires, three each, and all fires are gone after 2 s.
		Assert.Equal((3, 9), (count("air_strike_explosion(Clone)"), count("fire(Clone)")));
		Assert.Contains("sound explosion", log.ToString());
		run("tick 2");
		Assert.Equal(0, count("fire(Clone)"));
	}

	[Fact]
	public void jet_flies_to_its_target_and_stops()
	{
		run("send jet AssignTarget dest_1", "tick 30");
		// The jet ends within 0.1 of the target, with its TowardsPoint component switched off.
		Assert.True(Vector3.Distance(find("jet").transform.position, find("dest_1").transform.position) < 0.1f);
		Assert.False(get<TowardsPoint>("jet").enabled);
	}

	[Fact]
	public void refresh_values_rereads_items_and_a_range_emptied_short_is_lost()
	{
		PlayerPrefs.SetInt("time_count", 4);
		// refresh_values re-reads the counts from PlayerPrefs, so the preset 4 shows up.
		run("send ingamegui refresh_values");
		Assert.Equal("4", text("time_packs"));
		// The tick 0 lets the destroyed targets disappear before the check. The fail panel then
		// appears only after a further 0.2 s delay.
		run("destroy target1", "destroy target2", "destroy target3", "tick 0", "send ingamegui check_again_remaining_targets");
		Assert.False(shown("level_fail_panel"));
		run("tick 0.2");
		Assert.True(shown("level_fail_panel"));
	}
}

public class Tester : Scene
{
	public Tester() : base("tester") { }

	[Fact]
	public void tester_drives_the_health_bar()
	{
		var fg = find("health_bar_fg").transform;
		run("tick 2.1");
		// Both checks satisfy x = -1.5 × (1 - scale): at 0.7 that is -0.45, and at 0 it is -1.5.
		Assert.Equal(0.7f, fg.localScale.x, 3);
		Assert.Equal(-0.45f, fg.localPosition.x, 3);
		run("tick 8");
		Assert.Equal((0f, -1.5f), (fg.localScale.x, fg.localPosition.x));
	}
}

public class Menu : Scene
{
	public Menu() : base("main_menu") { }

	[Fact]
	public void menu_shows_the_levels_unlocked_of_20()
	{
		// The fill is levels unlocked divided by 20: 1 gives 0.05 and 5 gives 0.25. The menu is
		// reloaded so it reads the new value.
		Assert.Equal(("1", 0.05f), (text("levels_unlocked"), get<Image>("progress_bar").fillAmount));
		PlayerPrefs.SetInt("levels_unlocked", 5);
		run("load main_menu");
		Assert.Equal(("5", 0.25f), (text("levels_unlocked"), get<Image>("progress_bar").fillAmount));
	}
}
