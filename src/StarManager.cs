/*
 * Runs an upgrade screen where stars are placed into numbered zones, each backed by a
 * StarZoneTrigger at the same index of starZoneTrigger, with index 0 acting as the shared pool.
 * OnEnable restores which zones are unlocked from the saved array. AddStarPool then copies one
 * character's saved counts into the triggers and records that character in tikiCount.
 * SetPlayerPrefs later reads the triggers back into the keys with the same suffix before handing
 * control to GUICam. Between those calls, button handlers raise counts, spend spare pool stars and
 * change which single text object activeTxt points at.
 */
using UnityEngine;

/// <summary>
/// Upgrade screen controller. It keeps per-zone star counts in step with the StarZoneTrigger
/// components, switches the info text, and loads and saves one character's upgrades in PlayerPrefs,
/// chosen by tikiCount. Every PlayerPrefs write in this class is guarded by HasKey, so it only
/// overwrites keys that already exist and never creates one.
/// </summary>
public class StarManager:MonoBehaviour
{
	/// <summary>
	/// Unity runs this once when the component is created, and on an active object it runs before
	/// OnEnable, so the three default score lists are stored before the unlock state is read. The
	/// arrays written are defaultTimeAttackHighScores, defaultSurvivalHighScores and
	/// defaultCrunchHighScores as serialized. ResetPlayerPrefs writes the same three arrays under
	/// the same three keys, so calling either one leaves the same defaults saved.
	/// </summary>
	private void Awake()
	{
		// The default high-score lists are written back only when their key already exists. A
		// first run with no saved keys leaves them unset.
		if (PlayerPrefs.HasKey("ppDefaultTimeAttackHighScore"))
		{
			PlayerPrefsX.SetIntArray("ppDefaultTimeAttackHighScore", defaultTimeAttackHighScores);
		}
		if (PlayerPrefs.HasKey("ppDefaultSurvivalHighScore"))
		{
			PlayerPrefsX.SetIntArray("ppDefaultSurvivalHighScore", defaultSurvivalHighScores);
		}
		if (PlayerPrefs.HasKey("ppDefaultCrunchHighScore"))
		{
			PlayerPrefsX.SetIntArray("ppDefaultCrunchHighScore", defaultCrunchHighScores);
		}
	}

	/// <summary>
	/// Start and Update have empty bodies, so nothing here runs per frame. The screen changes only
	/// through Awake, OnEnable and the public methods that buttons or other objects call.
	/// </summary>
	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Unity calls this each time the object becomes enabled, so returning to the screen repeats
	/// the whole restore: the text goes back to the abilities panel and each visited zone icon is
	/// recomputed from the saved unlock array. The saved array is read fresh on each enable, so
	/// unlocks that UnlockStarZone wrote during an earlier visit appear here.
	/// </summary>
	private void OnEnable()
	{
		// Text setup runs only when abilitiesTxt is assigned. Without it, activeTxt keeps whatever
		// value it had before.
		if (abilitiesTxt)
		{
			// Making abilitiesTxt the active text gives the tab methods and the ButtonN handlers a
			// known object to hide first, because each of them starts by deactivating activeTxt.
			abilitiesTxt.SetActiveRecursively(true);
			activeTxt = abilitiesTxt;
			// The spare-star counter is hidden first and shown again only when there are spare
			// stars. setExtraTextEnabled also hides it at zero, so a count of 0 never shows.
			setExtraTextEnabled(false);
			if (extraStars > 0)
			{
				setExtraTextEnabled(true);
			}
		}
		// The serialized starZonesUnlocked array is the fallback when nothing is saved. The saved
		// array, when present, replaces it completely, and its length then drives the loop below.
		if (PlayerPrefs.HasKey("ppStarZonesUnlocked"))
		{
			// GetIntArray returns an array that replaces the field's reference. Its length, not
			// the length of the inspector array, then sets how many zones the loop visits and
			// which indices UnlockStarZone can use.
			starZonesUnlocked = PlayerPrefsX.GetIntArray("ppStarZonesUnlocked");
		}
		// The loop starts at 1 because index 0 is the shared star pool, which has no unlock state
		// or button icon. buttonIcons, buttonOn, buttonOff and starZoneTrigger must be at least as
		// long as starZonesUnlocked, or this indexing throws.
		for (int i = 1; i < starZonesUnlocked.Length; i++)
		{
			// A missing trigger entry is skipped. Because the icon lookups sit inside this check,
			// that zone's icon keeps whatever material it already had.
			if (starZoneTrigger[i])
			{
				// The unlock value is pushed to the trigger before the icon is chosen, so a locked
				// zone's trigger also receives -1. For example, a saved entry of 2 sets
				// unlockedCount to 2, picks buttonOn[i] and calls UnlockStars. An entry of -1
				// picks buttonOff[i] and does not call UnlockStars.
				starZoneTrigger[i].unlockedCount = starZonesUnlocked[i];
				// -1 marks a locked zone and shows the off material. Any other value counts as
				// unlocked and restores that zone's stars.
				if (starZonesUnlocked[i] == -1)
				{
					buttonIcons[i].material = buttonOff[i];
				}
				else
				{
					buttonIcons[i].material = buttonOn[i];
					starZoneTrigger[i].UnlockStars();
				}
			}
		}
		
	}

	/// <summary>
	/// Raises a zone's unlock count both on its trigger and in the array that gets persisted. A
	/// locked zone goes from -1 to 0 on its first call, which OnEnable then treats as unlocked. The
	/// new state is saved only if the key already exists; otherwise it lasts only for this session.
	/// </summary>
	public void UnlockStarZone(int zone)
	{
		// Neither array is bounds-checked here, so zone must be a valid index into both
		// starZoneTrigger and starZonesUnlocked. Both values rise by one together. That keeps the
		// trigger's unlockedCount equal to the saved entry as long as OnEnable copied one into the
		// other; for example, an entry of 0 becomes 1 on both.
		starZoneTrigger[zone].unlockedCount++;
		starZonesUnlocked[zone]++;
		if (PlayerPrefs.HasKey("ppStarZonesUnlocked"))
		{
			// The whole array is written back, so every zone's entry in the saved key is replaced
			// with the current in-memory values, not only the entry just raised.
			PlayerPrefsX.SetIntArray("ppStarZonesUnlocked", starZonesUnlocked);
		}
	}

	/// <summary>
	/// In this group of transitions, the source panel stays visible and only the target is added on
	/// top. If a different text was showing, for example a button's detail text, it is hidden and
	/// the source is shown again, so the tab order is abilities, then attributes, then add-ons.
	/// </summary>
	public void AbilitiesToAttributes()
	{
		// activeTxt must already refer to an object, as OnEnable arranges, because a null value
		// passes this inequality and the deactivation call below would then throw.
		if (activeTxt != abilitiesTxt)
		{
			activeTxt.SetActiveRecursively(false);
			abilitiesTxt.SetActiveRecursively(true);
		}
		attributesTxt.SetActiveRecursively(true);
		// After this, activeTxt is attributesTxt. The matching return method,
		// AttributesToAbilities, then finds attributes active and hides nothing.
		activeTxt = attributesTxt;
	}

	/// <summary>
	/// This is the reverse of AbilitiesToAttributes: attributes is the panel kept visible and
	/// abilities becomes the active text. For example, after Button3 showed txt_3[2], this hides
	/// txt_3[2], shows attributesTxt again, shows abilitiesTxt and sets activeTxt to abilitiesTxt.
	/// </summary>
	public void AttributesToAbilities()
	{
		if (activeTxt != attributesTxt)
		{
			activeTxt.SetActiveRecursively(false);
			attributesTxt.SetActiveRecursively(true);
		}
		abilitiesTxt.SetActiveRecursively(true);
		activeTxt = abilitiesTxt;
	}

	/// <summary>
	/// Moves from attributes to add-ons and keeps attributes visible; any detail text that is
	/// showing is hidden first. Afterwards activeTxt is addonsTxt, which AddonsToAttributes expects
	/// as its starting point.
	/// </summary>
	public void AttributesToAddons()
	{
		if (activeTxt != attributesTxt)
		{
			activeTxt.SetActiveRecursively(false);
			attributesTxt.SetActiveRecursively(true);
		}
		addonsTxt.SetActiveRecursively(true);
		activeTxt = addonsTxt;
	}

	/// <summary>
	/// This is the return step from add-ons. If activeTxt is still addonsTxt, nothing is hidden.
	/// Otherwise the current detail text is hidden and addonsTxt is shown again. attributesTxt is
	/// then shown and becomes activeTxt.
	/// </summary>
	public void AddonsToAttributes()
	{
		if (activeTxt != addonsTxt)
		{
			activeTxt.SetActiveRecursively(false);
			addonsTxt.SetActiveRecursively(true);
		}
		attributesTxt.SetActiveRecursively(true);
		activeTxt = attributesTxt;
	}

	/// <summary>
	/// Each ButtonN hides the current text and shows the detail text that matches the star count of
	/// its zone, 0 to 5. A count outside 0..5 shows nothing, and activeTxt still points at the text
	/// that was just hidden. Each txt_N array needs six entries.
	/// </summary>
	public void Button1()
	{
		// The current text is hidden before the lookup, so it disappears even when the count falls
		// outside the cases. Each case shows the entry whose index equals the count. With
		// starCount[1] at 3, txt_1[3] is activated and stored as activeTxt, and the next tab or
		// ButtonN call hides it.
		activeTxt.SetActiveRecursively(false);
		switch (starCount[1])
		{
		case 0:
			txt_1[0].SetActiveRecursively(true);
			activeTxt = txt_1[0];
			break;
		case 1:
			txt_1[1].SetActiveRecursively(true);
			activeTxt = txt_1[1];
			break;
		case 2:
			txt_1[2].SetActiveRecursively(true);
			activeTxt = txt_1[2];
			break;
		case 3:
			txt_1[3].SetActiveRecursively(true);
			activeTxt = txt_1[3];
			break;
		case 4:
			txt_1[4].SetActiveRecursively(true);
			activeTxt = txt_1[4];
			break;
		case 5:
			txt_1[5].SetActiveRecursively(true);
			activeTxt = txt_1[5];
			break;
		}
	}

	public void Button2()
	{
		activeTxt.SetActiveRecursively(false);
		// The lookup reads this class's local starCount, which AddStar(int) raises and
		// SubtractStar lowers. A count set only on a StarZoneTrigger does not reach it.
		switch (starCount[2])
		{
		case 0:
			txt_2[0].SetActiveRecursively(true);
			activeTxt = txt_2[0];
			break;
		case 1:
			txt_2[1].SetActiveRecursively(true);
			activeTxt = txt_2[1];
			break;
		case 2:
			txt_2[2].SetActiveRecursively(true);
			activeTxt = txt_2[2];
			break;
		case 3:
			txt_2[3].SetActiveRecursively(true);
			activeTxt = txt_2[3];
			break;
		case 4:
			txt_2[4].SetActiveRecursively(true);
			activeTxt = txt_2[4];
			break;
		case 5:
			txt_2[5].SetActiveRecursively(true);
			activeTxt = txt_2[5];
			break;
		}
	}

	public void Button3()
	{
		activeTxt.SetActiveRecursively(false);
		switch (starCount[3])
		{
		case 0:
			txt_3[0].SetActiveRecursively(true);
			activeTxt = txt_3[0];
			break;
		case 1:
			txt_3[1].SetActiveRecursively(true);
			activeTxt = txt_3[1];
			break;
		case 2:
			txt_3[2].SetActiveRecursively(true);
			activeTxt = txt_3[2];
			break;
		case 3:
			txt_3[3].SetActiveRecursively(true);
			activeTxt = txt_3[3];
			break;
		case 4:
			txt_3[4].SetActiveRecursively(true);
			activeTxt = txt_3[4];
			break;
		case 5:
			txt_3[5].SetActiveRecursively(true);
			activeTxt = txt_3[5];
			break;
		}
	}

	public void Button4()
	{
		activeTxt.SetActiveRecursively(false);
		switch (starCount[4])
		{
		case 0:
			txt_4[0].SetActiveRecursively(true);
			activeTxt = txt_4[0];
			break;
		case 1:
			txt_4[1].SetActiveRecursively(true);
			activeTxt = txt_4[1];
			break;
		case 2:
			txt_4[2].SetActiveRecursively(true);
			activeTxt = txt_4[2];
			break;
		case 3:
			txt_4[3].SetActiveRecursively(true);
			activeTxt = txt_4[3];
			break;
		case 4:
			txt_4[4].SetActiveRecursively(true);
			activeTxt = txt_4[4];
			break;
		case 5:
			txt_4[5].SetActiveRecursively(true);
			activeTxt = txt_4[5];
			break;
		}
	}

	public void Button5()
	{
		activeTxt.SetActiveRecursively(false);
		switch (starCount[5])
		{
		case 0:
			txt_5[0].SetActiveRecursively(true);
			activeTxt = txt_5[0];
			break;
		case 1:
			txt_5[1].SetActiveRecursively(true);
			activeTxt = txt_5[1];
			break;
		case 2:
			txt_5[2].SetActiveRecursively(true);
			activeTxt = txt_5[2];
			break;
		case 3:
			txt_5[3].SetActiveRecursively(true);
			activeTxt = txt_5[3];
			break;
		case 4:
			txt_5[4].SetActiveRecursively(true);
			activeTxt = txt_5[4];
			break;
		case 5:
			txt_5[5].SetActiveRecursively(true);
			activeTxt = txt_5[5];
			break;
		}
	}

	public void Button6()
	{
		activeTxt.SetActiveRecursively(false);
		switch (starCount[6])
		{
		case 0:
			txt_6[0].SetActiveRecursively(true);
			activeTxt = txt_6[0];
			break;
		case 1:
			txt_6[1].SetActiveRecursively(true);
			activeTxt = txt_6[1];
			break;
		case 2:
			txt_6[2].SetActiveRecursively(true);
			activeTxt = txt_6[2];
			break;
		case 3:
			txt_6[3].SetActiveRecursively(true);
			activeTxt = txt_6[3];
			break;
		case 4:
			txt_6[4].SetActiveRecursively(true);
			activeTxt = txt_6[4];
			break;
		case 5:
			txt_6[5].SetActiveRecursively(true);
			activeTxt = txt_6[5];
			break;
		}
	}

	public void Button7()
	{
		activeTxt.SetActiveRecursively(false);
		switch (starCount[7])
		{
		case 0:
			txt_7[0].SetActiveRecursively(true);
			activeTxt = txt_7[0];
			break;
		case 1:
			txt_7[1].SetActiveRecursively(true);
			activeTxt = txt_7[1];
			break;
		case 2:
			txt_7[2].SetActiveRecursively(true);
			activeTxt = txt_7[2];
			break;
		case 3:
			txt_7[3].SetActiveRecursively(true);
			activeTxt = txt_7[3];
			break;
		case 4:
			txt_7[4].SetActiveRecursively(true);
			activeTxt = txt_7[4];
			break;
		case 5:
			txt_7[5].SetActiveRecursively(true);
			activeTxt = txt_7[5];
			break;
		}
	}

	public void Button8()
	{
		activeTxt.SetActiveRecursively(false);
		switch (starCount[8])
		{
		case 0:
			txt_8[0].SetActiveRecursively(true);
			activeTxt = txt_8[0];
			break;
		case 1:
			txt_8[1].SetActiveRecursively(true);
			activeTxt = txt_8[1];
			break;
		case 2:
			txt_8[2].SetActiveRecursively(true);
			activeTxt = txt_8[2];
			break;
		case 3:
			txt_8[3].SetActiveRecursively(true);
			activeTxt = txt_8[3];
			break;
		case 4:
			txt_8[4].SetActiveRecursively(true);
			activeTxt = txt_8[4];
			break;
		case 5:
			txt_8[5].SetActiveRecursively(true);
			activeTxt = txt_8[5];
			break;
		}
	}

	public void Button9()
	{
		activeTxt.SetActiveRecursively(false);
		switch (starCount[9])
		{
		case 0:
			txt_9[0].SetActiveRecursively(true);
			activeTxt = txt_9[0];
			break;
		case 1:
			txt_9[1].SetActiveRecursively(true);
			activeTxt = txt_9[1];
			break;
		case 2:
			txt_9[2].SetActiveRecursively(true);
			activeTxt = txt_9[2];
			break;
		case 3:
			txt_9[3].SetActiveRecursively(true);
			activeTxt = txt_9[3];
			break;
		case 4:
			txt_9[4].SetActiveRecursively(true);
			activeTxt = txt_9[4];
			break;
		case 5:
			txt_9[5].SetActiveRecursively(true);
			activeTxt = txt_9[5];
			break;
		}
	}

	public void Button10()
	{
		activeTxt.SetActiveRecursively(false);
		switch (starCount[10])
		{
		case 0:
			txt_10[0].SetActiveRecursively(true);
			activeTxt = txt_10[0];
			break;
		case 1:
			txt_10[1].SetActiveRecursively(true);
			activeTxt = txt_10[1];
			break;
		case 2:
			txt_10[2].SetActiveRecursively(true);
			activeTxt = txt_10[2];
			break;
		case 3:
			txt_10[3].SetActiveRecursively(true);
			activeTxt = txt_10[3];
			break;
		case 4:
			txt_10[4].SetActiveRecursively(true);
			activeTxt = txt_10[4];
			break;
		case 5:
			txt_10[5].SetActiveRecursively(true);
			activeTxt = txt_10[5];
			break;
		}
	}

	public void Button11()
	{
		activeTxt.SetActiveRecursively(false);
		switch (starCount[11])
		{
		case 0:
			txt_11[0].SetActiveRecursively(true);
			activeTxt = txt_11[0];
			break;
		case 1:
			txt_11[1].SetActiveRecursively(true);
			activeTxt = txt_11[1];
			break;
		case 2:
			txt_11[2].SetActiveRecursively(true);
			activeTxt = txt_11[2];
			break;
		case 3:
			txt_11[3].SetActiveRecursively(true);
			activeTxt = txt_11[3];
			break;
		case 4:
			txt_11[4].SetActiveRecursively(true);
			activeTxt = txt_11[4];
			break;
		case 5:
			txt_11[5].SetActiveRecursively(true);
			activeTxt = txt_11[5];
			break;
		}
	}

	public void Button12()
	{
		activeTxt.SetActiveRecursively(false);
		switch (starCount[12])
		{
		case 0:
			txt_12[0].SetActiveRecursively(true);
			activeTxt = txt_12[0];
			break;
		case 1:
			txt_12[1].SetActiveRecursively(true);
			activeTxt = txt_12[1];
			break;
		case 2:
			txt_12[2].SetActiveRecursively(true);
			activeTxt = txt_12[2];
			break;
		case 3:
			txt_12[3].SetActiveRecursively(true);
			activeTxt = txt_12[3];
			break;
		case 4:
			txt_12[4].SetActiveRecursively(true);
			activeTxt = txt_12[4];
			break;
		case 5:
			txt_12[5].SetActiveRecursively(true);
			activeTxt = txt_12[5];
			break;
		}
	}

	public void Button13()
	{
		activeTxt.SetActiveRecursively(false);
		switch (starCount[13])
		{
		case 0:
			txt_13[0].SetActiveRecursively(true);
			activeTxt = txt_13[0];
			break;
		case 1:
			txt_13[1].SetActiveRecursively(true);
			activeTxt = txt_13[1];
			break;
		case 2:
			txt_13[2].SetActiveRecursively(true);
			activeTxt = txt_13[2];
			break;
		case 3:
			txt_13[3].SetActiveRecursively(true);
			activeTxt = txt_13[3];
			break;
		case 4:
			txt_13[4].SetActiveRecursively(true);
			activeTxt = txt_13[4];
			break;
		case 5:
			txt_13[5].SetActiveRecursively(true);
			activeTxt = txt_13[5];
			break;
		}
	}

	public void Button14()
	{
		activeTxt.SetActiveRecursively(false);
		switch (starCount[14])
		{
		case 0:
			txt_14[0].SetActiveRecursively(true);
			activeTxt = txt_14[0];
			break;
		case 1:
			txt_14[1].SetActiveRecursively(true);
			activeTxt = txt_14[1];
			break;
		case 2:
			txt_14[2].SetActiveRecursively(true);
			activeTxt = txt_14[2];
			break;
		case 3:
			txt_14[3].SetActiveRecursively(true);
			activeTxt = txt_14[3];
			break;
		case 4:
			txt_14[4].SetActiveRecursively(true);
			activeTxt = txt_14[4];
			break;
		case 5:
			txt_14[5].SetActiveRecursively(true);
			activeTxt = txt_14[5];
			break;
		}
	}

	public void Button15()
	{
		activeTxt.SetActiveRecursively(false);
		switch (starCount[15])
		{
		case 0:
			txt_15[0].SetActiveRecursively(true);
			activeTxt = txt_15[0];
			break;
		case 1:
			txt_15[1].SetActiveRecursively(true);
			activeTxt = txt_15[1];
			break;
		case 2:
			txt_15[2].SetActiveRecursively(true);
			activeTxt = txt_15[2];
			break;
		case 3:
			txt_15[3].SetActiveRecursively(true);
			activeTxt = txt_15[3];
			break;
		case 4:
			txt_15[4].SetActiveRecursively(true);
			activeTxt = txt_15[4];
			break;
		case 5:
			txt_15[5].SetActiveRecursively(true);
			activeTxt = txt_15[5];
			break;
		}
	}

	public void Button16()
	{
		activeTxt.SetActiveRecursively(false);
		switch (starCount[16])
		{
		case 0:
			txt_16[0].SetActiveRecursively(true);
			activeTxt = txt_16[0];
			break;
		case 1:
			txt_16[1].SetActiveRecursively(true);
			activeTxt = txt_16[1];
			break;
		case 2:
			txt_16[2].SetActiveRecursively(true);
			activeTxt = txt_16[2];
			break;
		case 3:
			txt_16[3].SetActiveRecursively(true);
			activeTxt = txt_16[3];
			break;
		case 4:
			txt_16[4].SetActiveRecursively(true);
			activeTxt = txt_16[4];
			break;
		case 5:
			txt_16[5].SetActiveRecursively(true);
			activeTxt = txt_16[5];
			break;
		}
	}

	public void Button17()
	{
		activeTxt.SetActiveRecursively(false);
		switch (starCount[17])
		{
		case 0:
			txt_17[0].SetActiveRecursively(true);
			activeTxt = txt_17[0];
			break;
		case 1:
			txt_17[1].SetActiveRecursively(true);
			activeTxt = txt_17[1];
			break;
		case 2:
			txt_17[2].SetActiveRecursively(true);
			activeTxt = txt_17[2];
			break;
		case 3:
			txt_17[3].SetActiveRecursively(true);
			activeTxt = txt_17[3];
			break;
		case 4:
			txt_17[4].SetActiveRecursively(true);
			activeTxt = txt_17[4];
			break;
		case 5:
			txt_17[5].SetActiveRecursively(true);
			activeTxt = txt_17[5];
			break;
		}
	}

	public void Button18()
	{
		activeTxt.SetActiveRecursively(false);
		switch (starCount[18])
		{
		case 0:
			txt_18[0].SetActiveRecursively(true);
			activeTxt = txt_18[0];
			break;
		case 1:
			txt_18[1].SetActiveRecursively(true);
			activeTxt = txt_18[1];
			break;
		case 2:
			txt_18[2].SetActiveRecursively(true);
			activeTxt = txt_18[2];
			break;
		case 3:
			txt_18[3].SetActiveRecursively(true);
			activeTxt = txt_18[3];
			break;
		case 4:
			txt_18[4].SetActiveRecursively(true);
			activeTxt = txt_18[4];
			break;
		case 5:
			txt_18[5].SetActiveRecursively(true);
			activeTxt = txt_18[5];
			break;
		}
	}

	public void Button19()
	{
		activeTxt.SetActiveRecursively(false);
		switch (starCount[2])
		{
		case 0:
			txt_19[0].SetActiveRecursively(true);
			activeTxt = txt_19[0];
			break;
		case 1:
			txt_19[1].SetActiveRecursively(true);
			activeTxt = txt_19[1];
			break;
		case 2:
			txt_19[2].SetActiveRecursively(true);
			activeTxt = txt_19[2];
			break;
		case 3:
			txt_19[3].SetActiveRecursively(true);
			activeTxt = txt_19[3];
			break;
		case 4:
			txt_19[4].SetActiveRecursively(true);
			activeTxt = txt_19[4];
			break;
		case 5:
			txt_19[5].SetActiveRecursively(true);
			activeTxt = txt_19[5];
			break;
		}
	}

	public void Button20()
	{
		activeTxt.SetActiveRecursively(false);
		switch (starCount[3])
		{
		case 0:
			txt_20[0].SetActiveRecursively(true);
			activeTxt = txt_20[0];
			break;
		case 1:
			txt_20[1].SetActiveRecursively(true);
			activeTxt = txt_20[1];
			break;
		case 2:
			txt_20[2].SetActiveRecursively(true);
			activeTxt = txt_20[2];
			break;
		case 3:
			txt_20[3].SetActiveRecursively(true);
			activeTxt = txt_20[3];
			break;
		case 4:
			txt_20[4].SetActiveRecursively(true);
			activeTxt = txt_20[4];
			break;
		case 5:
			txt_20[5].SetActiveRecursively(true);
			activeTxt = txt_20[5];
			break;
		}
	}

	public void Button21()
	{
		activeTxt.SetActiveRecursively(false);
		switch (starCount[5])
		{
		case 0:
			txt_21[0].SetActiveRecursively(true);
			activeTxt = txt_21[0];
			break;
		case 1:
			txt_21[1].SetActiveRecursively(true);
			activeTxt = txt_21[1];
			break;
		case 2:
			txt_21[2].SetActiveRecursively(true);
			activeTxt = txt_21[2];
			break;
		case 3:
			txt_21[3].SetActiveRecursively(true);
			activeTxt = txt_21[3];
			break;
		case 4:
			txt_21[4].SetActiveRecursively(true);
			activeTxt = txt_21[4];
			break;
		case 5:
			txt_21[5].SetActiveRecursively(true);
			activeTxt = txt_21[5];
			break;
		}
	}

	public void Button22()
	{
		activeTxt.SetActiveRecursively(false);
		switch (starCount[6])
		{
		case 0:
			txt_22[0].SetActiveRecursively(true);
			activeTxt = txt_22[0];
			break;
		case 1:
			txt_22[1].SetActiveRecursively(true);
			activeTxt = txt_22[1];
			break;
		case 2:
			txt_22[2].SetActiveRecursively(true);
			activeTxt = txt_22[2];
			break;
		case 3:
			txt_22[3].SetActiveRecursively(true);
			activeTxt = txt_22[3];
			break;
		case 4:
			txt_22[4].SetActiveRecursively(true);
			activeTxt = txt_22[4];
			break;
		case 5:
			txt_22[5].SetActiveRecursively(true);
			activeTxt = txt_22[5];
			break;
		}
	}

	/// <summary>
	/// Restores the defaults for all three characters and all modes. Effect keys are reset to 1 and
	/// mana, add-on and attribute keys to 0. As everywhere else in this class, keys that do not
	/// exist are left absent rather than created.
	/// </summary>
	public void ResetPlayerPrefs()
	{
		// The keys are reset in groups: the default lists and the current high scores first, then
		// the upgrade keys for suffixes 1, 2 and 3, then pools, unlocks, score arrays, latest
		// scores, level status, trial stars and difficulty unlocks. Only saved data changes here.
		// starCount, extraStars, the triggers and tikiCount in memory keep their values, so the
		// screen shows the old counts until something reloads them.
		if (PlayerPrefs.HasKey("ppDefaultTimeAttackHighScore"))
		{
			PlayerPrefsX.SetIntArray("ppDefaultTimeAttackHighScore", defaultTimeAttackHighScores);
		}
		if (PlayerPrefs.HasKey("ppDefaultSurvivalHighScore"))
		{
			PlayerPrefsX.SetIntArray("ppDefaultSurvivalHighScore", defaultSurvivalHighScores);
		}
		if (PlayerPrefs.HasKey("ppDefaultCrunchHighScore"))
		{
			PlayerPrefsX.SetIntArray("ppDefaultCrunchHighScore", defaultCrunchHighScores);
		}
		// Single high-score values return to 0, not to an entry from the default lists.
		if (PlayerPrefs.HasKey("ppTimeAttackHighScore"))
		{
			PlayerPrefs.SetInt("ppTimeAttackHighScore", 0);
		}
		if (PlayerPrefs.HasKey("ppSurvivalHighScore"))
		{
			PlayerPrefs.SetInt("ppSurvivalHighScore", 0);
		}
		if (PlayerPrefs.HasKey("ppCrunchTimeHighScore"))
		{
			PlayerPrefs.SetInt("ppCrunchTimeHighScore", 0);
		}
		// This is character 1's block. Each of the five abilities has an Effect key reset to 1 and
		// a Mana key reset to 0, followed by six add-on keys and six attribute keys at 0. The same
		// layout repeats for suffixes 2 and 3, and AddStarPool and SetPlayerPrefs use the same key
		// names. A key added or renamed in one place has to match in all of them.
		if (PlayerPrefs.HasKey("ppLineBombEffect1"))
		{
			PlayerPrefs.SetInt("ppLineBombEffect1", 1);
		}
		if (PlayerPrefs.HasKey("ppLineBombMana1"))
		{
			PlayerPrefs.SetInt("ppLineBombMana1", 0);
		}
		if (PlayerPrefs.HasKey("ppColorSwitchEffect1"))
		{
			PlayerPrefs.SetInt("ppColorSwitchEffect1", 1);
		}
		if (PlayerPrefs.HasKey("ppColorSwitchMana1"))
		{
			PlayerPrefs.SetInt("ppColorSwitchMana1", 0);
		}
		if (PlayerPrefs.HasKey("ppBombBlockEffect1"))
		{
			PlayerPrefs.SetInt("ppBombBlockEffect1", 1);
		}
		if (PlayerPrefs.HasKey("ppBombBlockMana1"))
		{
			PlayerPrefs.SetInt("ppBombBlockMana1", 0);
		}
		if (PlayerPrefs.HasKey("ppSpeedUpEffect1"))
		{
			PlayerPrefs.SetInt("ppSpeedUpEffect1", 1);
		}
		if (PlayerPrefs.HasKey("ppSpeedUpMana1"))
		{
			PlayerPrefs.SetInt("ppSpeedUpMana1", 0);
		}
		if (PlayerPrefs.HasKey("ppRadiusBombEffect1"))
		{
			PlayerPrefs.SetInt("ppRadiusBombEffect1", 1);
		}
		if (PlayerPrefs.HasKey("ppRadiusBombMana1"))
		{
			PlayerPrefs.SetInt("ppRadiusBombMana1", 0);
		}
		if (PlayerPrefs.HasKey("ppAddSpeed1"))
		{
			PlayerPrefs.SetInt("ppAddSpeed1", 0);
		}
		if (PlayerPrefs.HasKey("ppAddClock1"))
		{
			PlayerPrefs.SetInt("ppAddClock1", 0);
		}
		if (PlayerPrefs.HasKey("ppAddScore1"))
		{
			PlayerPrefs.SetInt("ppAddScore1", 0);
		}
		if (PlayerPrefs.HasKey("ppAddStop1"))
		{
			PlayerPrefs.SetInt("ppAddStop1", 0);
		}
		if (PlayerPrefs.HasKey("ppAddGem1"))
		{
			PlayerPrefs.SetInt("ppAddGem1", 0);
		}
		if (PlayerPrefs.HasKey("ppAddNuke1"))
		{
			PlayerPrefs.SetInt("ppAddNuke1", 0);
		}
		if (PlayerPrefs.HasKey("ppAttBombs1"))
		{
			PlayerPrefs.SetInt("ppAttBombs1", 0);
		}
		if (PlayerPrefs.HasKey("ppAttCooldown1"))
		{
			PlayerPrefs.SetInt("ppAttCooldown1", 0);
		}
		if (PlayerPrefs.HasKey("ppAttSpeed1"))
		{
			PlayerPrefs.SetInt("ppAttSpeed1", 0);
		}
		if (PlayerPrefs.HasKey("ppAttGem1"))
		{
			PlayerPrefs.SetInt("ppAttGem1", 0);
		}
		if (PlayerPrefs.HasKey("ppAttRadius1"))
		{
			PlayerPrefs.SetInt("ppAttRadius1", 0);
		}
		if (PlayerPrefs.HasKey("ppAttMana1"))
		{
			PlayerPrefs.SetInt("ppAttMana1", 0);
		}
		// Character 2's keys are reset with the same values as character 1's block.
		if (PlayerPrefs.HasKey("ppLineBombEffect2"))
		{
			PlayerPrefs.SetInt("ppLineBombEffect2", 1);
		}
		if (PlayerPrefs.HasKey("ppLineBombMana2"))
		{
			PlayerPrefs.SetInt("ppLineBombMana2", 0);
		}
		if (PlayerPrefs.HasKey("ppColorSwitchEffect2"))
		{
			PlayerPrefs.SetInt("ppColorSwitchEffect2", 1);
		}
		if (PlayerPrefs.HasKey("ppColorSwitchMana2"))
		{
			PlayerPrefs.SetInt("ppColorSwitchMana2", 0);
		}
		if (PlayerPrefs.HasKey("ppBombBlockEffect2"))
		{
			PlayerPrefs.SetInt("ppBombBlockEffect2", 1);
		}
		if (PlayerPrefs.HasKey("ppBombBlockMana2"))
		{
			PlayerPrefs.SetInt("ppBombBlockMana2", 0);
		}
		if (PlayerPrefs.HasKey("ppSpeedUpEffect2"))
		{
			PlayerPrefs.SetInt("ppSpeedUpEffect2", 1);
		}
		if (PlayerPrefs.HasKey("ppSpeedUpMana2"))
		{
			PlayerPrefs.SetInt("ppSpeedUpMana2", 0);
		}
		if (PlayerPrefs.HasKey("ppRadiusBombEffect2"))
		{
			PlayerPrefs.SetInt("ppRadiusBombEffect2", 1);
		}
		if (PlayerPrefs.HasKey("ppRadiusBombMana2"))
		{
			PlayerPrefs.SetInt("ppRadiusBombMana2", 0);
		}
		if (PlayerPrefs.HasKey("ppAddSpeed2"))
		{
			PlayerPrefs.SetInt("ppAddSpeed2", 0);
		}
		if (PlayerPrefs.HasKey("ppAddClock2"))
		{
			PlayerPrefs.SetInt("ppAddClock2", 0);
		}
		if (PlayerPrefs.HasKey("ppAddScore2"))
		{
			PlayerPrefs.SetInt("ppAddScore2", 0);
		}
		if (PlayerPrefs.HasKey("ppAddStop2"))
		{
			PlayerPrefs.SetInt("ppAddStop2", 0);
		}
		if (PlayerPrefs.HasKey("ppAddGem2"))
		{
			PlayerPrefs.SetInt("ppAddGem2", 0);
		}
		if (PlayerPrefs.HasKey("ppAddNuke2"))
		{
			PlayerPrefs.SetInt("ppAddNuke2", 0);
		}
		if (PlayerPrefs.HasKey("ppAttBombs2"))
		{
			PlayerPrefs.SetInt("ppAttBombs2", 0);
		}
		if (PlayerPrefs.HasKey("ppAttCooldown2"))
		{
			PlayerPrefs.SetInt("ppAttCooldown2", 0);
		}
		if (PlayerPrefs.HasKey("ppAttSpeed2"))
		{
			PlayerPrefs.SetInt("ppAttSpeed2", 0);
		}
		if (PlayerPrefs.HasKey("ppAttGem2"))
		{
			PlayerPrefs.SetInt("ppAttGem2", 0);
		}
		if (PlayerPrefs.HasKey("ppAttRadius2"))
		{
			PlayerPrefs.SetInt("ppAttRadius2", 0);
		}
		if (PlayerPrefs.HasKey("ppAttMana2"))
		{
			PlayerPrefs.SetInt("ppAttMana2", 0);
		}
		// Character 3's keys are reset the same way: Effect keys to 1 and every other key to 0.
		if (PlayerPrefs.HasKey("ppLineBombEffect3"))
		{
			PlayerPrefs.SetInt("ppLineBombEffect3", 1);
		}
		if (PlayerPrefs.HasKey("ppLineBombMana3"))
		{
			PlayerPrefs.SetInt("ppLineBombMana3", 0);
		}
		if (PlayerPrefs.HasKey("ppColorSwitchEffect3"))
		{
			PlayerPrefs.SetInt("ppColorSwitchEffect3", 1);
		}
		if (PlayerPrefs.HasKey("ppColorSwitchMana3"))
		{
			PlayerPrefs.SetInt("ppColorSwitchMana3", 0);
		}
		if (PlayerPrefs.HasKey("ppBombBlockEffect3"))
		{
			PlayerPrefs.SetInt("ppBombBlockEffect3", 1);
		}
		if (PlayerPrefs.HasKey("ppBombBlockMana3"))
		{
			PlayerPrefs.SetInt("ppBombBlockMana3", 0);
		}
		if (PlayerPrefs.HasKey("ppSpeedUpEffect3"))
		{
			PlayerPrefs.SetInt("ppSpeedUpEffect3", 1);
		}
		if (PlayerPrefs.HasKey("ppSpeedUpMana3"))
		{
			PlayerPrefs.SetInt("ppSpeedUpMana3", 0);
		}
		if (PlayerPrefs.HasKey("ppRadiusBombEffect3"))
		{
			PlayerPrefs.SetInt("ppRadiusBombEffect3", 1);
		}
		if (PlayerPrefs.HasKey("ppRadiusBombMana3"))
		{
			PlayerPrefs.SetInt("ppRadiusBombMana3", 0);
		}
		if (PlayerPrefs.HasKey("ppAddSpeed3"))
		{
			PlayerPrefs.SetInt("ppAddSpeed3", 0);
		}
		if (PlayerPrefs.HasKey("ppAddClock3"))
		{
			PlayerPrefs.SetInt("ppAddClock3", 0);
		}
		if (PlayerPrefs.HasKey("ppAddScore3"))
		{
			PlayerPrefs.SetInt("ppAddScore3", 0);
		}
		if (PlayerPrefs.HasKey("ppAddStop3"))
		{
			PlayerPrefs.SetInt("ppAddStop3", 0);
		}
		if (PlayerPrefs.HasKey("ppAddGem3"))
		{
			PlayerPrefs.SetInt("ppAddGem3", 0);
		}
		if (PlayerPrefs.HasKey("ppAddNuke3"))
		{
			PlayerPrefs.SetInt("ppAddNuke3", 0);
		}
		if (PlayerPrefs.HasKey("ppAttBombs3"))
		{
			PlayerPrefs.SetInt("ppAttBombs3", 0);
		}
		if (PlayerPrefs.HasKey("ppAttCooldown3"))
		{
			PlayerPrefs.SetInt("ppAttCooldown3", 0);
		}
		if (PlayerPrefs.HasKey("ppAttSpeed3"))
		{
			PlayerPrefs.SetInt("ppAttSpeed3", 0);
		}
		if (PlayerPrefs.HasKey("ppAttGem3"))
		{
			PlayerPrefs.SetInt("ppAttGem3", 0);
		}
		if (PlayerPrefs.HasKey("ppAttRadius3"))
		{
			PlayerPrefs.SetInt("ppAttRadius3", 0);
		}
		if (PlayerPrefs.HasKey("ppAttMana3"))
		{
			PlayerPrefs.SetInt("ppAttMana3", 0);
		}
		// Each character's pool count goes to 0. AddStarPool reads it into starZoneTrigger[0] the
		// next time that character is loaded.
		if (PlayerPrefs.HasKey("ppStarPool1"))
		{
			PlayerPrefs.SetInt("ppStarPool1", 0);
		}
		if (PlayerPrefs.HasKey("ppStarPool2"))
		{
			PlayerPrefs.SetInt("ppStarPool2", 0);
		}
		if (PlayerPrefs.HasKey("ppStarPool3"))
		{
			PlayerPrefs.SetInt("ppStarPool3", 0);
		}
		// unlockedReset should hold -1 for locked zones, since OnEnable reads -1 as locked.
		if (PlayerPrefs.HasKey("ppStarZonesUnlocked"))
		{
			PlayerPrefsX.SetIntArray("ppStarZonesUnlocked", unlockedReset);
		}
		// The same trialScoresEmpty array is written to all three difficulty keys, and the same
		// highScoresEmpty array goes to the three ppHighScores keys below.
		if (PlayerPrefs.HasKey("ppTrialScores"))
		{
			PlayerPrefsX.SetIntArray("ppTrialScores", trialScoresEmpty);
		}
		if (PlayerPrefs.HasKey("ppTrialScoresMed"))
		{
			PlayerPrefsX.SetIntArray("ppTrialScoresMed", trialScoresEmpty);
		}
		if (PlayerPrefs.HasKey("ppTrialScoresHard"))
		{
			PlayerPrefsX.SetIntArray("ppTrialScoresHard", trialScoresEmpty);
		}
		if (PlayerPrefs.HasKey("ppHighScores"))
		{
			PlayerPrefsX.SetIntArray("ppHighScores", highScoresEmpty);
		}
		if (PlayerPrefs.HasKey("ppHighScoresMed"))
		{
			PlayerPrefsX.SetIntArray("ppHighScoresMed", highScoresEmpty);
		}
		if (PlayerPrefs.HasKey("ppHighScoresHard"))
		{
			PlayerPrefsX.SetIntArray("ppHighScoresHard", highScoresEmpty);
		}
		if (PlayerPrefs.HasKey("ppListTimeAttackHighScores"))
		{
			// Arrays are reference types, so after this assignment the list field and the default
			// field are the same array. Any later change to one is visible through the other.
			this.listTimeAttackHighScores = this.defaultTimeAttackHighScores;
			PlayerPrefsX.SetIntArray("ppListTimeAttackHighScores", listTimeAttackHighScores);
		}
		if (PlayerPrefs.HasKey("ppListSurvivalHighScores"))
		{
			this.listSurvivalAttackHighScores = this.defaultSurvivalHighScores;
			PlayerPrefsX.SetIntArray("ppListSurvivalHighScores", this.listSurvivalAttackHighScores);
		}
		if (PlayerPrefs.HasKey("ppListCrunchTimeHighScores"))
		{
			this.listCrunchTimeAttackHighScores = this.defaultCrunchHighScores;
			PlayerPrefsX.SetIntArray("ppListCrunchTimeHighScores", this.listCrunchTimeAttackHighScores);
		}
		// The latest high score and the latest score for each of the three modes are set to 0.
		if (PlayerPrefs.HasKey("ppTimeAttackHighScoreLatest"))
		{
			PlayerPrefs.SetInt("ppTimeAttackHighScoreLatest", 0);
		}
		if (PlayerPrefs.HasKey("ppSurvivalHighScoreLatest"))
		{
			PlayerPrefs.SetInt("ppSurvivalHighScoreLatest", 0);
		}
		if (PlayerPrefs.HasKey("ppCrunchTimeHighScoreLatest"))
		{
			PlayerPrefs.SetInt("ppCrunchTimeHighScoreLatest", 0);
		}
		if (PlayerPrefs.HasKey("ppTimeAttackScoreLatest"))
		{
			PlayerPrefs.SetInt("ppTimeAttackScoreLatest", 0);
		}
		if (PlayerPrefs.HasKey("ppSurvivalScoreLatest"))
		{
			PlayerPrefs.SetInt("ppSurvivalScoreLatest", 0);
		}
		if (PlayerPrefs.HasKey("ppCrunchTimeScoreLatest"))
		{
			PlayerPrefs.SetInt("ppCrunchTimeScoreLatest", 0);
		}
		// Each level status key gets its own empty array, unlike the score keys above, which share
		// one.
		if (PlayerPrefs.HasKey("ppLevelStatus"))
		{
			PlayerPrefsX.SetIntArray("ppLevelStatus", lvlStatusEmpty);
		}
		if (PlayerPrefs.HasKey("ppLevelStatus2"))
		{
			PlayerPrefsX.SetIntArray("ppLevelStatus2", lvlStatus2Empty);
		}
		if (PlayerPrefs.HasKey("ppLevelStatus3"))
		{
			PlayerPrefsX.SetIntArray("ppLevelStatus3", lvlStatus3Empty);
		}
		// Every trial star key for every difficulty gets the same trialStarsEmpty value.
		if (PlayerPrefs.HasKey("ppTrial0StarsEasy"))
		{
			PlayerPrefs.SetInt("ppTrial0StarsEasy", trialStarsEmpty);
		}
		if (PlayerPrefs.HasKey("ppTrial1StarsEasy"))
		{
			PlayerPrefs.SetInt("ppTrial1StarsEasy", trialStarsEmpty);
		}
		if (PlayerPrefs.HasKey("ppTrial2StarsEasy"))
		{
			PlayerPrefs.SetInt("ppTrial2StarsEasy", trialStarsEmpty);
		}
		if (PlayerPrefs.HasKey("ppTrial3StarsEasy"))
		{
			PlayerPrefs.SetInt("ppTrial3StarsEasy", trialStarsEmpty);
		}
		if (PlayerPrefs.HasKey("ppTrial1StarsMed"))
		{
			PlayerPrefs.SetInt("ppTrial1StarsMed", trialStarsEmpty);
		}
		if (PlayerPrefs.HasKey("ppTrial2StarsMed"))
		{
			PlayerPrefs.SetInt("ppTrial2StarsMed", trialStarsEmpty);
		}
		if (PlayerPrefs.HasKey("ppTrial3StarsMed"))
		{
			PlayerPrefs.SetInt("ppTrial3StarsMed", trialStarsEmpty);
		}
		if (PlayerPrefs.HasKey("ppTrial1StarsHard"))
		{
			PlayerPrefs.SetInt("ppTrial1StarsHard", trialStarsEmpty);
		}
		if (PlayerPrefs.HasKey("ppTrial2StarsHard"))
		{
			PlayerPrefs.SetInt("ppTrial2StarsHard", trialStarsEmpty);
		}
		if (PlayerPrefs.HasKey("ppTrial3StarsHard"))
		{
			PlayerPrefs.SetInt("ppTrial3StarsHard", trialStarsEmpty);
		}
		// Both difficulty unlock values return to 0.
		if (PlayerPrefs.HasKey("ppDifficultyUnlockEasy"))
		{
			PlayerPrefs.SetInt("ppDifficultyUnlockEasy", 0);
		}
		if (PlayerPrefs.HasKey("ppDifficultyUnlockHard"))
		{
			PlayerPrefs.SetInt("ppDifficultyUnlockHard", 0);
		}
		// print writes to the Unity console, so the message appears whether or not any key
		// existed.
		print("Reset Player Prefs");
	}

	/// <summary>
	/// Loads one character's saved upgrade counts, 1 to 3, into the zone triggers, and remembers
	/// the character in tikiCount so SetPlayerPrefs writes to the same key suffix. Any other value
	/// loads nothing but still changes tikiCount. The zone indices such as lineBomb and addGem are
	/// set in the inspector and must be valid indices into starZoneTrigger.
	/// </summary>
	public void AddStarPool(int tiki)
	{
		this.tikiCount = tiki;
		switch (tiki)
		{
		case 1:
			if (PlayerPrefs.HasKey("ppStarPool1"))
			{
				// For character 1, the pool value is also copied into starCount[0]. That is the
				// local count AddStar compares with the pool's star array length to decide when
				// added stars become spare stars.
				starCount[0] = PlayerPrefs.GetInt("ppStarPool1");
				this.starZoneTrigger[0].starCount = PlayerPrefs.GetInt("ppStarPool1");
				// LoadStars is called after starCount is assigned, so anything the trigger reads
				// from its own count sees the loaded value. Every zone below uses the same
				// set-then-load order.
				this.starZoneTrigger[0].LoadStars();
			}
			// Character 1 loads no ColorSwitch or RadiusBomb values, and SetPlayerPrefs writes 0
			// to those keys for this character. Character 2 skips SpeedUp and RadiusBomb, and
			// character 3 skips LineBomb and SpeedUp.
			if (PlayerPrefs.HasKey("ppLineBombEffect1"))
			{
				// The zone index comes from an inspector field. If two fields hold the same index,
				// the later load overwrites the earlier one. For example, with lineBomb and
				// bombBlock both 4, zone 4 ends with the BombBlock value.
				this.starZoneTrigger[this.lineBomb].starCount = PlayerPrefs.GetInt("ppLineBombEffect1");
				this.starZoneTrigger[this.lineBomb].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppLineBombMana1"))
			{
				this.starZoneTrigger[this.lineBombMana].starCount = PlayerPrefs.GetInt("ppLineBombMana1");
				this.starZoneTrigger[this.lineBombMana].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppBombBlockEffect1"))
			{
				this.starZoneTrigger[this.bombBlock].starCount = PlayerPrefs.GetInt("ppBombBlockEffect1");
				this.starZoneTrigger[this.bombBlock].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppBombBlockMana1"))
			{
				this.starZoneTrigger[this.bombBlockMana].starCount = PlayerPrefs.GetInt("ppBombBlockMana1");
				this.starZoneTrigger[this.bombBlockMana].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppSpeedUpEffect1"))
			{
				this.starZoneTrigger[this.speedUp].starCount = PlayerPrefs.GetInt("ppSpeedUpEffect1");
				this.starZoneTrigger[this.speedUp].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppSpeedUpMana1"))
			{
				this.starZoneTrigger[this.speedUpMana].starCount = PlayerPrefs.GetInt("ppSpeedUpMana1");
				this.starZoneTrigger[this.speedUpMana].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAddSpeed1"))
			{
				this.starZoneTrigger[this.addSpeed].starCount = PlayerPrefs.GetInt("ppAddSpeed1");
				this.starZoneTrigger[this.addSpeed].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAddClock1"))
			{
				this.starZoneTrigger[this.addClock].starCount = PlayerPrefs.GetInt("ppAddClock1");
				this.starZoneTrigger[this.addClock].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAddScore1"))
			{
				this.starZoneTrigger[this.addScore].starCount = PlayerPrefs.GetInt("ppAddScore1");
				this.starZoneTrigger[this.addScore].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAddStop1"))
			{
				this.starZoneTrigger[this.addStop].starCount = PlayerPrefs.GetInt("ppAddStop1");
				this.starZoneTrigger[this.addStop].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAddGem1"))
			{
				this.starZoneTrigger[this.addGem].starCount = PlayerPrefs.GetInt("ppAddGem1");
				this.starZoneTrigger[this.addGem].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAddNuke1"))
			{
				this.starZoneTrigger[this.addNuke].starCount = PlayerPrefs.GetInt("ppAddNuke1");
				this.starZoneTrigger[this.addNuke].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAttBombs1"))
			{
				this.starZoneTrigger[this.attBombs].starCount = PlayerPrefs.GetInt("ppAttBombs1");
				this.starZoneTrigger[this.attBombs].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAttCooldown1"))
			{
				this.starZoneTrigger[this.attCoolDown].starCount = PlayerPrefs.GetInt("ppAttCooldown1");
				this.starZoneTrigger[this.attCoolDown].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAttSpeed1"))
			{
				this.starZoneTrigger[this.attSpeed].starCount = PlayerPrefs.GetInt("ppAttSpeed1");
				this.starZoneTrigger[this.attSpeed].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAttGem1"))
			{
				this.starZoneTrigger[this.attGem].starCount = PlayerPrefs.GetInt("ppAttGem1");
				this.starZoneTrigger[this.attGem].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAttRadius1"))
			{
				this.starZoneTrigger[this.attRadius].starCount = PlayerPrefs.GetInt("ppAttRadius1");
				this.starZoneTrigger[this.attRadius].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAttMana1"))
			{
				this.starZoneTrigger[this.attMana].starCount = PlayerPrefs.GetInt("ppAttMana1");
				this.starZoneTrigger[this.attMana].LoadStars();
				// This early return has the same effect as the break below; both end the load for
				// this character.
				return;
			}
			break;
		case 2:
			// A missing key leaves that trigger untouched and skips LoadStars, so a zone can keep
			// a count loaded earlier for another character. For example, loading character 1 and
			// then character 2 with no ppAddGem2 key leaves the addGem trigger at character 1's
			// value.
			if (PlayerPrefs.HasKey("ppStarPool2"))
			{
				this.starZoneTrigger[0].starCount = PlayerPrefs.GetInt("ppStarPool2");
				this.starZoneTrigger[0].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppLineBombEffect2"))
			{
				this.starZoneTrigger[this.lineBomb].starCount = PlayerPrefs.GetInt("ppLineBombEffect2");
				this.starZoneTrigger[this.lineBomb].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppLineBombMana2"))
			{
				this.starZoneTrigger[this.lineBombMana].starCount = PlayerPrefs.GetInt("ppLineBombMana2");
				this.starZoneTrigger[this.lineBombMana].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppColorSwitchEffect2"))
			{
				this.starZoneTrigger[this.colorSwitch].starCount = PlayerPrefs.GetInt("ppColorSwitchEffect2");
				this.starZoneTrigger[this.colorSwitch].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppColorSwitchMana2"))
			{
				this.starZoneTrigger[this.colorSwitchMana].starCount = PlayerPrefs.GetInt("ppColorSwitchMana2");
				this.starZoneTrigger[this.colorSwitchMana].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppBombBlockEffect2"))
			{
				this.starZoneTrigger[this.bombBlock].starCount = PlayerPrefs.GetInt("ppBombBlockEffect2");
				this.starZoneTrigger[this.bombBlock].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppBombBlockMana2"))
			{
				this.starZoneTrigger[this.bombBlockMana].starCount = PlayerPrefs.GetInt("ppBombBlockMana2");
				this.starZoneTrigger[this.bombBlockMana].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAddSpeed2"))
			{
				this.starZoneTrigger[this.addSpeed].starCount = PlayerPrefs.GetInt("ppAddSpeed2");
				this.starZoneTrigger[this.addSpeed].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAddClock2"))
			{
				this.starZoneTrigger[this.addClock].starCount = PlayerPrefs.GetInt("ppAddClock2");
				this.starZoneTrigger[this.addClock].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAddScore2"))
			{
				this.starZoneTrigger[this.addScore].starCount = PlayerPrefs.GetInt("ppAddScore2");
				this.starZoneTrigger[this.addScore].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAddStop2"))
			{
				this.starZoneTrigger[this.addStop].starCount = PlayerPrefs.GetInt("ppAddStop2");
				this.starZoneTrigger[this.addStop].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAddGem2"))
			{
				this.starZoneTrigger[this.addGem].starCount = PlayerPrefs.GetInt("ppAddGem2");
				this.starZoneTrigger[this.addGem].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAddNuke2"))
			{
				this.starZoneTrigger[this.addNuke].starCount = PlayerPrefs.GetInt("ppAddNuke2");
				this.starZoneTrigger[this.addNuke].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAttBombs2"))
			{
				this.starZoneTrigger[this.attBombs].starCount = PlayerPrefs.GetInt("ppAttBombs2");
				this.starZoneTrigger[this.attBombs].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAttCooldown2"))
			{
				this.starZoneTrigger[this.attCoolDown].starCount = PlayerPrefs.GetInt("ppAttCooldown2");
				this.starZoneTrigger[this.attCoolDown].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAttSpeed2"))
			{
				this.starZoneTrigger[this.attSpeed].starCount = PlayerPrefs.GetInt("ppAttSpeed2");
				this.starZoneTrigger[this.attSpeed].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAttGem2"))
			{
				this.starZoneTrigger[this.attGem].starCount = PlayerPrefs.GetInt("ppAttGem2");
				this.starZoneTrigger[this.attGem].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAttRadius2"))
			{
				this.starZoneTrigger[this.attRadius].starCount = PlayerPrefs.GetInt("ppAttRadius2");
				this.starZoneTrigger[this.attRadius].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAttMana2"))
			{
				this.starZoneTrigger[this.attMana].starCount = PlayerPrefs.GetInt("ppAttMana2");
				this.starZoneTrigger[this.attMana].LoadStars();
				return;
			}
			break;
		// Character 3 ends with a break instead of an early return inside the last check. Both
		// leave the method in the same state.
		case 3:
			if (PlayerPrefs.HasKey("ppStarPool3"))
			{
				this.starZoneTrigger[0].starCount = PlayerPrefs.GetInt("ppStarPool3");
				this.starZoneTrigger[0].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppColorSwitchEffect3"))
			{
				this.starZoneTrigger[this.colorSwitch].starCount = PlayerPrefs.GetInt("ppColorSwitchEffect3");
				this.starZoneTrigger[this.colorSwitch].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppColorSwitchMana3"))
			{
				this.starZoneTrigger[this.colorSwitchMana].starCount = PlayerPrefs.GetInt("ppColorSwitchMana3");
				this.starZoneTrigger[this.colorSwitchMana].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppBombBlockEffect3"))
			{
				this.starZoneTrigger[this.bombBlock].starCount = PlayerPrefs.GetInt("ppBombBlockEffect3");
				this.starZoneTrigger[this.bombBlock].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppBombBlockMana3"))
			{
				this.starZoneTrigger[this.bombBlockMana].starCount = PlayerPrefs.GetInt("ppBombBlockMana3");
				this.starZoneTrigger[this.bombBlockMana].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppRadiusBombEffect3"))
			{
				this.starZoneTrigger[this.radiusBomb].starCount = PlayerPrefs.GetInt("ppRadiusBombEffect3");
				this.starZoneTrigger[this.radiusBomb].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppRadiusBombMana3"))
			{
				this.starZoneTrigger[this.radiusBombMana].starCount = PlayerPrefs.GetInt("ppRadiusBombMana3");
				this.starZoneTrigger[this.radiusBombMana].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAddSpeed3"))
			{
				this.starZoneTrigger[this.addSpeed].starCount = PlayerPrefs.GetInt("ppAddSpeed3");
				this.starZoneTrigger[this.addSpeed].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAddClock3"))
			{
				this.starZoneTrigger[this.addClock].starCount = PlayerPrefs.GetInt("ppAddClock3");
				this.starZoneTrigger[this.addClock].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAddScore3"))
			{
				this.starZoneTrigger[this.addScore].starCount = PlayerPrefs.GetInt("ppAddScore3");
				this.starZoneTrigger[this.addScore].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAddStop3"))
			{
				this.starZoneTrigger[this.addStop].starCount = PlayerPrefs.GetInt("ppAddStop3");
				this.starZoneTrigger[this.addStop].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAddGem3"))
			{
				this.starZoneTrigger[this.addGem].starCount = PlayerPrefs.GetInt("ppAddGem3");
				this.starZoneTrigger[this.addGem].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAddNuke3"))
			{
				this.starZoneTrigger[this.addNuke].starCount = PlayerPrefs.GetInt("ppAddNuke3");
				this.starZoneTrigger[this.addNuke].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAttBombs3"))
			{
				this.starZoneTrigger[this.attBombs].starCount = PlayerPrefs.GetInt("ppAttBombs3");
				this.starZoneTrigger[this.attBombs].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAttCooldown3"))
			{
				this.starZoneTrigger[this.attCoolDown].starCount = PlayerPrefs.GetInt("ppAttCooldown3");
				this.starZoneTrigger[this.attCoolDown].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAttSpeed3"))
			{
				this.starZoneTrigger[this.attSpeed].starCount = PlayerPrefs.GetInt("ppAttSpeed3");
				this.starZoneTrigger[this.attSpeed].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAttGem3"))
			{
				this.starZoneTrigger[this.attGem].starCount = PlayerPrefs.GetInt("ppAttGem3");
				this.starZoneTrigger[this.attGem].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAttRadius3"))
			{
				this.starZoneTrigger[this.attRadius].starCount = PlayerPrefs.GetInt("ppAttRadius3");
				this.starZoneTrigger[this.attRadius].LoadStars();
			}
			if (PlayerPrefs.HasKey("ppAttMana3"))
			{
				this.starZoneTrigger[this.attMana].starCount = PlayerPrefs.GetInt("ppAttMana3");
				this.starZoneTrigger[this.attMana].LoadStars();
			}
			break;
		// Any other value returns with tikiCount already changed. For example, tiki 0 loads
		// nothing, and a later SetPlayerPrefs matches no case and saves nothing.
		default:
			return;
		}
	}

	/// <summary>
	/// Spends one spare star and reports whether one was available. The count is clamped at 0, and
	/// the counter text is hidden once it reaches 0. Example: with 1 spare star it returns true,
	/// leaves 0 and hides the counter; a second call returns false.
	/// </summary>
	public bool takeExtraStar()
	{
		// result becomes true only when a star was actually taken. The clamp and the text update
		// below run either way.
		bool result = false;
		if (this.extraStars > 0)
		{
			this.extraStars--;
			result = true;
		}
		if (this.extraStars <= 0)
		{
			this.extraStars = 0;
			this.setExtraTextEnabled(false);
		}
		// When spare stars remain after the decrement, setExtraTextEnabled is not called, so this
		// line is the only counter update. For example, 3 spare stars become 2, the text reads 2,
		// and the counter keeps its current visibility.
		this.extraTxt.Text = string.Empty + this.extraStars;
		return result;
	}

	/// <summary>
	/// The counter text is refreshed even when hiding. Showing is overridden when extraStars is 0,
	/// so callers can pass true without checking the count. extraIsHidden still records the
	/// requested state, not the actual one.
	/// </summary>
	public void setExtraTextEnabled(bool enabled)
	{
		// The object is switched first and the text written next, so a visible counter shows the
		// current value. The zero check comes last and deactivates the object again. For example,
		// passing true while extraStars is 0 activates the object, then hides it, and leaves
		// extraIsHidden false.
		this.extra.SetActiveRecursively(enabled);
		this.extraIsHidden = !enabled;
		this.extraTxt.Text = string.Empty + this.extraStars;
		if (this.extraStars == 0)
		{
			this.extra.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// A non-pool zone is capped at the length of its trigger's star array; calls past the cap do
	/// nothing. The pool, zone 0, has no cap, and every star beyond its array length becomes a
	/// spare star. Example: with 5 pool slots, a sixth call gives starCount[0] = 6 and extraStars =
	/// 1.
	/// </summary>
	public void AddStar(int starZone)
	{
		if (starZone != 0)
		{
			// The check comes before the increment. With a star array of length 5, five calls
			// raise the count from 0 to 5, and every later call returns without changing anything,
			// including the trigger's own count.
			if (this.starCount[starZone] < this.starZoneTrigger[starZone].star.Length)
			{
				// The local count and the trigger's count rise together here, so the ButtonN
				// lookup and the value SetPlayerPrefs saves stay in step for this zone.
				this.starCount[starZone]++;
				this.starZoneTrigger[starZone].starCount++;
				return;
			}
		}
		else if (starZone == 0)
		{
			// Pool stars are counted before the capacity test, so both counts can pass the array
			// length. With 5 slots, the fifth call reaches 5, which is not greater than 5, so the
			// counter is hidden. The sixth call reaches 6 and adds a spare star.
			this.starCount[starZone]++;
			this.starZoneTrigger[starZone].starCount++;
			if (this.starCount[starZone] > this.starZoneTrigger[starZone].star.Length)
			{
				this.extraStars++;
				// Passing true shows the counter here, because extraStars has just become at least
				// 1. The call also writes the new count to the text.
				this.setExtraTextEnabled(true);
				return;
			}
			// Below the pool's capacity, the spare counter stays hidden.
			this.setExtraTextEnabled(false);
		}
	}

	/// <summary>
	/// The pool stars are activated before the count is raised, so the new star is drawn in its
	/// active state.
	/// </summary>
	public void AddStarBase()
	{
		// activateStars runs on every call, including calls whose star ends up as a spare star
		// beyond the pool's array.
		this.starZoneTrigger[0].activateStars();
		this.AddStar(0);
	}

	/// <summary>
	/// Each AddStarN records the unlock and persists it before the trigger adds its star. Both
	/// steps run on every press, so the unlock count grows with each star added to that zone.
	/// </summary>
	public void AddStar1()
	{
		this.UnlockStarZone(1);
		// This calls the trigger's AddStar, not this class's AddStar(int), so this method does not
		// raise starCount[1] or touch extraStars.
		this.starZoneTrigger[1].AddStar();
	}

	public void AddStar2()
	{
		this.UnlockStarZone(2);
		this.starZoneTrigger[2].AddStar();
	}

	public void AddStar3()
	{
		this.UnlockStarZone(3);
		this.starZoneTrigger[3].AddStar();
	}

	public void AddStar4()
	{
		this.UnlockStarZone(4);
		this.starZoneTrigger[4].AddStar();
	}

	public void AddStar5()
	{
		this.UnlockStarZone(5);
		this.starZoneTrigger[5].AddStar();
	}

	public void AddStar6()
	{
		this.UnlockStarZone(6);
		this.starZoneTrigger[6].AddStar();
	}

	public void AddStar7()
	{
		this.UnlockStarZone(7);
		this.starZoneTrigger[7].AddStar();
	}

	public void AddStar8()
	{
		this.UnlockStarZone(8);
		this.starZoneTrigger[8].AddStar();
	}

	public void AddStar9()
	{
		this.UnlockStarZone(9);
		this.starZoneTrigger[9].AddStar();
	}

	public void AddStar10()
	{
		this.UnlockStarZone(10);
		this.starZoneTrigger[10].AddStar();
	}

	public void AddStar11()
	{
		this.UnlockStarZone(11);
		this.starZoneTrigger[11].AddStar();
	}

	public void AddStar12()
	{
		this.UnlockStarZone(12);
		this.starZoneTrigger[12].AddStar();
	}

	public void AddStar13()
	{
		this.UnlockStarZone(13);
		this.starZoneTrigger[13].AddStar();
	}

	public void AddStar14()
	{
		this.UnlockStarZone(14);
		this.starZoneTrigger[14].AddStar();
	}

	public void AddStar15()
	{
		this.UnlockStarZone(15);
		this.starZoneTrigger[15].AddStar();
	}

	public void AddStar16()
	{
		this.UnlockStarZone(16);
		this.starZoneTrigger[16].AddStar();
	}

	public void AddStar17()
	{
		this.UnlockStarZone(17);
		this.starZoneTrigger[17].AddStar();
	}

	public void AddStar18()
	{
		this.UnlockStarZone(18);
		this.starZoneTrigger[18].AddStar();
	}

	/// <summary>
	/// Lowers only the local count, clamped at 0. The matching StarZoneTrigger.starCount is not
	/// changed here, and that trigger value is what SetPlayerPrefs saves.
	/// </summary>
	public void SubtractStar(int starZone)
	{
		// For example, 1 becomes 0, and a further call gives -1, which is clamped back to 0. For
		// zone 0, extraStars is not lowered: with starCount[0] at 6 and one spare star, a
		// subtraction leaves starCount[0] at 5 and extraStars at 1.
		this.starCount[starZone]--;
		if (this.starCount[starZone] < 0)
		{
			this.starCount[starZone] = 0;
		}
	}

	/// <summary>
	/// Hides the info panel and current text, saves the active character's counts under the key
	/// suffix chosen by tikiCount, then leaves the screen. The values come from the triggers'
	/// starCount, not from this class's starCount array. If tikiCount is not 1 to 3, nothing is
	/// saved, but the screen still leaves.
	/// </summary>
	public void SetPlayerPrefs()
	{
		// infoPanel and activeTxt must both be assigned, because both are deactivated before any
		// saving starts.
		this.infoPanel.SetActiveRecursively(false);
		this.activeTxt.SetActiveRecursively(false);
		switch (this.tikiCount)
		{
		case 1:
			if (PlayerPrefs.HasKey("ppStarPool1"))
			{
				// The pool is saved from starZoneTrigger[0].starCount. The value on the trigger,
				// including a count raised past the pool's array length, is what the next
				// AddStarPool for this character restores.
				PlayerPrefs.SetInt("ppStarPool1", this.starZoneTrigger[0].starCount);
			}
			if (PlayerPrefs.HasKey("ppLineBombEffect1"))
			{
				PlayerPrefs.SetInt("ppLineBombEffect1", this.starZoneTrigger[this.lineBomb].starCount);
			}
			if (PlayerPrefs.HasKey("ppLineBombMana1"))
			{
				PlayerPrefs.SetInt("ppLineBombMana1", this.starZoneTrigger[this.lineBombMana].starCount);
			}
			// Character 1 writes 0 for ColorSwitch and RadiusBomb, matching the zones AddStarPool
			// does not load for it. This differs from ResetPlayerPrefs, which sets effect keys to
			// 1.
			if (PlayerPrefs.HasKey("ppColorSwitchEffect1"))
			{
				PlayerPrefs.SetInt("ppColorSwitchEffect1", 0);
			}
			if (PlayerPrefs.HasKey("ppColorSwitchMana1"))
			{
				PlayerPrefs.SetInt("ppColorSwitchMana1", 0);
			}
			if (PlayerPrefs.HasKey("ppBombBlockEffect1"))
			{
				PlayerPrefs.SetInt("ppBombBlockEffect1", this.starZoneTrigger[this.bombBlock].starCount);
			}
			if (PlayerPrefs.HasKey("ppBombBlockMana1"))
			{
				PlayerPrefs.SetInt("ppBombBlockMana1", this.starZoneTrigger[this.bombBlockMana].starCount);
			}
			if (PlayerPrefs.HasKey("ppSpeedUpEffect1"))
			{
				PlayerPrefs.SetInt("ppSpeedUpEffect1", this.starZoneTrigger[this.speedUp].starCount);
			}
			if (PlayerPrefs.HasKey("ppSpeedUpMana1"))
			{
				PlayerPrefs.SetInt("ppSpeedUpMana1", this.starZoneTrigger[this.speedUpMana].starCount);
			}
			if (PlayerPrefs.HasKey("ppRadiusBombEffect1"))
			{
				PlayerPrefs.SetInt("ppRadiusBombEffect1", 0);
			}
			if (PlayerPrefs.HasKey("ppRadiusBombMana1"))
			{
				PlayerPrefs.SetInt("ppRadiusBombMana1", 0);
			}
			if (PlayerPrefs.HasKey("ppAddSpeed1"))
			{
				PlayerPrefs.SetInt("ppAddSpeed1", this.starZoneTrigger[this.addSpeed].starCount);
			}
			if (PlayerPrefs.HasKey("ppAddClock1"))
			{
				PlayerPrefs.SetInt("ppAddClock1", this.starZoneTrigger[this.addClock].starCount);
			}
			if (PlayerPrefs.HasKey("ppAddScore1"))
			{
				PlayerPrefs.SetInt("ppAddScore1", this.starZoneTrigger[this.addScore].starCount);
			}
			if (PlayerPrefs.HasKey("ppAddStop1"))
			{
				PlayerPrefs.SetInt("ppAddStop1", this.starZoneTrigger[this.addStop].starCount);
			}
			if (PlayerPrefs.HasKey("ppAddGem1"))
			{
				PlayerPrefs.SetInt("ppAddGem1", this.starZoneTrigger[this.addGem].starCount);
			}
			if (PlayerPrefs.HasKey("ppAddNuke1"))
			{
				PlayerPrefs.SetInt("ppAddNuke1", this.starZoneTrigger[this.addNuke].starCount);
			}
			if (PlayerPrefs.HasKey("ppAttBombs1"))
			{
				PlayerPrefs.SetInt("ppAttBombs1", this.starZoneTrigger[this.attBombs].starCount);
			}
			if (PlayerPrefs.HasKey("ppAttCooldown1"))
			{
				PlayerPrefs.SetInt("ppAttCooldown1", this.starZoneTrigger[this.attCoolDown].starCount);
			}
			if (PlayerPrefs.HasKey("ppAttSpeed1"))
			{
				PlayerPrefs.SetInt("ppAttSpeed1", this.starZoneTrigger[this.attSpeed].starCount);
			}
			if (PlayerPrefs.HasKey("ppAttGem1"))
			{
				PlayerPrefs.SetInt("ppAttGem1", this.starZoneTrigger[this.attGem].starCount);
			}
			if (PlayerPrefs.HasKey("ppAttRadius1"))
			{
				PlayerPrefs.SetInt("ppAttRadius1", this.starZoneTrigger[this.attRadius].starCount);
			}
			if (PlayerPrefs.HasKey("ppAttMana1"))
			{
				PlayerPrefs.SetInt("ppAttMana1", this.starZoneTrigger[this.attMana].starCount);
			}
			break;
		case 2:
			// Character 2 saves real counts for LineBomb, ColorSwitch and BombBlock, the three
			// abilities AddStarPool loads for it.
			if (PlayerPrefs.HasKey("ppStarPool2"))
			{
				PlayerPrefs.SetInt("ppStarPool2", this.starZoneTrigger[0].starCount);
			}
			if (PlayerPrefs.HasKey("ppLineBombEffect2"))
			{
				PlayerPrefs.SetInt("ppLineBombEffect2", this.starZoneTrigger[this.lineBomb].starCount);
			}
			if (PlayerPrefs.HasKey("ppLineBombMana2"))
			{
				PlayerPrefs.SetInt("ppLineBombMana2", this.starZoneTrigger[this.lineBombMana].starCount);
			}
			if (PlayerPrefs.HasKey("ppColorSwitchEffect2"))
			{
				PlayerPrefs.SetInt("ppColorSwitchEffect2", this.starZoneTrigger[this.colorSwitch].starCount);
			}
			if (PlayerPrefs.HasKey("ppColorSwitchMana2"))
			{
				PlayerPrefs.SetInt("ppColorSwitchMana2", this.starZoneTrigger[this.colorSwitchMana].starCount);
			}
			if (PlayerPrefs.HasKey("ppBombBlockEffect2"))
			{
				PlayerPrefs.SetInt("ppBombBlockEffect2", this.starZoneTrigger[this.bombBlock].starCount);
			}
			if (PlayerPrefs.HasKey("ppBombBlockMana2"))
			{
				PlayerPrefs.SetInt("ppBombBlockMana2", this.starZoneTrigger[this.bombBlockMana].starCount);
			}
			// Character 2 writes 0 for SpeedUp and RadiusBomb.
			if (PlayerPrefs.HasKey("ppSpeedUpEffect2"))
			{
				PlayerPrefs.SetInt("ppSpeedUpEffect2", 0);
			}
			if (PlayerPrefs.HasKey("ppSpeedUpMana2"))
			{
				PlayerPrefs.SetInt("ppSpeedUpMana2", 0);
			}
			if (PlayerPrefs.HasKey("ppRadiusBombEffect2"))
			{
				PlayerPrefs.SetInt("ppRadiusBombEffect2", 0);
			}
			if (PlayerPrefs.HasKey("ppRadiusBombMana2"))
			{
				PlayerPrefs.SetInt("ppRadiusBombMana2", 0);
			}
			if (PlayerPrefs.HasKey("ppAddSpeed2"))
			{
				PlayerPrefs.SetInt("ppAddSpeed2", this.starZoneTrigger[this.addSpeed].starCount);
			}
			if (PlayerPrefs.HasKey("ppAddClock2"))
			{
				PlayerPrefs.SetInt("ppAddClock2", this.starZoneTrigger[this.addClock].starCount);
			}
			if (PlayerPrefs.HasKey("ppAddScore2"))
			{
				PlayerPrefs.SetInt("ppAddScore2", this.starZoneTrigger[this.addScore].starCount);
			}
			if (PlayerPrefs.HasKey("ppAddStop2"))
			{
				PlayerPrefs.SetInt("ppAddStop2", this.starZoneTrigger[this.addStop].starCount);
			}
			if (PlayerPrefs.HasKey("ppAddGem2"))
			{
				PlayerPrefs.SetInt("ppAddGem2", this.starZoneTrigger[this.addGem].starCount);
			}
			if (PlayerPrefs.HasKey("ppAddNuke2"))
			{
				PlayerPrefs.SetInt("ppAddNuke2", this.starZoneTrigger[this.addNuke].starCount);
			}
			if (PlayerPrefs.HasKey("ppAttBombs2"))
			{
				PlayerPrefs.SetInt("ppAttBombs2", this.starZoneTrigger[this.attBombs].starCount);
			}
			if (PlayerPrefs.HasKey("ppAttCooldown2"))
			{
				PlayerPrefs.SetInt("ppAttCooldown2", this.starZoneTrigger[this.attCoolDown].starCount);
			}
			if (PlayerPrefs.HasKey("ppAttSpeed2"))
			{
				PlayerPrefs.SetInt("ppAttSpeed2", this.starZoneTrigger[this.attSpeed].starCount);
			}
			if (PlayerPrefs.HasKey("ppAttGem2"))
			{
				PlayerPrefs.SetInt("ppAttGem2", this.starZoneTrigger[this.attGem].starCount);
			}
			if (PlayerPrefs.HasKey("ppAttRadius2"))
			{
				PlayerPrefs.SetInt("ppAttRadius2", this.starZoneTrigger[this.attRadius].starCount);
			}
			if (PlayerPrefs.HasKey("ppAttMana2"))
			{
				PlayerPrefs.SetInt("ppAttMana2", this.starZoneTrigger[this.attMana].starCount);
			}
			break;
		case 3:
			// Character 3 saves real counts for ColorSwitch, BombBlock and RadiusBomb, the three
			// abilities AddStarPool loads for it.
			if (PlayerPrefs.HasKey("ppStarPool3"))
			{
				PlayerPrefs.SetInt("ppStarPool3", this.starZoneTrigger[0].starCount);
			}
			// Character 3 writes 0 for LineBomb and SpeedUp.
			if (PlayerPrefs.HasKey("ppLineBombEffect3"))
			{
				PlayerPrefs.SetInt("ppLineBombEffect3", 0);
			}
			if (PlayerPrefs.HasKey("ppLineBombMana3"))
			{
				PlayerPrefs.SetInt("ppLineBombMana3", 0);
			}
			if (PlayerPrefs.HasKey("ppColorSwitchEffect3"))
			{
				PlayerPrefs.SetInt("ppColorSwitchEffect3", this.starZoneTrigger[this.colorSwitch].starCount);
			}
			if (PlayerPrefs.HasKey("ppColorSwitchMana3"))
			{
				PlayerPrefs.SetInt("ppColorSwitchMana3", this.starZoneTrigger[this.colorSwitchMana].starCount);
			}
			if (PlayerPrefs.HasKey("ppBombBlockEffect3"))
			{
				PlayerPrefs.SetInt("ppBombBlockEffect3", this.starZoneTrigger[this.bombBlock].starCount);
			}
			if (PlayerPrefs.HasKey("ppBombBlockMana3"))
			{
				PlayerPrefs.SetInt("ppBombBlockMana3", this.starZoneTrigger[this.bombBlockMana].starCount);
			}
			if (PlayerPrefs.HasKey("ppSpeedUpEffect3"))
			{
				PlayerPrefs.SetInt("ppSpeedUpEffect3", 0);
			}
			if (PlayerPrefs.HasKey("ppSpeedUpMana3"))
			{
				PlayerPrefs.SetInt("ppSpeedUpMana3", 0);
			}
			if (PlayerPrefs.HasKey("ppRadiusBombEffect3"))
			{
				PlayerPrefs.SetInt("ppRadiusBombEffect3", this.starZoneTrigger[this.radiusBomb].starCount);
			}
			if (PlayerPrefs.HasKey("ppRadiusBombMana3"))
			{
				PlayerPrefs.SetInt("ppRadiusBombMana3", this.starZoneTrigger[this.radiusBombMana].starCount);
			}
			// The six add-on zones and six attribute zones are saved for each character from the
			// triggers at the shared indices, so they hold whatever the currently loaded character
			// left there.
			if (PlayerPrefs.HasKey("ppAddSpeed3"))
			{
				PlayerPrefs.SetInt("ppAddSpeed3", this.starZoneTrigger[this.addSpeed].starCount);
			}
			if (PlayerPrefs.HasKey("ppAddClock3"))
			{
				PlayerPrefs.SetInt("ppAddClock3", this.starZoneTrigger[this.addClock].starCount);
			}
			if (PlayerPrefs.HasKey("ppAddScore3"))
			{
				PlayerPrefs.SetInt("ppAddScore3", this.starZoneTrigger[this.addScore].starCount);
			}
			if (PlayerPrefs.HasKey("ppAddStop3"))
			{
				PlayerPrefs.SetInt("ppAddStop3", this.starZoneTrigger[this.addStop].starCount);
			}
			if (PlayerPrefs.HasKey("ppAddGem3"))
			{
				PlayerPrefs.SetInt("ppAddGem3", this.starZoneTrigger[this.addGem].starCount);
			}
			if (PlayerPrefs.HasKey("ppAddNuke3"))
			{
				PlayerPrefs.SetInt("ppAddNuke3", this.starZoneTrigger[this.addNuke].starCount);
			}
			if (PlayerPrefs.HasKey("ppAttBombs3"))
			{
				PlayerPrefs.SetInt("ppAttBombs3", this.starZoneTrigger[this.attBombs].starCount);
			}
			if (PlayerPrefs.HasKey("ppAttCooldown3"))
			{
				PlayerPrefs.SetInt("ppAttCooldown3", this.starZoneTrigger[this.attCoolDown].starCount);
			}
			if (PlayerPrefs.HasKey("ppAttSpeed3"))
			{
				PlayerPrefs.SetInt("ppAttSpeed3", this.starZoneTrigger[this.attSpeed].starCount);
			}
			if (PlayerPrefs.HasKey("ppAttGem3"))
			{
				PlayerPrefs.SetInt("ppAttGem3", this.starZoneTrigger[this.attGem].starCount);
			}
			if (PlayerPrefs.HasKey("ppAttRadius3"))
			{
				PlayerPrefs.SetInt("ppAttRadius3", this.starZoneTrigger[this.attRadius].starCount);
			}
			if (PlayerPrefs.HasKey("ppAttMana3"))
			{
				PlayerPrefs.SetInt("ppAttMana3", this.starZoneTrigger[this.attMana].starCount);
			}
			break;
		}
		// Saving must finish before the message is sent, because both targets move away from this
		// screen.
		if (this.levelComplete)
		{
			// SendMessage calls the named method on every script attached to GUICam's GameObject,
			// and with the default options Unity logs an error if none has it. When levelComplete
			// is true, this sends LoadNextLevel and returns. When it is false, control falls
			// through to GameoverReturn.
			this.GUICam.SendMessage("LoadNextLevel");
			return;
		}
		this.GUICam.SendMessage("GameoverReturn");
	}

	public void GetPlayerPrefs()
	{
	}

	public void Text1()
	{
		// Unlike the tab methods, this hides whatever text is active and shows only abilitiesTxt,
		// without showing any source panel again.
		this.activeTxt.SetActiveRecursively(false);
		this.abilitiesTxt.SetActiveRecursively(true);
		// Vector3 is a struct, so activePos receives a copy of the position. Setting its y to
		// txtPosition changes only that copy, not where abilitiesTxt sits.
		this.activePos = this.abilitiesTxt.transform.position;
		this.activePos.y = txtPosition;
		this.activeTxt = this.abilitiesTxt;
	}

	public Material starGrey;

	public Material starOpen;

	private Vector3 activePos;

	/// <summary>
	/// ResetPlayerPrefs writes this one value to each of its trial star keys, for every difficulty.
	/// </summary>
	public int trialStarsEmpty;

	/// <summary>
	/// This single array reference is written to the three trial score keys on reset.
	/// </summary>
	public int[] trialScoresEmpty;

	/// <summary>
	/// This array is written to the three ppHighScores keys on reset.
	/// </summary>
	public int[] highScoresEmpty;

	/// <summary>
	/// SetPlayerPrefs sends this object either LoadNextLevel or GameoverReturn, depending on
	/// levelComplete.
	/// </summary>
	public GameObject GUICam;

	/// <summary>
	/// This is the single text object treated as being on screen. Every tab method, ButtonN, Text1
	/// and SetPlayerPrefs deactivates it first, so it must refer to an object before any of them
	/// runs. OnEnable sets it to abilitiesTxt when that field is assigned.
	/// </summary>
	public GameObject activeTxt;

	public GameObject abilitiesTxt;

	public GameObject attributesTxt;

	public GameObject addonsTxt;

	public GameObject infoPanel;

	/// <summary>
	/// These arrays are indexed by zone, like starZonesUnlocked. OnEnable sets buttonIcons[i] to
	/// buttonOn[i] or buttonOff[i] for each zone it visits that has a trigger, and it does not read
	/// entry 0.
	/// </summary>
	public Renderer[] buttonIcons;

	public Material[] buttonOn;

	public Material[] buttonOff;

	/// <summary>
	/// These are the detail texts for zone 1, one for each star count from 0 to 5. Button1 shows
	/// the entry that matches starCount[1]. Each txt_N field below has the same layout of six
	/// entries indexed by count.
	/// </summary>
	public GameObject[] txt_1;

	public GameObject[] txt_2;

	public GameObject[] txt_3;

	public GameObject[] txt_4;

	public GameObject[] txt_5;

	public GameObject[] txt_6;

	public GameObject[] txt_7;

	public GameObject[] txt_8;

	public GameObject[] txt_9;

	public GameObject[] txt_10;

	public GameObject[] txt_11;

	public GameObject[] txt_12;

	public GameObject[] txt_13;

	public GameObject[] txt_14;

	public GameObject[] txt_15;

	public GameObject[] txt_16;

	public GameObject[] txt_17;

	public GameObject[] txt_18;

	public GameObject[] txt_19;

	public GameObject[] txt_20;

	public GameObject[] txt_21;

	public GameObject[] txt_22;

	/// <summary>
	/// This is the y position given to activePos in Text1.
	/// </summary>
	public float txtPosition = 92.40927f;

	/// <summary>
	/// Index 0 is the shared pool and the other indices are upgrade zones. The ability, add-on and
	/// attribute fields below hold indices into this array. Only OnEnable checks its entries for
	/// null; UnlockStarZone, AddStar, AddStarPool, AddStarN and SetPlayerPrefs index it directly.
	/// </summary>
	public StarZoneTrigger[] starZoneTrigger;

	/// <summary>
	/// One entry per zone. -1 means locked, and any other value is the unlock count. Index 0 is not
	/// used for unlocks.
	/// </summary>
	public int[] starZonesUnlocked;

	/// <summary>
	/// When the unlock key exists, ResetPlayerPrefs writes this array over the saved unlock array.
	/// OnEnable reads it back on the next enable, so its length then sets how many zones are
	/// visited.
	/// </summary>
	public int[] unlockedReset;

	/// <summary>
	/// Stars added per zone on this screen. Index 0 is the shared pool; the other indices are
	/// upgrade zones used by AddStar and the ButtonN text lookups.
	/// </summary>
	public int[] starCount;

	/// <summary>
	/// These are the empty level status arrays for ppLevelStatus, ppLevelStatus2 and
	/// ppLevelStatus3, one per key, used by ResetPlayerPrefs.
	/// </summary>
	public int[] lvlStatusEmpty;

	public int[] lvlStatus2Empty;

	public int[] lvlStatus3Empty;

	public int starPool;

	/// <summary>
	/// Selects the character, 1 to 3, whose keys AddStarPool loaded and SetPlayerPrefs writes.
	/// </summary>
	public int tikiCount;

	/// <summary>
	/// lineBomb through attMana are indices into starZoneTrigger used by AddStarPool and
	/// SetPlayerPrefs. Each ability has an effect zone and a separate Mana zone, and every one of
	/// these fields must be a valid index.
	/// </summary>
	public int lineBomb;

	public int lineBombMana;

	public int colorSwitch;

	public int colorSwitchMana;

	public int bombBlock;

	public int bombBlockMana;

	public int speedUp;

	public int speedUpMana;

	public int radiusBomb;

	public int radiusBombMana;

	public int addSpeed;

	public int addClock;

	public int addScore;

	public int addStop;

	public int addGem;

	public int addNuke;

	public int attBombs;

	public int attCoolDown;

	public int attSpeed;

	public int attGem;

	public int attRadius;

	public int attMana;

	/// <summary>
	/// Stars added to the pool beyond its capacity. It is never negative.
	/// </summary>
	public int extraStars;

	/// <summary>
	/// The counter object for spare pool stars, which setExtraTextEnabled shows and hides.
	/// </summary>
	public GameObject extra;

	/// <summary>
	/// The counter text, which takeExtraStar and setExtraTextEnabled rewrite with the current
	/// extraStars value.
	/// </summary>
	public SpriteText extraTxt;

	public bool extraIsHidden;

	/// <summary>
	/// Chooses which message SetPlayerPrefs sends to GUICam when the screen is left.
	/// </summary>
	public bool levelComplete;

	/// <summary>
	/// The list arrays have 10 entries each, the same length as the defaults assigned to them on
	/// reset.
	/// </summary>
	public int[] listTimeAttackHighScores = new int[10];

	/// <summary>
	/// When its key exists, ResetPlayerPrefs replaces this with the reference to
	/// defaultSurvivalHighScores. After that, both names share one array.
	/// </summary>
	public int[] listSurvivalAttackHighScores = new int[10];

	public int[] listCrunchTimeAttackHighScores = new int[10];

	/// <summary>
	/// Awake and ResetPlayerPrefs write these default lists. Unity replaces field initializers with
	/// serialized data on load, so their contents are whatever the inspector holds.
	/// </summary>
	public int[] defaultTimeAttackHighScores = new int[10];

	public int[] defaultSurvivalHighScores = new int[10];

	public int[] defaultCrunchHighScores = new int[10];
}
