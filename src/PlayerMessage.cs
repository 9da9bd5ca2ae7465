using UnityEngine;

[System.Serializable]
public class PlayerMessage : MonoBehaviour {
	
	#region Internal Hidden Variables
    /// <summary>
    /// No code reads or changes this count.
    /// </summary>
    public int messageCount;
	#endregion
	
	#region Object Attachments
	#endregion
	
	#region Public and Hidden variables
	#endregion 
	
	// Update is called once per frame
	void Update () {
	
	}
}
