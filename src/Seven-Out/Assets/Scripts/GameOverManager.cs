/*
 * Drives the end-of-game panel. GameEnded writes score, sevens and high score into the texts and
 * shows the panel. PlayAgain or ToMainMenu then restart or reset the game through GameManager and
 * hide it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverManager : HUD
{
    public static GameOverManager Instance;

    public Text myScoreText;

    public Text mySevensText;

    public Text myHighScore;

    public override void Init()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    public void GameStarted()
    {
        // Clears all three texts to 0 and hides the panel, so figures from an earlier round never
        // show.
        myScoreText.text = (0).ToString();
        mySevensText.text = (0).ToString();
        myHighScore.text = (0).ToString();

        gameObject.SetActive(false);
    }

    public void GameEnded(int score, int sevens, int highScore)
    {
        myScoreText.text = score.ToString();
        mySevensText.text = sevens.ToString();
        myHighScore.text = highScore.ToString();

        gameObject.SetActive(true);
    }

    public void PlayAgain()
    {
        GameManager.Instance.StarGame();
        gameObject.SetActive(false);
    }

    public void ToMainMenu()
    {
        SevenOutManager.Instance.PlayClickSound();
        GameManager.Instance.ResetGame();
        MenuManager.Instance.OpenMainMenu();
        gameObject.SetActive(false);
    }
}
