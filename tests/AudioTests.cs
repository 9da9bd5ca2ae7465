/*
 * Exercises the audio manager from BootScene.Audio through its public methods and coroutines. The
 * constructor takes its eight AudioSources in component order, and each test then advances Engine
 * time and reads clip names, volumes, play times and AudioListener state. The last test relays an
 * animation event through SoundPlayer to a parent component.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Job A5: the audio manager (sources by component order: music, environment, pause,
/// loop, then four effect sources) and SoundPlayer.</summary>
public class AudioTests : GameTest
{
	readonly AudioManager audio;
	readonly AudioSource music, env, pause, loop, sfx1, sfx2, sfx3, sfx4;

	public AudioTests()
	{
		audio = BootScene.Audio();
		AudioSource[] s = audio.GetComponents<AudioSource>();
		// These indices must match the component order on the manager; a reordered component list
		// would mislabel every source.
		music = s[0]; env = s[1]; pause = s[2]; loop = s[3]; sfx1 = s[4]; sfx2 = s[5]; sfx3 = s[6]; sfx4 = s[7];
	}

	static string Playing(AudioSource s) { return s.isPlaying ? s.clip.name : null; }

	[Fact]
	public void EachEffectPlaysAClipOfItsListOnAFreeSourceAndSkipsOneAlreadyPlaying()
	{
		(Action<int, int, float> play, string[] list)[] effects = {
			(audio.UI, audio.uiSoundsS), (audio.Gameplay, audio.gameplaySoundsS),
			(audio.CharacterKu, audio.characterKuSoundsS), (audio.CharacterKane, audio.characterKaSoundsS),
			(audio.CharacterLono, audio.characterLoSoundsS), (audio.Message, audio.messageSoundsS), (audio.Misc, audio.miscSoundsS) };
		// The lengths fix the indices used below: gameplay index 23 is the last of 24 clips, and
		// ui index 10 lies within 15.
		Assert.Equal(new[] { 24, 15, 12, 2 }, new[] { audio.gameplaySoundsS.Length, audio.uiSoundsS.Length, audio.musicS.Length, audio.environmentSoundsLvl10S.Length });

		foreach (var effect in effects)
		{
			// KillSFX before each effect starts every check from idle sources.
			audio.KillSFX();
			effect.play(1, 1, 0.5f);
			effect.play(1, 1, 0.8f);   // already playing: skipped
			effect.play(0, 0, 1f);
			// The skipped call leaves sfx1 at volume 0.5, and the third call's clip goes to sfx2,
			// the next free source.
			Assert.Equal(effect.list[1], Playing(sfx1));
			Assert.Equal(0.5f, sfx1.volume);
			Assert.Equal(effect.list[0], Playing(sfx2));
			Assert.Null(Playing(sfx3));
		}
	}

	[Fact]
	public void EffectsCutTheFirstSourceWhenAllAreBusyAndReuseSourcesThatFinished()
	{
		// Five calls meet four sources: ui00 to ui03 fill sfx1 to sfx4, and ui04 then cuts sfx1.
		for (int i = 0; i < 5; i++) audio.UI(i, i, 1);
		Assert.Equal(new[] { "ui04", "ui01", "ui02", "ui03" }, new[] { Playing(sfx1), Playing(sfx2), Playing(sfx3), Playing(sfx4) });

		Engine.Run(1.1f);   // the placeholder clips last one second
		Assert.Null(Playing(sfx2));
		// Once the one-second clips have ended, the next effect takes sfx1 again as the first free
		// source.
		audio.Misc(3, 3, 1);
		Assert.Equal("misc03", Playing(sfx1));
	}

	[Fact]
	public void PauseHoldsMusicAndEffectsSendsNewEffectsToThePauseSourceAndPlayResumes()
	{
		audio.Music(2, 0.1f);
		audio.Gameplay(4, 4, 1);
		Engine.Run(0.6f);
		// At 0.6 s gameplay04 still plays on sfx1, so gameplay05 goes to sfx2. At 1.1 s sfx1 is
		// idle and sfx2 is half way through.
		audio.Gameplay(5, 5, 1);
		audio.GameplayLoop(23, true, 1);
		Engine.Run(0.5f);   // gameplay04 has ended on the first source, gameplay05 is half way
		audio.Pause(true);

		Assert.True(audio.paused);
		Assert.Null(sfx1.clip);   // idle sources drop their clip
		Assert.Null(Playing(music));
		Assert.Null(Playing(sfx2));
		// Pausing plays uiSoundsS[10] as a one-shot on the pause source.
		Assert.Contains(pause.oneShots, o => o.Key.name == audio.uiSoundsS[10]);
		audio.UI(3, 3, 1);
		Assert.Equal("ui03", Playing(pause));
		Engine.Run(0.3f);
		Assert.InRange(sfx2.time, 0.49f, 0.51f);   // held

		audio.Pause(false);
		Assert.False(audio.paused);
		Assert.Equal(new[] { "music02", "gameplay05", "gameplay23" }, new[] { Playing(music), Playing(sfx2), Playing(loop) });
		Assert.InRange(sfx2.time, 0.49f, 0.51f);   // resumed where it was, not restarted
		Assert.Null(Playing(sfx1));
	}

	[Fact]
	public void MusicLeadPlaysTheIntroThenLoopsTheSecondClipAndMusicReplacesIt()
	{
		// The intro clip lasts one second, so after 1.1 s the lead has switched to music01 with
		// loop set.
		audio.StartCoroutine(audio.MusicLead(0, 1, 0.3f));
		Assert.Equal("music00", Playing(music));
		Assert.False(music.loop);
		Assert.Equal(0.3f, music.volume);
		Engine.Run(1.1f);
		Assert.Equal("music01", Playing(music));
		Assert.True(music.loop);

		audio.Music(4, 0.1f);
		// Three seconds later music04 is still playing, so the lead does not switch back over it.
		Engine.Run(3);
		Assert.Equal("music04", Playing(music));
		Assert.Equal(0.1f, music.volume);
	}

	[Fact]
	public void GameplayLoopLoopsOneClipUntilToggledOffAndEnvironmentPlaysItsStageInRounds()
	{
		audio.GameplayLoop(23, true, 1);
		Engine.Run(1.5f);
		audio.GameplayLoop(23, true, 0.5f);   // the same clip: not restarted
		Assert.Equal("gameplay23", Playing(loop));
		// A one-second clip looping for 1.5 s sits at about 0.5 s, which shows the second call
		// only changed the volume.
		Assert.InRange(loop.time, 0.45f, 0.55f);
		Assert.Equal(0.5f, loop.volume);
		audio.GameplayLoop(23, false, 1);
		Assert.Null(Playing(loop));

		audio.StartCoroutine(audio.Environment(3, 0.2f));
		Assert.True(Engine.RunUntil(() => env.isPlaying, 15.1f));
		Assert.StartsWith("env03_", env.clip.name);
		// 1.5 s have passed before Environment starts, so the first round begins between minLoop
		// and maxLoop after the coroutine starts.
		Assert.InRange(Time.time, 1.5f + audio.minLoop, 1.6f + audio.maxLoop);
		Assert.True(Engine.RunUntil(() => !env.isPlaying, 1.1f));
		Assert.True(Engine.RunUntil(() => env.isPlaying, 15));   // the next round
	}

	[Fact]
	public void OffSilencesEverythingAndKillSfxKeepsTheMusic()
	{
		audio.Music(1, 0.1f);
		audio.StartCoroutine(audio.Environment(1, 0.2f));
		// MusicLead replaces music01 with the intro music05, and KillSFX leaves that music
		// playing.
		audio.StartCoroutine(audio.MusicLead(5, 6, 0.2f));
		audio.Pause(true);
		audio.UI(2, 2, 1);
		audio.Pause(false);
		audio.Gameplay(1, 1, 1);
		audio.GameplayLoop(20, true, 1);

		audio.KillSFX();
		Assert.False(audio.paused);
		Assert.Equal(new string[] { null, null, null }, new[] { Playing(sfx1), Playing(pause), Playing(loop) });
		Assert.Equal("music05", Playing(music));

		audio.Off();
		Assert.Null(music.clip);
		Engine.Run(16);   // no intro switch and no ambient round any more
		Assert.Null(Playing(music));
		Assert.Null(Playing(env));
	}

	[Fact]
	public void MasterControlsPauseAndFadeTheListener()
	{
		audio.MasterPause();
		Assert.True(AudioListener.pause);
		audio.MasterPause();
		Assert.False(AudioListener.pause);

		audio.StartCoroutine(audio.MasterFadeOut(2));
		Engine.Run(1);
		// Half way through a two-second fade, the volume is about 0.5.
		Assert.InRange(AudioListener.volume, 0.4f, 0.6f);
		Engine.Run(1.1f);
		Assert.Equal(0f, AudioListener.volume);
		audio.MasterSoundOn();
		Assert.Equal(1f, AudioListener.volume);
		audio.StartCoroutine(audio.MasterFadeIn(1));
		Engine.Step();
		// After the first step of the fade-in, the volume is still near zero.
		Assert.True(AudioListener.volume < 0.1f);
		Engine.Run(1.1f);
		Assert.Equal(1f, AudioListener.volume);
	}

	/// <summary>
	/// Counts calls of Chime, which reaches it only through the animation event relayed by
	/// SoundPlayer.
	/// </summary>
	class Jingle : MonoBehaviour
	{
		public int played;
		void Chime() { played++; }
	}

	[Fact]
	public void SoundPlayerRelaysTheNameOfAnAnimationEventUpward()
	{
		Jingle parent = new GameObject("Character").AddComponent<Jingle>();
		GameObject model = new GameObject("Model");
		model.transform.parent = parent.transform;
		model.AddComponent<SoundPlayer>();
		AnimationClip clip = new AnimationClip("Dance", 1);
		// The event fires at 0.5 s with "Chime" as its parameter; one second of play passes it
		// once, so the model's parent must count exactly one call.
		clip.AddEvent(new AnimationEvent { functionName = "SoundOn", stringParameter = "Chime", time = 0.5f });
		Animation animation = model.AddComponent<Animation>();
		animation.AddClip(clip);
		animation.Play("Dance");

		Engine.Run(1);
		Assert.Equal(1, parent.played);
		Assert.Empty(Engine.Errors);
	}
}
