using UnityEngine;

/// <summary>
/// The challenge high-score screen, moved between its panels by ScreenMover.
/// </summary>
public class HighScoreManager : MonoBehaviour
{
	public void Text1() { }
	public void Text2() { }
	public void Text3() { }
	public void Text4() { }
	public void StartButtonOn() { }
	public void InGame() { }
	public void AbilitiesToAttributes() { }
	public void AttributesToAbilities() { }
	public void AttributesToAddons() { }
	public void AddonsToAttributes() { }
	public void ToTikiCrunch() { }
	public void FromTikiCrunch() { }
}
