using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the player on a clean engine and an empty PlayerPrefs folder, and reads what it prints.
public abstract class PlayerTest : IDisposable
{
	protected readonly string data = Path.Combine(Path.GetTempPath(), "carwash-" + Guid.NewGuid());
	readonly StringWriter output = new StringWriter();

	protected PlayerTest()
	{
		Console.SetOut(output);
		Engine.Reset();
		Player.Start(data);
	}

	// Runs the commands and gives what they printed.
	protected string Run(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (string c in commands) Player.Command(c);
		return output.ToString();
	}

	protected const string AcrossTheCar = " 184,221 328,221 472,221";

	// From the start menu to the Alto's wash scene.
	protected void Wash() { Run("click New Game", "click CarSelect", "type Ann"); }

	// Through all six tools, until Paint and the Socials come on.
	protected void Washed()
	{
		Wash();
		foreach (string tool in new[] { "Sponge", "Rag", "Dryer", "Paint Spray", "Polish Sponge", "Polish Brush" })
			Run("drag " + tool + AcrossTheCar, "wait 0.1");
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static string Sprite(string name) { return Find(name).GetComponent<SpriteRenderer>().sprite?.name; }

	public void Dispose() { Directory.Delete(data, true); }
}
