using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The upgrade screens as a level scene holds them (no scene is shipped). The star screen: StarManager
/// beside its mover, which holds the panel texts, the detail texts of Button1-22 and the 19 zones
/// (zone 0 the pool, tagged "Pool" with its stars) of five draggable stars and grey slots each; the
/// challenge high-score screen: HighScoreManager and its four panels. Each mover is a ScreenMover with
/// its slide clips; the TouchControlHandler that shakes them stays inactive (its level is not built).
/// </summary>
public class UpgradeScreens
{
	public const int Zones = 19, Slots = 5;
	public readonly StarManager stars;
	public readonly HighScoreManager scores;
	public readonly ScreenMover starMover, scoreMover;
	public readonly MainMenu2 menu;
	public readonly GuiCamera guiCam;
	public readonly AudioManager audio;

	/// <summary>Where StarManager hands on when its screen is done (the GUI camera): it logs what it gets.</summary>
	public class GuiCamera : MonoBehaviour
	{
		public readonly List<string> got = new List<string>();
		void LoadNextLevel() { got.Add("LoadNextLevel"); }
		void GameoverReturn() { got.Add("GameoverReturn"); }
	}

	public UpgradeScreens()
	{
		audio = BootScene.Audio();
		GameObject menuGo = new GameObject("Menu");
		menuGo.tag = "Menu";
		menu = menuGo.AddComponent<MainMenu2>();
		guiCam = new GameObject("GUICam").AddComponent<GuiCamera>();
		GameObject touchGo = new GameObject("TouchControl");
		touchGo.SetActive(false);
		TouchControlHandler touch = touchGo.AddComponent<TouchControlHandler>();

		GameObject screen = new GameObject("LevelUpScreen");
		screen.SetActive(false);
		starMover = Mover(screen, touch);
		stars = Child(screen, "StarManager", true).AddComponent<StarManager>();   // after the mover: zones enable first
		starMover.starManager = stars;
		stars.GUICam = guiCam.gameObject;
		stars.abilitiesTxt = stars.activeTxt = Child(starMover.gameObject, "abilities", true);
		stars.attributesTxt = Child(starMover.gameObject, "attributes", false);
		stars.addonsTxt = Child(starMover.gameObject, "addons", false);
		stars.infoPanel = Child(starMover.gameObject, "info", true);
		stars.extra = Child(starMover.gameObject, "extra", false);
		stars.extraTxt = stars.extra.AddComponent<SpriteText>();
		for (int b = 1; b <= 22; b++)
			typeof(StarManager).GetField("txt_" + b).SetValue(stars, Enumerable.Range(0, 6).Select(i => Child(starMover.gameObject, "txt_" + b + "_" + i, false)).ToArray());
		stars.starCount = new int[Zones];
		stars.starZonesUnlocked = Enumerable.Repeat(-1, Zones).ToArray();
		stars.unlockedReset = stars.starZonesUnlocked;
		stars.starZoneTrigger = Enumerable.Range(0, Zones).Select(z => Zone(starMover.gameObject, z)).ToArray();
		stars.buttonIcons = Enumerable.Range(0, Zones).Select(z => Child(starMover.gameObject, "icon" + z, true).AddComponent<MeshRenderer>()).ToArray();
		stars.buttonOn = Enumerable.Range(0, Zones).Select(z => new Material((Shader)null) { name = "on" + z }).ToArray();
		stars.buttonOff = Enumerable.Range(0, Zones).Select(z => new Material((Shader)null) { name = "off" + z }).ToArray();
		// The abilities (effect zones 1-3, mana zones 4-6) share zones between characters, as the
		// buttons each character hides tell (TouchControlHandler.ShowLevelUpScreen); add-ons 7-12, attributes 13-18.
		stars.bombBlock = 1; stars.lineBomb = stars.radiusBomb = 2; stars.speedUp = stars.colorSwitch = 3;
		stars.bombBlockMana = 4; stars.lineBombMana = stars.radiusBombMana = 5; stars.speedUpMana = stars.colorSwitchMana = 6;
		stars.addSpeed = 7; stars.addClock = 8; stars.addScore = 9; stars.addStop = 10; stars.addGem = 11; stars.addNuke = 12;
		stars.attBombs = 13; stars.attCoolDown = 14; stars.attSpeed = 15; stars.attGem = 16; stars.attRadius = 17; stars.attMana = 18;
		stars.defaultCrunchHighScores = Enumerable.Range(1, 10).Select(i => 500 * (11 - i)).ToArray();

		GameObject board = new GameObject("HighScoreScreen");
		board.SetActive(false);
		scores = board.AddComponent<HighScoreManager>();
		scoreMover = Mover(board, touch);
		scoreMover.highScoreManager = scores;
		scores.panelTxt = Enumerable.Range(0, 4).Select(p => Child(scoreMover.gameObject, "panel" + p, false)).ToArray();
		scores.highScoreTxt = Labels("best");
		scores.latestScoreTxt = Labels("latest");
		scores.listTxt = Labels("list");
		scores.startButton = Child(scoreMover.gameObject, "start", false);

		touch.levelUpMover = starMover.gameObject;
		touch.highScoreMover = scoreMover.gameObject;
		screen.SetActive(true);   // the scene loads with the star screen on (TouchControlHandler.Start hides it)
	}

	SpriteText[] Labels(string name)
	{
		return scores.panelTxt.Select(p => Child(p, name, true).AddComponent<SpriteText>()).ToArray();
	}

	ScreenMover Mover(GameObject screen, TouchControlHandler touch)
	{
		GameObject go = Child(screen, screen.name + "Mover", true);
		ScreenMover mover = go.AddComponent<ScreenMover>();
		mover.audioMgr = audio;
		mover.mainMenu = menu;
		mover.touchController = touch;
		mover.txt = Child(go, "txt", true);
		Animation slides = go.AddComponent<Animation>(), txtClips = mover.txt.AddComponent<Animation>();
		foreach (string clip in new[] { "AbilitiesToAttributes", "AttributesToAddons", "ToTikiCrunch" })
			slides.AddClip(new AnimationClip(clip, 2));
		foreach (string clip in new[] { "abilities_attributes", "attributes_abilities", "attributes_addons", "addons_attributes", "ToTikiCrunch", "FromTikiCrunch" })
			txtClips.AddClip(new AnimationClip("txt_" + clip, 2));
		return mover;
	}

	StarZoneTrigger Zone(GameObject parent, int z)
	{
		GameObject go = Child(parent, "zone" + z, true);
		if (z == 0) go.tag = "Pool";
		StarZoneTrigger zone = go.AddComponent<StarZoneTrigger>();
		zone.starManager = stars;
		zone.starZone = z;
		zone.unlockedCount = z == 0 ? 99 : 0;   // the pool takes back any star
		zone.starActive = new bool[Slots];
		zone.starGrey = Enumerable.Range(0, Slots).Select(i => Child(go, "grey" + i, true)).ToArray();
		zone.star = Enumerable.Range(0, Slots).Select(i =>
		{
			GameObject star = Child(go, "star" + i, true);
			star.tag = go.tag;
			star.AddComponent<UIButton>().isDraggable = true;
			StarBrain brain = star.AddComponent<StarBrain>();
			brain.starZone = zone;
			brain.starNumber = i;
			return star;
		}).ToArray();
		return zone;
	}

	static GameObject Child(GameObject parent, string name, bool active)
	{
		GameObject go = new GameObject(name);
		go.SetActive(active);
		go.transform.parent = parent.transform;
		return go;
	}

	// ---- What the level's TouchControlHandler does with the star screen ----

	public GameObject StarScreen { get { return stars.transform.parent.gameObject; } }

	/// <summary>TouchControlHandler.ShowLevelUpScreen: the screen comes on and loads the character's stars.</summary>
	public void ShowLevelUp(int tiki)
	{
		StarScreen.SetActiveRecursively(true);
		stars.AddStarPool(tiki);
	}

	/// <summary>Taps an EZ GUI button whose methodToInvoke names a method of the script, and runs the frame.</summary>
	public static void Tap(MonoBehaviour script, string method)
	{
		UIButton button = new GameObject(method + "Button").AddComponent<UIButton>();
		button.scriptWithMethodToInvoke = script;
		button.methodToInvoke = method;
		button.Tap();
		Engine.Step();
	}

	public GameObject Star(int zone, int slot) { return stars.starZoneTrigger[zone].star[slot]; }

	/// <summary>Which of a zone's stars (or grey slots) are shown, as a string of 1 and 0.</summary>
	public string Shown(int zone, bool grey = false)
	{
		StarZoneTrigger t = stars.starZoneTrigger[zone];
		return string.Concat((grey ? t.starGrey : t.star).Select(s => s.activeInHierarchy ? "1" : "0"));
	}
}
