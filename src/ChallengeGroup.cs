/*
 * Holds inspector-assigned references for one challenge group: a renderer, open buttons, message
 * objects and UI select and deselect controls. It contains no logic.
 */
using UnityEngine;

[System.Serializable]
public class ChallengeGroup : MonoBehaviour
{
	public MeshRenderer tiki;
	public GameObject[]	openButtons;
	public GameObject[] messParent;
	public GameObject[] messChallenge;

	public GameObject messActions;
	public GameObject messAdj;
	public GameObject messControls;
	public GameObject messGems;
	public GameObject messPushPull;
	public GameObject messSunBlast;
	public UIButton[] buttons;
	public UISelectObject[] selectButtons;
	public UISelectObject[] deselectButtons;

}
