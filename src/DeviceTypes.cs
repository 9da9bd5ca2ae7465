/*
 * At startup, scores the device's CPU count, RAM and graphics memory. It then sets a quality level
 * and a matching sceneManager.deviceNum, and keeps this object across scene loads.
 */
using UnityEngine;

[System.Serializable]
public class DeviceTypes : MonoBehaviour
{
	public bool				devBuild;
	public string 			deviceType;
	public SceneManager 	sceneManager;

	public void Start ()
	{
		string OS = SystemInfo.operatingSystem;
		int cpu = SystemInfo.processorCount;
		int ram = SystemInfo.systemMemorySize;
		int gpu_ram = SystemInfo.graphicsMemorySize;

		int score = 0;

		DontDestroyOnLoad (gameObject);

			//Fastest->Fast->Simple->Good->Beautiful->Fantastic
			
			//CPU stats
			if (cpu < 2)
				score = score - 2;
			else if (cpu > 2)
				score = score + 2;
			
			//RAM stats
			if (ram < 1000)
				score--;
			else if (ram > 2000)
				score++;
			
			//GPU stats
			if (gpu_ram > 500)
				score++;
			
			//Apply the above stats
			if (score > 1)
			{
				// The score ranges from -3 to 4. For example, 4 cores and 1500 MB give 2, which
				// picks Fantastic; 1 core and 512 MB give -3, which picks Fastest.
				sceneManager.deviceNum = 4;
				QualitySettings.currentLevel = QualityLevel.Fantastic;
			}
			else if (score < -1)
			{
				sceneManager.deviceNum = 1;
				QualitySettings.currentLevel = QualityLevel.Fastest;
			}
			else
			{
				sceneManager.deviceNum = 2;
				QualitySettings.currentLevel = QualityLevel.Good;
			}

	}

}
