/*
 * Drives the game's effect and decor scripts on objects built by hand in EffectsScene and checks
 * their output frame by frame. The scripts covered are the point cache that moves mesh vertices,
 * MeshMove's worker threads, water shader keywords, texture and colour animators, pulses,
 * rotators, camera-facing objects, particle effects, timed sequences and cleanup fired by
 * animation events. Make builds each component inactive so its inspector values are set before
 * Awake. Engine.Step advances one frame, Engine.Run advances a span of seconds, and the asserts
 * compare exact vertices, colours and transforms at those times.
 */
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;
using static EffectsScene;

public class EffectsTests : GameTest
{
	/// <summary>
	/// A short Vector3 constructor that keeps the sample tables readable.
	/// </summary>
	static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }

	// ---- E1 point cache ----------------------------------------------------------------------

	[Fact]
	public void PointCacheAnimatesTheMeshBetweenItsSamples()
	{
		GameObject go = MeshObject(V(0, 0, 0), V(1, 0, 0));
		go.AddComponent<MegaModifiers>();
		MegaPointCache cache = go.AddComponent<MegaPointCache>();
		cache.animated = true;
		// Each vertex has three samples spread over one second, one every 0.5 s. At 0.25 s vertex
		// 0 is halfway from (0,0,0) to (0,2,0), which is (0,1,0), and at 0.75 s it is halfway from
		// 2 to 4, which is 3.
		cache.Verts = new[] { Samples(0, V(0, 0, 0), V(0, 2, 0), V(0, 4, 0)), Samples(1, V(1, 0, 0), V(1, 0, 2), V(1, 0, 4)) };
		Mesh mesh = go.GetComponent<MeshFilter>().mesh;

		Engine.Step(0.25f);
		Assert.Equal(V(0, 1, 0), mesh.vertices[0]);
		Assert.Equal(V(1, 0, 1), mesh.vertices[1]);
		Engine.Step(0.5f);
		Assert.Equal(V(0, 3, 0), mesh.vertices[0]);
		Engine.Step(1f); // ping-pong: 1.75 s plays back to 0.25 s
		Assert.Equal(V(0, 1, 0), mesh.vertices[0]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PointCacheBlendsByModeWeightAndInterpolation()
	{
		GameObject go = MeshObject(V(0, 0, 0));
		go.AddComponent<MegaModifiers>();
		MegaPointCache cache = go.AddComponent<MegaPointCache>();
		cache.Verts = new[] { Samples(0, V(0, 0, 0), V(0, 4, 0), V(0, 8, 0)) };
		cache.LoopMode = MegaRepeatMode.Loop;
		cache.time = 1.75f; // loops to 0.75: halfway from sample 1 to sample 2
		cache.weight = 0.5f;
		Mesh mesh = go.GetComponent<MeshFilter>().mesh;

		// At 0.75 s the samples give 6, halfway from 4 to 8. The default blend at weight 0.5 gives
		// 3, Replace gives the full 6, no interpolation gives the earlier sample 4, and Additive
		// gives half of that, 2.
		Engine.Step();
		Assert.Equal(V(0, 3, 0), mesh.vertices[0]);
		cache.blendMode = MegaBlendAnimMode.Replace;
		Engine.Step();
		Assert.Equal(V(0, 6, 0), mesh.vertices[0]);
		cache.interpMethod = MegaInterpMethod.None;
		Engine.Step();
		Assert.Equal(V(0, 4, 0), mesh.vertices[0]);
		cache.blendMode = MegaBlendAnimMode.Additive;
		Engine.Step();
		Assert.Equal(V(0, 2, 0), mesh.vertices[0]);
	}

	[Fact]
	public void PointCacheSplitsItsEntriesOverTheHostsCoresAndWaitsForData()
	{
		// Four entries split over three cores. With two samples, Replace at 0.5 s puts each vertex
		// halfway, at y 1.
		GameObject go = MeshObject(V(0, 0, 0), V(1, 0, 0), V(2, 0, 0), V(3, 0, 0));
		go.AddComponent<MegaModifiers>().Cores = 3;
		MegaPointCache cache = go.AddComponent<MegaPointCache>();
		cache.blendMode = MegaBlendAnimMode.Replace;
		cache.time = 0.5f;
		cache.Verts = Enumerable.Range(0, 4).Select(i => Samples(i, V(i, 0, 0), V(i, 2, 0))).ToArray();
		Mesh mesh = go.GetComponent<MeshFilter>().mesh;

		Engine.Step();
		Assert.Equal(new[] { V(0, 1, 0), V(1, 1, 0), V(2, 1, 0), V(3, 1, 0) }, mesh.vertices);
		// With no entries the mesh keeps its original vertices, for example vertex 3 at (3,0,0),
		// and no error is logged.
		cache.Verts = new MegaPCVert[0];
		Engine.Step();
		Assert.Equal(V(3, 0, 0), mesh.vertices[3]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PointCacheClampedPastItsEndHoldsTheLastSample()
	{
		GameObject go = MeshObject(V(0, 0, 0));
		go.AddComponent<MegaModifiers>();
		MegaPointCache cache = go.AddComponent<MegaPointCache>();
		cache.Verts = new[] { Samples(0, V(0, 0, 0), V(0, 4, 0)) };
		// Clamp at 2 s, past the one-second span, holds the last sample (0,4,0) in both the
		// default mode and Replace.
		cache.LoopMode = MegaRepeatMode.Clamp;
		cache.time = 2;
		Mesh mesh = go.GetComponent<MeshFilter>().mesh;

		Engine.Step();
		Assert.Equal(V(0, 4, 0), mesh.vertices[0]);
		cache.blendMode = MegaBlendAnimMode.Replace;
		Engine.Step();
		Assert.Equal(V(0, 4, 0), mesh.vertices[0]);
		Assert.Empty(Engine.Errors);
	}

	// ---- E2 worker threads -------------------------------------------------------------------

	[Fact]
	public void MeshMoveDriftsEveryVertexOnItsThreadsAndStopsThemWhenDisabled()
	{
		// Ten vertices. After 0.1 s each has moved 0.005 along every axis.
		GameObject go = MeshObject(Enumerable.Range(0, 10).Select(i => V(i, 0, 0)).ToArray());
		MeshMove move = go.AddComponent<MeshMove>();
		Mesh mesh = go.GetComponent<MeshFilter>().mesh;

		Engine.Run(0.1f);
		Assert.All(Enumerable.Range(0, 10), i => Assert.Equal(V(i + 0.005f, 0.005f, 0.005f), mesh.vertices[i]));
		// Reads the private threads field by reflection. It holds four worker threads.
		ThreadInfo[] threads = (ThreadInfo[])typeof(MeshMove).GetField("threads", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(move);
		Assert.Equal(4, threads.Length);
		// Deactivating must end each thread. Join with a 2 s limit fails the test instead of
		// hanging it.
		go.SetActive(false);
		Assert.All(threads, t => Assert.True(t._thread.Join(2000)));
	}

	[Fact]
	public void MeshMoveSwitchedOffAndOnAgainDriftsOnNewThreads()
	{
		GameObject go = MeshObject(V(0, 0, 0));
		go.AddComponent<MeshMove>();
		Mesh mesh = go.GetComponent<MeshFilter>().mesh;

		Engine.Step();
		go.SetActive(false);
		go.SetActive(true);
		Thread frame = new Thread(() => Engine.Step()) { IsBackground = true };   // a hung frame must not hang the suite
		frame.Start();
		Assert.True(frame.Join(5000), "the frame hangs");
		// After both frames the vertex sits 0.002 along each axis, so the threads started after
		// the switch keep drifting it.
		Assert.Equal(V(0.002f, 0.002f, 0.002f), mesh.vertices[0]);
	}

	// ---- E3 water ----------------------------------------------------------------------------

	[Fact]
	public void GerstnerDisplaceSwitchesTheDisplacementKeywordsWithItsState()
	{
		GameObject water = new GameObject("Water");
		// Adding GerstnerDisplace also adds WaterBase. While it is enabled the ON keyword is set
		// and OFF is cleared, and disabling it swaps the two.
		GerstnerDisplace displace = water.AddComponent<GerstnerDisplace>();
		Assert.NotNull(water.GetComponent<WaterBase>());
		Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
		Assert.False(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF"));

		displace.enabled = false;
		Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF"));
		Assert.False(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
	}

	// ---- E4 decor ----------------------------------------------------------------------------

	[Fact]
	public void TexturesAndColoursChangeAsTheirScriptsSay()
	{
		// AnimTexture on a 4x2 texture. ColorTweak and ColorTweak2 move between the low and high
		// colours, and PauseScreenTransparent halves the alpha of its material.
		AnimTexture anim = Make<AnimTexture>("Water", a => { a.width = 4; a.height = 2; }, typeof(MeshRenderer));
		Color low = new Color(0.2f, 0.4f, 0, 1), high = new Color(0.3f, 0.6f, 0.1f, 1);
		ColorTweak tweak = Make<ColorTweak>("Glow", t => { t.color1 = low; t.color2 = high; }, typeof(MeshRenderer));
		ColorTweak2 tweak2 = Make<ColorTweak2>("Glow2", t => { t.color1 = low; t.color2 = high; t.renderer.material.mainTexture = new Texture2D(2, 2); }, typeof(MeshRenderer));
		PauseScreenTransparent pause = Make<PauseScreenTransparent>("Pause", p => p.renderer.material.color = new Color(0.2f, 0.4f, 0.6f, 1), typeof(MeshRenderer));

		Engine.Step();
		Texture2D texture = (Texture2D)anim.renderer.material.mainTexture;
		// Pixel (3,1) is the top-right texel. In gray mode its red is 0 and its green is
		// mid-range.
		Color pixel = texture.GetPixel(3, 1);
		Assert.Equal(0, pixel.r);
		Assert.InRange(pixel.g, 0.3f, 0.7f);
		Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 0.5f), pause.renderer.material.color);

		Engine.Run(0.9f);
		Assert.NotEqual(pixel, texture.GetPixel(3, 1));
		// ColorTweak still shows white at 0.9 s. By 1.9 s both tweaks sit between the low and the
		// high colour.
		Assert.Equal(Color.white, tweak.renderer.material.color);
		anim.gray = false;
		Engine.Run(1f);
		// With gray off, the same pixel turns pure red within a second.
		Assert.Equal(Color.red, texture.GetPixel(3, 1));
		foreach (Color c in new[] { tweak.renderer.material.color, tweak2.renderer.material.color })
		{
			Assert.InRange(c.r, 0.2f, 0.3f);
			Assert.InRange(c.g, 0.4f, 0.6f);
		}
		tweak2.ModImageColors(Color.red);   // the tint reaches the screen
		Assert.Equal(Color.Lerp(Color.white, Color.red, 0.66f), ((Texture2D)tweak2.renderer.material.mainTexture).GetShownPixel(1, 0));
	}

	[Fact]
	public void PulsesScaleAndFadeBackAndForthAndShrinkAndSpinStopsAtZero()
	{
		// The pulse scale and the fade alpha both reach 0.5 at 1 s and 1 again at 2 s.
		// ShrinkAndSpin keeps its scale at 1 s, then shrinks.
		FadeInOut pulse = Make<FadeInOut>("Pulse", null);
		FadeInOutAlpha fade = Make<FadeInOutAlpha>("Fade", null, typeof(MeshRenderer));
		ShrinkAndSpin shrink = Make<ShrinkAndSpin>("Portal", s => s.transform.localScale = V(30, 30, 1));

		Engine.Run(1f);
		Assert.Equal(0.5f, pulse.transform.localScale.y, 3);
		Assert.Equal(0.5f, fade.renderer.material.color.a, 3);
		Assert.Equal(V(30, 30, 1), shrink.transform.localScale);
		Engine.Run(1f);
		Assert.Equal(1, pulse.transform.localScale.y, 3);
		Assert.Equal(1, fade.renderer.material.color.a, 3);

		Engine.Run(1f);
		Assert.Equal(V(0, 0, 1), shrink.transform.localScale);
		// By 3 s x and y are 0, z has turned to 12 degrees, and shrinking is false, so the spin
		// stops.
		Assert.Equal(12, shrink.transform.eulerAngles.z, 2);
		Assert.False(shrink.shrinking);
	}

	[Fact]
	public void RotatorsTurnAndStretchTheirPieces()
	{
		RandomRotate tile = Make<RandomRotate>("Tile", t => t.transform.eulerAngles = V(10, 45, 0));
		RandomRotation spinner = Make<RandomRotation>("Spinner", null);
		RandomRotation1 r1 = Make<RandomRotation1>("Leaf1", null);
		RandomRotation2 r2 = Make<RandomRotation2>("Leaf2", null);
		RandomRotation3 r3 = Make<RandomRotation3>("Leaf3", r => r.transform.position = V(0, 0, 0.25f));

		Engine.Step();
		// When randomInt is 0 the yaw stays at 45. Otherwise it becomes 90 times randomInt, and
		// the pitch of 10 is kept.
		Assert.Equal(Quaternion.Euler(10, tile.randomInt == 0 ? 45 : 90 * tile.randomInt, 0), tile.transform.rotation);
		Quaternion start = spinner.transform.rotation;
		Engine.Run(1f);
		// RandomRotation turns 50 degrees a second about its own x axis.
		Assert.Equal(start * Quaternion.AngleAxis(50, Vector3.right), spinner.transform.rotation);

		// RandomRotation1 squashes z below 0.5 within 1.2 s while x stays at 1, and it turns 1
		// degree in a 0.1 s step in the one direction it chose.
		Assert.True(Engine.RunUntil(() => r1.transform.localScale.z < 0.5f, 1.2f));
		Assert.Equal(1, r1.transform.localScale.x);
		Assert.True(r1.rotate && r1.rotateLeft != r1.rotateRight);
		Quaternion turn = r1.transform.rotation * Quaternion.AngleAxis(r1.rotateRight ? 1 : -1, Vector3.forward);
		Engine.Step(0.1f);
		Assert.Equal(turn.eulerAngles.z, r1.transform.eulerAngles.z, 3);

		// RandomRotation2 starts out stretching without turning. A Stretch message makes each leaf
		// type pick exactly one direction.
		Assert.True(r2.stretch);
		Assert.False(r2.rotateLeft || r2.rotateRight);
		r2.SendMessage("Stretch");
		r3.SendMessage("Stretch");
		Assert.True(r2.rotateLeft != r2.rotateRight && r3.rotateLeft != r3.rotateRight);
		Assert.InRange(r3.stretchValue, 0.01f, 0.015f);
		// UnStretch sets z to 0.25 at once, and it returns to 1 within 1.1 s.
		r3.SendMessage("UnStretch");
		Assert.Equal(0.25f, r3.transform.localScale.z, 3);
		Engine.Run(1.1f);
		Assert.Equal(1, r3.transform.localScale.z, 3);

		// At 33 frames a second each Stretch cuts the last tween short; the stretch still returns to the original scale.
		Engine.Run(6f, 0.03f);
		// Over 20 frames of 0.03 s the largest z scale must come back to between 0.85 and 1.
		float peak = 0;
		for (int i = 0; i < 20; i++) { Engine.Step(0.03f); peak = Mathf.Max(peak, r1.transform.localScale.z); }
		Assert.InRange(peak, 0.85f, 1);
	}

	[Fact]
	public void LookAtsFaceTheCameraAndTheLineFollowsItsPoints()
	{
		GameObject cam = new GameObject("Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		cam.transform.position = V(0, 5, -10);
		Billboard sign = Make<Billboard>("Sign", null);
		LookAtCamera totem = Make<LookAtCamera>("Totem", l => { l.cameraToLookAt = cam.camera; l.transform.position = V(3, 0, 0); });
		Transform[] points = Enumerable.Range(0, 3).Select(i => new GameObject("Point" + i).transform).ToArray();
		SineLine line = Make<SineLine>("Rope", s => { s.positions = points; s.lineRenderer = s.GetComponent<LineRenderer>(); }, typeof(LineRenderer));

		points[2].position = V(1, 2, 3);
		Engine.Step();
		// The sign at the origin faces along the camera's position, (0,5,-10). The totem at
		// (3,0,0) ignores height: camera minus totem is (-3,5,-10), and with y dropped its forward
		// is (-3,0,-10) normalized.
		Assert.Equal(V(0, 5, -10).normalized, sign.transform.forward);
		Assert.Equal(V(-3, 0, -10).normalized, totem.transform.forward);
		// SineLine copies its points each frame. The two points left untouched sit at the origin.
		Assert.Equal(new[] { V(0, 0, 0), V(0, 0, 0), V(1, 2, 3) }, line.lineRenderer.positions);

		cam.transform.position = V(10, 0, 0);
		points[0].position = V(4, 0, 0);
		Engine.Step();
		// With the camera moved to (10,0,0), the sign faces straight along x.
		Assert.Equal(V(1, 0, 0), sign.transform.forward);
		Assert.Equal(V(4, 0, 0), line.lineRenderer.positions[0]);
	}

	[Fact]
	public void CrunchCameraPlacesTheCameraBetweenItsPosesByThePlayersPosition()
	{
		// With no MainCamera, CrunchCamera disables itself.
		CrunchCamera none = Make<CrunchCamera>("NoCamera", null);
		Assert.False(none.enabled);

		GameObject cam = new GameObject("Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		CrunchCamera crunch = Make<CrunchCamera>("Player", c =>
		{
			c.transform.position = V(4.5f, 0, 4.5f);
			c.bottomPosition = V(0, 2, 0); c.topPosition = V(0, 10, -4);
			c.bottomRotation = V(30, 0, 0); c.topRotation = V(60, 0, 0);
		});
		// The camera is placed as the component wakes, with no frame needed. A player at z 4.5
		// puts its height and depth halfway between the poses (y 6, z -2) at a pitch of 45
		// degrees.
		Assert.Equal(V(4.5f, 6, -2), cam.transform.position);
		Assert.Equal(Quaternion.Euler(45, 0, 0), cam.transform.rotation);

		crunch.transform.position = V(0, 0, 20);
		Engine.Step();
		// At z 20 the height, depth and pitch stop at the top pose (y 10, z -4, 60 degrees).
		Assert.Equal(V(1, 10, -4), cam.transform.position);
		Assert.Equal(Quaternion.Euler(60, 0, 0), cam.transform.rotation);
	}

	[Fact]
	public void ParticleEffectsEmitTintAndEndAsTold()
	{
		GameObject fx = new GameObject("LineFX");
		GameObject sparks = new GameObject("Sparks", typeof(ParticleEmitter), typeof(ParticleRenderer));
		sparks.transform.parent = fx.transform;
		sparks.particleEmitter.emit = false;
		// LineFX drives its child emitter: StartEmit turns it on, ColorChange 1 tints it red, and
		// after emitLength (1 s) emission stops while the live particles remain.
		FXController line = fx.AddComponent<FXController>();
		line.emitLength = 1;
		line.red = Color.red;
		FXController trail = Make<FXController>("SpeedFX", t => t.trail = true);
		// SunFire is single-shot, so ToggleOn emits and it is off again by 0.6 s. Flash with
		// destroyOnFinish is gone by then as well.
		FX_Toggle sun = Make<FX_Toggle>("SunFire", t => { t.singleShot = true; t.particles = new[] { t.particleEmitter }; }, typeof(ParticleEmitter));
		FX_Toggle flash = Make<FX_Toggle>("Flash", t => t.destroyOnFinish = true);
		Particles burst = Make<Particles>("Burst", p => p.brown = new Color(0.5f, 0.3f, 0, 1), typeof(ParticleRenderer));
		Particles2 puff = Make<Particles2>("Puff", null, typeof(ParticleEmitter));
		// Particles2 hides its object as it wakes. Puff then stays shown at 0.6 s and is hidden
		// again by 1.1 s.
		Assert.False(puff.gameObject.activeSelf);

		Engine.Step();
		// SpeedFX, a trail, hides itself within the first frame. Once shown again, StopEmit hides
		// it at once.
		Assert.False(trail.gameObject.activeSelf);
		fx.SendMessage("StartEmit");
		fx.SendMessage("ColorChange", 1);
		sun.StartCoroutine(sun.ToggleOn());
		// ColorChange 5 tints Burst with its brown colour. By 2.1 s Burst has destroyed itself.
		burst.gameObject.BroadcastMessage("ColorChange", 5);
		trail.gameObject.SetActiveRecursively(true);
		puff.particleEmitter.emit = false;
		puff.gameObject.SetActive(true);
		puff.particleEmitter.Emit(3);
		Assert.True(sparks.particleEmitter.emit && sun.emitting && sun.particleEmitter.emit);
		Assert.Equal(Color.red, sparks.renderer.material.GetColor("_TintColor"));
		Assert.Equal(new Color(0.5f, 0.3f, 0, 1), burst.renderer.material.GetColor("_TintColor"));

		Engine.Run(0.6f);
		Assert.False(sun.particleEmitter.emit);
		Assert.False(flash);
		Assert.True(sparks.particleEmitter.particleCount > 0);
		Assert.True(puff.gameObject.activeSelf);
		trail.gameObject.BroadcastMessage("StopEmit");
		Assert.False(trail.gameObject.activeSelf);
		sun.ToggleOff();
		Assert.False(sun.emitting);

		Engine.Run(0.5f);
		Assert.False(sparks.particleEmitter.emit);
		Assert.False(puff.gameObject.activeSelf);
		Engine.Run(1f);
		Assert.False(burst);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SequencesShowTheirPiecesInTurn()
	{
		GameObject[] balls = Enumerable.Range(0, 3).Select(i => new GameObject("Fireball" + i)).ToArray();
		foreach (GameObject b in balls) b.SetActive(false);
		Make<Fireballs>("Volcano", f => { f.fireBall = balls; f.waitTime = new[] { 0.5f, 0.5f, 0.5f }; });
		GameObject shark = new GameObject("Shark"), sardine = new GameObject("Sardine");
		shark.SetActive(false); sardine.SetActive(false);
		Make<SharkScript>("SharkPath", s =>
		{
			s.shark = shark; s.sardine1 = sardine;
			s.animation.playAutomatically = false;
			// With playAutomatically off the clip does not start by itself. Its events call
			// Sardine at 2 s and SardineOff at 6 s.
			s.animation.AddClip(Clip("SharkSardine", 6, "Sardine", 2, "SardineOff", 6));
		}, typeof(Animation));
		GameObject shake = new GameObject("ShakeParent"), pele = new GameObject("PeleParent", typeof(Animation));
		pele.animation.AddClip(Clip("PeleRise", 3));
		Make<PeleFinal>("Pele", p => { p.shakeParent = shake; p.peleParent = pele; });

		// The times below are totals since the objects were made: 0.6, 1.9, 2.4 and 4.6 s, and so
		// on.
		Engine.Run(0.6f);
		Assert.Equal(new[] { true, false, false }, balls.Select(b => b.activeSelf));
		Engine.Run(1.3f);
		Assert.Equal(V(0, 0, 0), shake.transform.position);
		Assert.False(pele.animation.isPlaying);
		Engine.Run(0.5f);
		Assert.True(pele.animation.IsPlaying("PeleRise"));
		Assert.NotEqual(V(0, 0, 0), shake.transform.position);
		// At 4.6 s the second fireball is shown and the sardine is still hidden.
		Engine.Run(2.2f);
		Assert.Equal(new[] { false, true, false }, balls.Select(b => b.activeSelf));
		Assert.False(sardine.activeSelf);

		Engine.Run(4f); // 8.6 s: the shark run starts, the sardine shows, the shake is over
		Assert.True(sardine.activeSelf);
		Assert.Equal(V(0, 0, 0), shake.transform.position);
		Engine.Run(2f);
		Assert.True(shark.activeSelf);
		Engine.Run(2f); // 12.6 s: the fireballs have looped back to the first
		Assert.Equal(new[] { true, false, false }, balls.Select(b => b.activeSelf));
		Engine.Run(2f);
		Assert.False(sardine.activeSelf);
		Assert.True(shark.activeSelf);
		Engine.Run(5f);
		Assert.False(shark.activeSelf);
		Engine.Run(24.8f); // 44.4 s: the next run, 25 s after the last
		Assert.True(sardine.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AnimationEndsDestroyTheEffectAndHideTheBonusText()
	{
		// The Flash clip fires AnimFinished at 1 s, and DestroyOnFinish then removes the parent
		// Explosion: it is alive at 0.9 s and gone by 1.1 s.
		GameObject effect = new GameObject("Explosion");
		GameObject flash = new GameObject("Flash", typeof(Animation));
		flash.transform.parent = effect.transform;
		flash.AddComponent<DestroyOnFinish>();
		flash.animation.AddClip(Clip("Flash", 1, "AnimFinished", 1));
		flash.animation.Play("Flash");
		GameObject text = new GameObject("ScoreText");
		BonusScore bonus = Make<BonusScore>("Bonus", b => b.scoreText = text, typeof(Animation));
		bonus.animation.AddClip(Clip("BonusDrop", 1.5f, "BonusDropped", 1.5f));

		// DropDown plays BonusDrop. Its BonusDropped event at 1.5 s hides the score text, which is
		// still shown at 1.1 s and hidden by 1.6 s.
		bonus.SendMessage("DropDown");
		Engine.Run(0.9f);
		Assert.True(effect && text.activeSelf);
		Engine.Run(0.2f);
		Assert.False(effect);
		Assert.True(text.activeSelf);
		Engine.Run(0.5f);
		Assert.False(text.activeSelf);
	}

	[Fact]
	public void NoDestroyOutlivesALevelLoadThatHidesItsGameOverScreen()
	{
		// Build list: "Level" is index 0 and "Next" is index 1.
		Engine.SceneNames.AddRange(new[] { "Level", "Next" });
		NoDestroy keep = Make<NoDestroy>("PlayerMessages", null);
		GameObject over = new GameObject("GameOver"), label = new GameObject("Label"), board = new GameObject("Board");
		over.transform.parent = keep.transform;
		label.transform.parent = over.transform;
		over.AddComponent<GameOver>();

		// Loading level 1 keeps the NoDestroy object and its GameOver child, destroys the loose
		// Board, and leaves GameOver and its label hidden.
		Application.LoadLevel(1);
		Engine.Step();
		Assert.True(keep && over);
		Assert.False(board);
		Assert.False(over.activeSelf || label.activeSelf);
	}
}
