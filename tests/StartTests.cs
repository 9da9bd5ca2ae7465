/*
 * Checks the splash timing: the logo hides at about 4 s as UI sound 4 starts, then scene index 1
 * loads at about 6 s and the Starter is gone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void SplashHidesTheLogoPlaysUiSoundFourAndLoadsLevelOne()
	{
		Starter starter = SplashScene.Build();
		AudioSource[] sources = starter.audioMgr.GetComponents<AudioSource>();

		Assert.True(Engine.RunUntil(() => !starter.logoScreen.activeSelf, 5));
		Assert.InRange(Time.time, 3.9f, 4.1f);
		Assert.Contains(sources, s => s.isPlaying && s.clip.name == starter.audioMgr.uiSoundsS[4]);

		Assert.True(Engine.RunUntil(() => Application.loadedLevel == 1, 5));
		Assert.InRange(Time.time, 5.9f, 6.2f);
		Assert.False(starter);
		Assert.Empty(Engine.Errors);
	}
}
