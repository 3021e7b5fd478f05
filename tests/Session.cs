using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, as in the real one: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh start of the program, with a PlayerPrefs file of its own, driven by the typed
/// commands a player would use.
/// </summary>
public abstract class Session : IDisposable
{
	TextWriter console = Console.Out;
	StringWriter output = new StringWriter();
	string folder = Directory.CreateTempSubdirectory().FullName;

	protected Session () {
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(folder, "playerprefs.txt"));
		Console.SetOut(output);
		Host.Open(new string[0]);
	}

	/// <summary>
	/// Runs the commands and returns what they printed.
	/// </summary>
	protected string Do (params string[] commands) {
		output.GetStringBuilder().Clear();
		foreach (string command in commands)
			Host.Command(command);
		return output.ToString();
	}

	protected static Vector3 At (string name) { return GameObject.Find(name).transform.position; }

	public void Dispose () {
		Console.SetOut(console);
		Directory.Delete(folder, true);
	}
}
