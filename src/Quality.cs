/*
 * On devices reporting under 1500 MB of system memory, Awake switches to the quality level named
 * Fastest, if that name exists.
 */
using UnityEngine;

public class Quality : MonoBehaviour {

	public string[] names;
	
	
	void Awake()
	{
		names = QualitySettings.names;
		
		if(SystemInfo.systemMemorySize < 1500)
		{
			for(int i=0; i<names.Length; i++)
			{
				if(names[i].Equals("Fastest"))
				{
					QualitySettings.SetQualityLevel (i, true);
				}
			}
		}
	}
}
