/*
 * Spawns a weighted-random power-up prefab at a random x/y point on the spawner's z plane. The
 * first spawn comes after one second, then one follows every powerUpSpawnFrequency seconds.
 */
using UnityEngine;

[System.Serializable]
public class PowerUpSpawner : MonoBehaviour 
{
	public GameObject[] powerUpPrefabs;
	public float[] powerUpChances;
	
	public float    powerUpSpawnFrequency = 2.0f;
	public bool     pauseSpawning;
	public float delay;
	
	public virtual void Start() 
	{
		delay = 1;
	}
	
	public virtual void Update () 
	{
		if(delay <= 0) 
		{
			delay = powerUpSpawnFrequency;
			
			// While paused, the timer still resets, so spawning resumes on the next interval.
			if(!pauseSpawning) SpawnPowerUp();
		}
		else
			delay -= Time.deltaTime;
	}
	
	public virtual void SpawnPowerUp() 
	{
		Instantiate(RandomPowerUpPrefab(), RandomPowerUpPosition(), transform.rotation);
	}
	
	public virtual Vector3 RandomPowerUpPosition() 
	{
		// x is in the range -8 to 8 and y in the range -5 to 5.
		return new Vector3(Random.value * 16 - 8, Random.value * 10 - 5, transform.position.z);
	}
	
	public virtual GameObject RandomPowerUpPrefab() 
	{		
		GameObject prefabToReturn = null;
		float powerUpTotalChances = 0;
		
		foreach(float f in powerUpChances) 
			powerUpTotalChances += f;
		
		// This is a roulette pick. With chances {1, 3} and a chance value of 2.5, index 0 is
		// skipped and the value becomes 1.5, which then falls under index 1.
		float chance = Random.value * powerUpTotalChances;
		
		for(int i = 0; i < powerUpChances.Length; i++) 
		{
			if(chance < powerUpChances[i]) 
			{
				prefabToReturn = powerUpPrefabs[i];
				break;
			}
			else 
				chance -= powerUpChances[i];
		}
		
		return prefabToReturn;
	}
}
