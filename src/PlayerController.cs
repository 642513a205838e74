using UnityEngine;

// The ship, on the object named and tagged "Player": it steers, counts the distance that is the
// score, takes the hits and the pickups, and opens the galaxy portal.
[System.Serializable]
public class PlayerController : MonoBehaviour
{
	public static float playerGlobalSpeed = 1;
	
	public GameController gameController;
	public AchievementManagerScript achievementManager;
	public GameObject galaxyPortal;
	public ObstacleSpawner obstacleSpawner;
	public PowerUpSpawner powerUpSpawner;
	public GUIText scored;
	
	public bool isAlive = true;
	public int playerHealth = 3;
	public bool haloProtection;
	public int haloExtraProtection;
	public int activeWormholes;
	public float playerCurrentDistance;
	float nextGalaxyDistance = 1000;
	
	public virtual void Update()
	{
		if(gameController.gameNotStarted || !isAlive) return;
		
		// The play area is the one that the spawners fill: x from -8 to 8, y from -5 to 5.
		transform.Translate(new Vector3(Input.acceleration.x, Input.acceleration.y, 0) * GameController.sensivity * Time.deltaTime);
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8, 8), Mathf.Clamp(transform.position.y, -5, 5), transform.position.z);
		
		playerCurrentDistance += 10 * playerGlobalSpeed * (1 + activeWormholes) * Time.deltaTime;
		GameController.difficulty = playerCurrentDistance / 100;
		playerGlobalSpeed = 1 + GameController.difficulty / 10;
		
		if(playerCurrentDistance >= 500) achievementManager.Traveled500km();
		
		// The portal swaps to skyboxes[currentLevel], so it opens only while one is left.
		if(playerCurrentDistance >= nextGalaxyDistance && GameController.currentLevel < galaxyPortal.GetComponent<GalaxyPortalFade>().skyboxes.Length)
		{
			nextGalaxyDistance += 1000;
			obstacleSpawner.pauseSpawning = true;
			powerUpSpawner.pauseSpawning = true;
			Instantiate(galaxyPortal, Vector3.zero, Quaternion.identity);
		}
	}
	
	// A hit spends an extra halo first, then the halo, then health.
	public virtual void MeteorImpact(Vector3 point)
	{
		if(haloExtraProtection > 0) haloExtraProtection--;
		else if(haloProtection) haloProtection = false;
		else playerHealth--;
		
		if(playerHealth == 0)
		{
			isAlive = false;
			gameController.gotHighscore = gameController.highscores.IsHighscore((int)Mathf.Ceil(playerCurrentDistance));
		}
	}
	
	public virtual void HitWallGlass()
	{
		MeteorImpact(transform.position);
	}
	
	public virtual void GetHalo()
	{
		haloProtection = true;
	}
	
	public virtual void GetPowerHalo()
	{
		haloProtection = true;
		haloExtraProtection = Mathf.Clamp(haloExtraProtection + 1, 0, 3);
	}
	
	public virtual void GetSpaceGem()
	{
		GivePoints(100);
	}
	
	public virtual void GetSpacePyramid()
	{
		GivePoints(500);
	}
	
	public virtual void GetFallingStar()
	{
		playerHealth = Mathf.Clamp(playerHealth + 1, 0, 3);
	}
	
	public virtual void GivePoints(float points)
	{
		playerCurrentDistance += points;
		scored.text = "+" + points;
	}
	
	public virtual void EnterWormhole()
	{
		activeWormholes = Mathf.Clamp(activeWormholes + 1, 0, 6);
	}
	
	public virtual void Enter5XWormhole()
	{
		activeWormholes = Mathf.Clamp(activeWormholes + 5, 0, 6);
	}
	
	public virtual void EnterNegativeWormhole()
	{
		activeWormholes = Mathf.Clamp(activeWormholes - 1, 0, 6);
	}
}
