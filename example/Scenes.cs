/*
 * Builds each scene as objects and components made in code, with their fields wired by hand as a
 * scene file would wire them; nothing is drawn, so objects carry only names, tags, positions and
 * scripts. build runs inside Engine.Load after the old scene is cleared, and small helpers make
 * every object, so each is registered with Engine as it is created. Panels and buttons are also
 * collected in shown for the host to print. Objects that start inactive, such as the second range
 * of enemies and most panels, have their components woken by the engine only in the first frame
 * after they become active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code with the game's own classes and wired as the engine would load
/// them from scene files, which are not written. Art is left out: objects are only named places.
/// </summary>
public static class Scenes
{
	/// <summary>The panels and buttons whose shown state `show` prints.</summary>
	public static readonly List<GameObject> shown = new List<GameObject>();

	public static void build(string name)
	{
		// Cleared first, because destroyed objects from the last scene still report themselves
		// active and would otherwise be listed.
		shown.Clear();
		// An unknown name only logs an error, and the scene stays empty, as Load has already
		// cleared it.
		if (name == "level")
			level();
		else if (name == "main_menu")
			main_menu();
		else if (name == "tester")
			tester();
		else
			Debug.LogError("no scene named " + name);
	}

	/// <summary>
	/// x, y and z are world coordinates, even under a parent.
	/// </summary>
	static GameObject obj(string name, string tag = "Untagged", GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		var go = new GameObject(name) { tag = tag };
		// The position is set before parenting, and the parent setter keeps the world position, so
		// the gizmo at (0, 0, 4) under the ladder at (0, 5, 4) gets a local position of (0, -5,
		// 0).
		go.transform.position = new Vector3(x, y, z);
		if (parent != null)
			go.transform.parent = parent.transform;
		// Set last; the engine wakes an object's components only once it and all its parents are
		// active.
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Panels start hidden by default and are recorded in shown.
	/// </summary>
	static GameObject panel(string name, GameObject parent, bool active = false)
	{
		var go = obj(name, parent: parent, active: active);
		shown.Add(go);
		return go;
	}

	/// <summary>
	/// A plain object, not in shown; show still prints its text once it is not empty.
	/// </summary>
	static Text text(string name, GameObject parent) => obj(name, parent: parent).AddComponent<Text>();

	/// <summary>
	/// Unlike panel, an image starts active by default.
	/// </summary>
	static GameObject image(string name, GameObject parent, bool active = true)
	{
		var go = panel(name, parent, active);
		go.AddComponent<Image>();
		return go;
	}

	/// <summary>
	/// A hidden panel; text_popup writes "+N" into the Text on the same object and hides it again
	/// one second later.
	/// </summary>
	static GameObject popup(string name, GameObject parent)
	{
		var go = panel(name, parent);
		go.AddComponent<Text>();
		go.AddComponent<text_popup>();
		return go;
	}

	/// <summary>
	/// Not in shown; show prints the foreground child's x scale and local x for each active bar.
	/// </summary>
	static GameObject health_bar(string name, GameObject parent)
	{
		var bar = obj(name, parent: parent);
		bar.AddComponent<Image>();
		bar.AddComponent<health_bar_controller>().fg_object = obj(name + "_fg", parent: bar);
		return bar;
	}

	/// <summary>
	/// The start: a first-person range of three targets, then a next milestone of enemy soldiers
	/// (the third a paratrooper), and the helicopter pick-up once the level is won.
	/// </summary>
	static void level()
	{
		// The tag matters: time_controller finds the GUI by "ingamegui" in Awake, and GameManager
		// reaches InGameGUI with GetComponent, so all three must share this object.
		var gui_obj = obj("ingamegui", "ingamegui");
		var gui = gui_obj.AddComponent<InGameGUI>();
		gui_obj.AddComponent<GameManager>();
		// Components run Awake and Start in the order they were added.
		gui_obj.AddComponent<time_controller>();

		var env = obj("env", "env").AddComponent<array_start_pos>();
		env.require_score = 30;
		env.total_bullets = 6;
		env.more_than_rings = 2;
		env.more_than_value = 10;
		env.more_than_health_value = 50;
		env.save_bullets = 2;
		env.total_time = 120;
		env.star_time = 60;
		env.first_shooting = true;

		var items = obj("store_item_controller", "store_item_controller");
		var item_script = items.AddComponent<store_item_controller>();
		items.AddComponent<guided_golden_shot>();

		var switcher = obj("player_switcher", "player_switcher").AddComponent<PlayerSwitcher>();
		var player = obj("Player", "Player");
		var heli_call = player.AddComponent<CallHelicopter>();
		player.AddComponent<ThirdPersonCharacter>();
		var first = obj("first_person", "first_person", z: -5);
		first.AddComponent<FPSController>();
		first.AddComponent<FPSInputController>();
		first.AddComponent<GunHanddle>();
		var cam = obj("main_camera", "MainCamera", y: 3, z: -6);
		cam.AddComponent<Camera>();
		cam.AddComponent<vThirdPersonCamera>();
		// The switcher gets both player forms and both cameras in one tuple assignment below.
		var first_cam = obj("first_person_cam", "first_person_cam", y: 1, z: -5);
		first_cam.AddComponent<Camera>();
		(switcher.firstPerson, switcher.firstPersonCamera, switcher.thirdPerson, switcher.thirdPersonCamera) = (first, first_cam, player, cam);

		// These positions are found through their tags, which repeat their names.
		obj("heli_spwan_pos", "heli_spwan_pos", x: -30, y: 10, z: 5);
		obj("heli_end_pos", "heli_end_pos", y: 10, z: 5);
		obj("heli_total_end_pos", "heli_total_end_pos", y: 30, z: 20);
		heli_call.end_cam_pos = obj("end_cam_pos", y: 5, z: -8).transform;
		// The ladder starts hidden, with a kinematic body and no gravity.
		heli_call.ladder = obj("ladder", y: 5, z: 4, active: false);
		var ladder_body = heli_call.ladder.AddComponent<Rigidbody>();
		(ladder_body.isKinematic, ladder_body.useGravity) = (true, false);
		// A child of the ladder, so it moves with it.
		heli_call.gizmo = obj("gizmo", parent: heli_call.ladder, z: 4).transform;
		// Engine.Prefab takes the object out of the scene, so tag and name lookups never find it
		// and its components never run; only its copies from Instantiate do.
		heli_call.helicopter_prefab = Engine.Prefab(obj("helicopter"));

		var dest = obj("dest_pos", "dest_pos").AddComponent<dest_positions>();
		dest.dest_pos = new[] { obj("dest_1", x: -5, z: 15).transform, obj("dest_2", x: 5, z: 15).transform };
		obj("ads_obj", "ads_obj").AddComponent<Ads>();
		obj("share").AddComponent<Share>();
		// Three targets tagged shooting_target, at x = 5i - 10, that is -5, 0 and 5, all at y 1
		// and z 50.
		for (int i = 1; i <= 3; i++)
			obj("target" + i, "shooting_target", x: 5 * i - 10, y: 1, z: 50);

		var bullet = Engine.Prefab(obj("enemy_bullet"));
		bullet.AddComponent<enemy_bullet_mover>();
		var blood = Engine.Prefab(obj("blood"));
		var fire = Engine.Prefab(obj("fire"));
		fire.AddComponent<Rigidbody>();
		var explosion = Engine.Prefab(obj("air_strike_explosion"));
		var explosion_script = explosion.AddComponent<ExplosionObject>();
		(explosion_script.Prefab, explosion_script.Num, explosion_script.Force) = (fire, 3, new Vector3(5, 5, 5));
		// The clip is named so that the logged sound reads explosion.
		explosion_script.Sounds = new[] { new AudioClip { name = "explosion" } };

		// Inactive, so the enemies under it are found by no tag lookup and are not woken until
		// ActivateNextMileStoneRange turns it on.
		var milestone = obj("milestone_2", active: false);
		env.next_milestone = milestone;
		// At (0, 0, 20), (5, 0, 25) and (30, 0, 40), parented to the milestone so they share its
		// active state.
		var enemies = new[] { obj("enemy1", "enemy_soldier", milestone, z: 20), obj("enemy2", "enemy_soldier", milestone, 5, 0, 25), obj("enemy3", "enemy_soldier", milestone, 30, 0, 40) };
		foreach (var e in enemies)
		{
			// Each soldier gets a kinematic body without gravity.
			var body = e.AddComponent<Rigidbody>();
			(body.isKinematic, body.useGravity) = (true, false);
			var soldier = e.AddComponent<enemy_controller>();
			soldier.anim = e.AddComponent<Animation>();
			// The Animation stub makes a state on demand for any of these names.
			soldier.animations = new[] { "idle", "walk", "aim", "reload", "die", "shoot", "blast_die", "run" };
			(soldier.bullet_prefab, soldier.blood_prefab, soldier.air_strike_explosion) = (bullet, blood, explosion);
			// Fire and blood points sit at the enemy's x and z, at heights 1.5 and 1, and move
			// with it as its children.
			var at = e.transform.position;
			soldier.bullet_fire_pos = obj(e.name + "_fire_pos", parent: e, x: at.x, y: 1.5f, z: at.z).transform;
			soldier.blood_ins_pos = obj(e.name + "_blood_pos", parent: e, x: at.x, y: 1, z: at.z).transform;
			soldier.arrow_ptr = obj(e.name + "_arrow", parent: e, active: false);
			soldier.health_dis_contrl = health_bar(e.name + "_health_bar", e);
		}
		// The third enemy is the paratrooper, with a parachute child.
		var paratrooper = enemies[2].GetComponent<enemy_controller>();
		paratrooper.is_paratrooper = true;
		paratrooper.parachute_obj = obj("enemy3_parachute", parent: enemies[2]);

		// The jet starts far off, at (-100, 50, 0).
		item_script.jet = obj("jet", x: -100, y: 50);
		item_script.jet.AddComponent<TowardsPoint>();

		// The canvas is the root of the UI and is not in shown.
		var canvas = obj("canvas");
		var controls = panel("mobile_controls", canvas, true);
		gui.mobile_controls = controls;
		gui.shoot_btn = panel("shoot_btn", controls, true);
		// The zoom button exists only in this array, not in a field of its own.
		gui.firstPersonButtons = new[] { gui.shoot_btn, panel("zoom_btn", controls, true) };
		gui.action_image = image("action_btn", controls);
		gui.crouch_image = image("crouch_btn", controls);
		gui.thirdPersonButtons = new[] { gui.action_image, gui.crouch_image };
		gui.joystick = new[] { image("joystick", controls) };

		// The in-game panel is the one UI panel besides the controls that starts shown.
		var ingame = gui.ingame_penel = panel("ingame_penel", canvas, true);
		gui.score_reqscore_text = text("score", ingame);
		gui.add_bullets_text = text("bullets_added", ingame);
		gui.remain_bullets_text = text("bullets_left", ingame);
		// One Text serves as both time_remain_text and time_remain_fps, so a write through either
		// shows under time_fps.
		gui.time_remain_text = gui.time_remain_fps = text("time_fps", ingame);
		gui.time_remain_3ps = text("time_3ps", ingame);
		gui.air_strike_count = text("air_strikes", ingame);
		gui.medi_kit_count = text("medic_kits", ingame);
		gui.stablizer_count = text("stabilizers", ingame);
		gui.time_count = text("time_packs", ingame);
		gui.health_value_count = text("health", ingame);
		gui.enemies_killed_count = text("enemies_killed", ingame);
		gui.armour_value_count = text("armour", ingame);
		// An Image, not a panel: show lists it under images but not under shown.
		gui.health_slider = obj("health_slider", parent: ingame).AddComponent<Image>();
		gui.score_text_obj = popup("score_popup", canvas);
		gui.time_add_text_obj = popup("time_popup", canvas);
		gui.bullet_add_text_obj = popup("bullet_popup", canvas);

		// The remaining panels stay hidden until the game opens them.
		gui.adv_obj = panel("ad_banner", canvas);
		gui.loading_obj = panel("loading_obj", canvas);
		gui.loading_obj.AddComponent<loading_screen>();
		gui.store_panel = panel("store_panel", canvas);
		// Tab order follows store.open_store_panel_no, which counts from 1: medic packs, air
		// strikes, stabilizers, time packs.
		gui.store_panel.AddComponent<store>().item_tabs = new[] { panel("medic_tab", gui.store_panel), panel("air_strike_tab", gui.store_panel), panel("stablizer_tab", gui.store_panel), panel("time_tab", gui.store_panel) };
		gui.pause_panel = panel("pause_panel", canvas);
		gui.level_fail_panel = panel("level_fail_panel", canvas);
		gui.rate_us_panel = panel("rate_us_panel", canvas);
		gui.share_us_panel = panel("share_us_panel", canvas);
		gui.doubled_panel = panel("doubled_panel", canvas);
		gui.double_coins_text = text("doubled_coins", gui.doubled_panel);
		gui.added_coins_panel = panel("added_coins_panel", canvas);
		gui.share_added_coins = panel("share_added_coins", canvas);
		gui.nec_panel = panel("nec_panel", canvas);

		// Hidden at first, so none of the texts under it print until the level is won.
		var success = gui.level_success_panel = panel("level_success_panel", canvas);
		var success_script = success.AddComponent<level_success>();
		// Star order matches level_success.set_game_values: score, rings, health, time.
		success_script.stars = new[] { panel("star_score", success), panel("star_rings", success), panel("star_health", success), panel("star_time", success) };
		success_script.score_text = text("end_score", success);
		// coins_text and game_end_total_coins are the same Text.
		success_script.coins_text = gui.game_end_total_coins = text("end_coins", success);
		gui.time_remain_end = text("end_time", success);
		gui.item_1_reward = text("reward_medic_kits", success);
		gui.item_2_reward = text("reward_air_strikes", success);
		gui.next_button = panel("next_button", success);
	}

	static void main_menu()
	{
		var menu = obj("level_fill").AddComponent<Level_Fill>();
		menu.level_no = text("levels_unlocked", menu.gameObject);
		menu.progress_bar = obj("progress_bar", parent: menu.gameObject).AddComponent<Image>();
	}

	static void tester()
	{
		// The bar has no parent and stands at the origin.
		obj("tester").AddComponent<tester>().health_bar_obj = health_bar("health_bar", null);
	}
}
