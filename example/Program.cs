/*
 * Drives the game from the console: it builds a scene through Engine, runs frames on demand and
 * turns each typed line into the call that a button, trigger or timer of the game would make. Main
 * starts the level scene, then hands every line to command until input ends or a line reads quit.
 * Objects are looked up by tag first and then by name, so a tagged object wins over one that only
 * shares its name. show prints the scene as it stands after the last frame run.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the scenes, runs the engine stand-in and takes typed commands, one a
/// line, as the player's buttons, triggers and the rest of the game would.
/// </summary>
public static class Host
{
	const string usage = "commands: tick SECONDS | show | send NAME MESSAGE [ARG] | hit DAMAGE|- | destroy NAME | load SCENE | quit";

	public static void Main()
	{
		start("level");
		Console.WriteLine("scene level; " + usage);
		// The loop stops at end of input or at a line that is quit once trimmed, so " quit " also
		// ends it.
		for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
		{
			Console.WriteLine("> " + line);
			command(line);
		}
	}

	/// <summary>Builds a scene afresh and runs its first frame, so that every script has started.</summary>
	public static void start(string scene)
	{
		// Build must be set before Load, because Load calls it once the old scene has been
		// emptied.
		Engine.Build = Scenes.build;
		Engine.Load(scene);
		// Run(0) still runs one frame, since Run always runs at least one, so Awake and Start have
		// run for every active component before the first command.
		Engine.Run(0);
	}

	/// <summary>The object of that tag, else of that name.</summary>
	public static GameObject find(string name) => GameObject.FindGameObjectWithTag(name) ?? Engine.Objects.FirstOrDefault(o => o.name == name);

	/// <summary>
	/// Splits a line into words and runs at most one branch for it; anything that fits no branch
	/// prints the usage.
	/// </summary>
	public static void command(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank line, or one of only spaces, does nothing.
		if (words.Length == 0)
			return;
		// Looked up for any second word, even tick's seconds, but only used after the tick, show,
		// load and hit branches, whose second word is not an object.
		GameObject target = words.Length > 1 ? find(words[1]) : null;
		// Branches are tried in order, so "tick 2" runs 60 frames of 1/30 s before any object
		// check; a send needs at least three words, and destroy only queues the object, which is
		// removed at the end of the next frame run.
		if (words[0] == "tick" && words.Length == 2)
			Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
		else if (words[0] == "show")
			show();
		else if (words[0] == "load" && words.Length == 2)
			start(words[1]);
		else if (words[0] == "hit" && words.Length == 2)
			hit(words[1]);
		else if (target == null && words.Length > 1)
			Console.WriteLine("no object " + words[1]);
		else if (words[0] == "send" && words.Length >= 3)
			target.SendMessage(words[2], words.Length > 3 ? argument(words[3]) : null);
		else if (words[0] == "destroy" && words.Length == 2)
			UnityEngine.Object.Destroy(target);
		else
			Console.WriteLine(usage);
	}

	/// <summary>A whole number, a decimal, the name of an object for its Transform, or a word.</summary>
	static object argument(string word)
	{
		// Whole numbers are tried first, so "3" arrives as an int and "3.5" as a float;
		// Engine.call converts a number to the receiver's primitive parameter type.
		if (int.TryParse(word, out int whole))
			return whole;
		if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float number))
			return number;
		// find checks tags before names, so "Player" gives the tagged Player object's Transform.
		var named = find(word);
		return named != null ? named.transform : (object)word;
	}

	/// <summary>A bullet, with that Damage or none, enters the first enemy soldier's trigger.</summary>
	static void hit(string damage)
	{
		// Only an active enemy is found; the soldiers sit under milestone_2, which starts
		// inactive, so before the next range opens this prints no enemy_soldier.
		var enemy = GameObject.FindGameObjectWithTag("enemy_soldier");
		if (enemy == null)
		{
			Console.WriteLine("no enemy_soldier");
			return;
		}
		// The bullet is a real object in the scene and stays there unless a script destroys it.
		var bullet = new GameObject("bullet") { tag = "Bullet" };
		// With "-" the bullet carries no Damage component at all.
		if (damage != "-")
			bullet.AddComponent<Damage>().Damage = int.Parse(damage);
		// The Collider is a component on the bullet, so a receiver reaches the bullet's tag and
		// Damage through it.
		enemy.SendMessage("OnTriggerEnter", bullet.AddComponent<Collider>());
	}

	static void show()
	{
		// Only objects active in the hierarchy count, so children of a hidden panel are left out
		// of every list below.
		var all = Engine.Objects.Where(o => o.activeInHierarchy).ToList();
		var gui = all.Select(o => o.GetComponent<InGameGUI>()).FirstOrDefault(g => g != null);
		// Mode and time_remain come from the first InGameGUI found; the menu and tester scenes
		// have none and print only the scene name.
		Console.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + (gui != null ? ", Mode " + gui.Mode + ", time_remain " + gui.time_remain.ToString("F1", CultureInfo.InvariantCulture) : ""));
		// Empty texts are skipped; a text counts as red when its red part is 1 and its green 0, as
		// Color.red gives.
		Console.WriteLine("texts: " + string.Join(", ", all.Select(o => o.GetComponent<Text>()).Where(t => t != null && t.text != "")
			.Select(t => t.name + "=" + t.text + (t.color.r == 1 && t.color.g == 0 ? " (red)" : ""))));
		Console.WriteLine("images: " + string.Join(", ", all.Select(o => o.GetComponent<Image>()).Where(i => i != null)
			.Select(i => i.name + " fill " + i.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + " alpha " + i.color.a.ToString("0.#", CultureInfo.InvariantCulture))));
		// Scenes.shown holds the panels and buttons; only those active now are printed.
		Console.WriteLine("shown: " + string.Join(", ", Scenes.shown.Where(o => o.activeInHierarchy).Select(o => o.name)));
		// The parent is printed only when set, since the Object to bool conversion is false for
		// null or destroyed.
		foreach (var o in all.Where(o => o.tag == "Player" || o.tag == "first_person" || o.tag.EndsWith("_soldier") || o.name == "jet" || o.name == "ladder" || o.name.StartsWith("helicopter")))
			Console.WriteLine(o.name + " (" + o.tag + ") at " + o.transform.position + (o.transform.parent ? " on " + o.transform.parent.name : ""));
		foreach (var bar in all.Select(o => o.GetComponent<health_bar_controller>()).Where(b => b != null))
			Console.WriteLine(bar.name + ": scale " + bar.fg_object.transform.localScale.x.ToString("0.##", CultureInfo.InvariantCulture) + ", x " + bar.fg_object.transform.localPosition.x.ToString("0.##", CultureInfo.InvariantCulture));
		// Copies made by Instantiate end in "(Clone)", so three bloods print as "blood(Clone) x3".
		var clones = all.Where(o => o.name.EndsWith("(Clone)")).GroupBy(o => o.name).Select(g => g.Key + " x" + g.Count());
		Console.WriteLine("clones: " + string.Join(", ", clones));
		// A key never saved prints 0, the GetInt default.
		Console.WriteLine("saved: " + string.Join(", ", new[] { "air_strike_count", "medic_pack_count", "shield_count", "stablizer_count", "time_count", "total_coins", "levels_unlocked" }
			.Select(k => k + "=" + PlayerPrefs.GetInt(k))));
	}
}
