/*
 * Screens the game can show, from menus to in-game playing or paused.
 */
using UnityEngine;

[System.Serializable]
public enum GameScreen
{
	MAIN_MENU       = 0,
	OPTIONS         = 1, 
	HIGHSCORES      = 2,
	CREDITS         = 3,
	IN_GAME_PLAYING = 4,
	IN_GAME_PAUSED  = 5
}
