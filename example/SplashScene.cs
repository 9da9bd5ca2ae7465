using UnityEngine;

/// <summary>
/// What scene 0 holds in the game's project, built by hand since no scene is shipped: the main
/// camera with the AudioListener, the "Audio" object with AudioManager and its eight sources, the
/// logo screen, the tiki logo (transparent until the splash fades it in) and Starter wired to them.
/// </summary>
public static class SplashScene
{
	public static readonly string[] SceneNames = { "Splash", "MainMenu" };

	public static Starter Build()
	{
		Engine.SceneNames.Clear();
		Engine.SceneNames.AddRange(SceneNames);

		GameObject cam = new GameObject("Main Camera", typeof(Camera), typeof(AudioListener));
		cam.tag = "MainCamera";

		AudioManager audioMgr = Audio();

		GameObject logoScreen = new GameObject("LogoScreen", typeof(MeshRenderer));
		GameObject tikiLogo = new GameObject("TikiLogo", typeof(MeshRenderer));
		tikiLogo.renderer.material.color = new Color(1, 1, 1, 0);

		GameObject starterObject = new GameObject("Starter");
		starterObject.SetActive(false);
		Starter starter = starterObject.AddComponent<Starter>();
		starter.audioMgr = audioMgr;
		starter.logoScreen = logoScreen;
		starter.tikiScreen = logoScreen.renderer;
		starter.tikiLogo = tikiLogo;
		starterObject.SetActive(true);
		return starter;
	}

	/// <summary>The object tagged "Audio": AudioManager with its eight sources and clip list. The
	/// inspector values come before Awake, so the object is built inactive, then shown.</summary>
	public static AudioManager Audio()
	{
		GameObject go = new GameObject("AudioManager");
		go.SetActive(false);
		go.tag = "Audio";
		for (int i = 0; i < 8; i++) go.AddComponent<AudioSource>();
		AudioManager audio = go.AddComponent<AudioManager>();
		audio.rootName = "Audio/";
		audio.sounds = "audioSources";
		go.SetActive(true);
		return audio;
	}
}
