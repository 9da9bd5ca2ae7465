/*
 * Advances the engine 0.02 s at a time, stopping at level 1 or once Time.time reaches 20. Three
 * flags make each event print once: the logo screen going inactive, the first audio source found
 * playing (only its clip is named), and the tiki logo's alpha reaching 1.
 */
using System;
using UnityEngine;

/// <summary>
/// Runs the splash (scene 0) on the stand-in engine and prints what happens until level 1 loads.
/// </summary>
public static class Program
{
	public static int Main()
	{
		Engine.Reset();
		Engine.Verbose = false;
		Starter starter = SplashScene.Build();
		GameObject logo = starter.logoScreen, tiki = starter.tikiLogo;
		AudioSource[] sources = starter.audioMgr.GetComponents<AudioSource>();
		bool logoHidden = false, fadedIn = false;
		string sound = null;
		Console.WriteLine("{0,5:F2}s  splash shown: logo screen on, tiki logo alpha {1:F2}", Time.time, tiki.renderer.material.color.a);
		while (Application.loadedLevel != 1 && Time.time < 20)
		{
			Engine.Step(0.02f);
			if (!logoHidden && !logo.activeSelf)
			{
				logoHidden = true;
				Console.WriteLine("{0,5:F2}s  logo screen hidden", Time.time);
			}
			foreach (AudioSource s in sources)
				if (sound == null && s.isPlaying)
				{
					sound = s.clip.name;
					Console.WriteLine("{0,5:F2}s  UI sound playing: {1}", Time.time, sound);
				}
			if (!fadedIn && tiki && tiki.renderer.material.color.a >= 1)
			{
				fadedIn = true;
				Console.WriteLine("{0,5:F2}s  tiki logo alpha reached 1", Time.time);
			}
		}
		bool loaded = Application.loadedLevel == 1;
		Console.WriteLine(loaded
			? string.Format("{0,5:F2}s  level 1 loaded ({1})", Time.time, Application.loadedLevelName)
			: "level 1 was not loaded");
		foreach (string e in Engine.Errors) Console.WriteLine("error: " + e);
		// Exit code 0 needs both level 1 loaded and an empty Engine.Errors; anything else gives 1.
		return loaded && Engine.Errors.Count == 0 ? 0 : 1;
	}
}
