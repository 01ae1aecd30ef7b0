using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Captures what the host prints and gives each test a fresh profile in a folder of its own.
/// </summary>
public abstract class TestBase {
	readonly StringWriter output = new StringWriter();

	protected TestBase () {
		Console.SetOut(output);
		string dataPath = Path.Combine(Path.GetTempPath(), "game-tests");
		if (Directory.Exists(dataPath)) {
			Directory.Delete(dataPath, true);
		}
		Application.persistentDataPath = dataPath;
		Profile.Initialize();
	}

	/// <summary>
	/// What was printed since the last call.
	/// </summary>
	protected string Output () {
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}
}
