/*
 * Holds the run's state: static fields that the other scripts read, plus per-object flags such as
 * gameNotStarted, which PlayerController checks before moving. Awake resets the run's statics and
 * loads the options and ten highscore slots from PlayerPrefs. Start then plays the music and, if
 * RestartGame set its static flag before reloading the level, begins a run at once. StartGame
 * unpauses both spawners, pausing works through Time.timeScale, and SaveData writes back either
 * the options or the highscores.
 */
using UnityEngine;

// One in the scene: the run's state, the options and the highscores, saved through PlayerPrefs.
[System.Serializable]
public class GameController : MonoBehaviour
{
	public static bool playSFX;
	public static bool playMusic;
	public static float sensivity;
	public static int currentLevel;
	public static float difficulty;
	// Set by RestartGame so that the reloaded scene starts its run at once.
	static bool restartOnLoad;
	
	public bool gameNotStarted = true;
	public bool gameIsPaused;
	public bool gotHighscore;
	public string playerName = "";
	
	public PlayerController playerController;
	public Highscores highscores;
	public ObstacleSpawner obstacleSpawner;
	public PowerUpSpawner powerUpSpawner;
	public AudioSource music;
	
	// Runs before any Start, so the saved options and highscores are in place when they are read.
	public virtual void Awake()
	{
		currentLevel = 0;
		difficulty = 0;
		PlayerController.playerGlobalSpeed = 1;
		ObstacleSpawner.globalObstacleCount = 0;
		Time.timeScale = 1;
		
		playMusic = PlayerPrefs.GetInt("playMusic", 1) == 1;
		playSFX   = PlayerPrefs.GetInt("playSFX", 1) == 1;
		sensivity = PlayerPrefs.GetFloat("sensivity", 5);
		// Each of the ten slots keeps the value already in the Highscores arrays when PlayerPrefs
		// has no key for it.
		for(int i = 0; i < 10; i++)
		{
			highscores.names[i]      = PlayerPrefs.GetString("highscoreName" + i, highscores.names[i]);
			highscores.highscores[i] = PlayerPrefs.GetInt("highscore" + i, highscores.highscores[i]);
		}
		highscores.UpdateBoard();
	}
	
	public virtual void Start()
	{
		music.mute = !playMusic;
		music.Play();
		if(restartOnLoad)
		{
			// Cleared first, so a later reload by BackToMainMenu lands on the menu with the run
			// unstarted.
			restartOnLoad = false;
			StartGame();
		}
	}
	
	public virtual void Update()
	{
		music.mute = !playMusic;
	}
	
	public virtual void StartGame()
	{
		gameNotStarted = false;
		obstacleSpawner.pauseSpawning = false;
		powerUpSpawner.pauseSpawning = false;
	}
	
	public virtual void PauseGame()
	{
		Time.timeScale = 0;
		gameIsPaused = true;
	}
	
	public virtual void ResumeGame()
	{
		Time.timeScale = 1;
		gameIsPaused = false;
	}
	
	public virtual void BackToMainMenu()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public virtual void RestartGame()
	{
		restartOnLoad = true;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public virtual void AddHighscore()
	{
		// The distance is rounded up, so 12.3 is stored as 13.
		highscores.AddScore(playerName, (int)Mathf.Ceil(playerController.playerCurrentDistance));
		highscores.UpdateBoard();
		SaveData("Highscores");
	}
	
	public virtual void SaveData(string what)
	{
		// Any other string writes nothing.
		if(what == "Options")
		{
			PlayerPrefs.SetInt("playMusic", playMusic ? 1 : 0);
			PlayerPrefs.SetInt("playSFX", playSFX ? 1 : 0);
			PlayerPrefs.SetFloat("sensivity", sensivity);
		}
		else if(what == "Highscores")
		{
			for(int i = 0; i < 10; i++)
			{
				PlayerPrefs.SetString("highscoreName" + i, highscores.names[i]);
				PlayerPrefs.SetInt("highscore" + i, highscores.highscores[i]);
			}
		}
	}
}
