/*
 * At start, only the first trial screen stays shown: the second, third and story stage objects are
 * hidden, and HideStart hides just the second and third.
 */
using UnityEngine;

[System.Serializable]
public class Trial_menu_button_control : MonoBehaviour
{
	public GameObject trial01;
	public GameObject trial02;
	public GameObject trial03;
	
	public int screenCheck = 0;		// 0 is the trial 1 screen, 1 is trial 2, 2 is trial 3
	
	public GameObject storyStage;
	
	public virtual void Start()
	{
		trial02.SetActiveRecursively(false);
		trial03.SetActiveRecursively(false);
		storyStage.SetActiveRecursively(false);
	}
	
	public virtual void HideStart()
	{
		trial02.SetActiveRecursively(false);
		trial03.SetActiveRecursively(false);
	}
	
	public virtual void Main()
	{
	}
}
