using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide scene: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Base of every test: a fresh scene and a PlayerPrefs file of its own.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "tiki-tests-" + Guid.NewGuid().ToString("N") + ".json");

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefsFile);
		Engine.Reset();
		Engine.Verbose = false;
	}

	public void Dispose()
	{
		Engine.Reset();
		if (File.Exists(prefsFile)) File.Delete(prefsFile);
	}
}
