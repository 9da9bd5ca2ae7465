using UnityEngine;

/// <summary>
/// The three playable characters of the challenge briefing, as one prefab. ChallengeDiffMess
/// instantiates it and shows the one the player chose.
/// </summary>
public class CharactersPrefab : MonoBehaviour
{
	public GameObject ku;
	public GameObject kane;
	public GameObject lono;
}
