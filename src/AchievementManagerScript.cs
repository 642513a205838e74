/*
 * Records achievements as one-shot flags: Traveled500km prints its message on the first call and
 * ignores every later call.
 */
using UnityEngine;


// Gestione centralizzata degli achievements. 
[System.Serializable()]
public class AchievementManagerScript : MonoBehaviour {
	
	bool traveled500km = false;
	
	public void Traveled500km()
	{
		if(!traveled500km)
		{
			print ("achievement traveled500km");
			traveled500km = true;
		}
	}
	
}


[System.Serializable()]
public class Achievement
{
	public string achievementName;
	public int achievementIndex;
}
