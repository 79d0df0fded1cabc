using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the example's scene, freshly built, with cleared PlayerPrefs, and drives
/// it with the example's own commands. What the game and the stand-ins print is kept in log; an
/// error logged fails the test unless it expects one.
/// </summary>
public abstract class Scene : IDisposable
{
	protected readonly StringWriter log = new StringWriter();
	protected bool errors_expected;
	readonly TextWriter console = Console.Out;

	protected Scene(string scene = "level")
	{
		Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		GameManager.level_no = 1;
		golden_effect_controller.is_golden_bullet = false;
		Host.start(scene);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		if (!errors_expected)
			Assert.DoesNotContain("ERROR", log.ToString());
	}

	protected static void run(params string[] lines)
	{
		foreach (var line in lines)
			Host.command(line);
	}

	protected static GameObject find(string name) => Host.find(name);
	protected static T get<T>(string name) => find(name).GetComponent<T>();
	protected static string text(string name) => get<Text>(name).text;
	protected static bool shown(string name) => find(name).activeInHierarchy;
	protected static InGameGUI gui => get<InGameGUI>("ingamegui");

	/// <summary>Three rounds of 10 reach the first range's 30.</summary>
	protected static void finish_range()
	{
		for (int i = 0; i < 3; i++)
			run("send first_person shoot_pressed", "send ingamegui add_score 10");
	}
}
