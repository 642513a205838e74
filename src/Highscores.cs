/*
 * Keeps a ten-entry table of names and scores sorted from highest to lowest and prints it as two
 * newline-separated columns. AddScore does not refresh the display, so UpdateBoard must be called
 * afterwards.
 */
using UnityEngine;

[System.Serializable]
public class Highscores : MonoBehaviour {
    public GUIText highScoreBoard_scores;
    public GUIText highScoreBoard_names;
    public string[] names;
    public int[] highscores;

    public Highscores() {
        names = new string[]{"NAM", "NAM", "NAM", "NAM", "NAM", "NAM", "NAM", "NAM", "NAM", "NAM"};
        highscores = new int[10];
    }

	public virtual void Start () {
		UpdateBoard();
	}

    public virtual bool IsHighscore (int score) {
		// Compares against the last, lowest entry; an equal score does not qualify.
		if (score > highscores[9])
			return true;
		else
			return false;
    }

    public virtual void AddScore (string name, int score) {
		int _tempScore = 0;
		string _tempName = null;
		for (var i = 0; i < 10; i++)
		{
			// Inserts at the first strictly lower entry and shifts the rest down one, dropping the
			// old tenth; adding 40 to 50,30 puts it second and moves 30 third. Setting i to 10
			// stops the outer loop.
			if (score > highscores[i])
			{
				_tempName = names[i];
				names[i] = name;
				_tempScore = highscores[i];
				highscores[i] = score;
				for (var j = i + 1; j < 10; j++)
				{
					var _oldScore = highscores[j];
					var _oldName = names[j];
					names[j] = _tempName;
					highscores[j] = _tempScore;
					_tempName = _oldName;
					_tempScore = _oldScore;
				}
				i = 10;
			}
		}
    }

    public virtual void UpdateBoard () {
		string _tempScore = null;
		string _tempName = null;
		for (var i = 0; i < 10; i++)
		{
			_tempScore+=highscores[i] + "\n";
			_tempName+=names[i] + "\n";
		}
		highScoreBoard_scores.text = _tempScore;
		highScoreBoard_names.text = _tempName;
    }
}
