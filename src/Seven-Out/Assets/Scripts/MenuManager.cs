using UnityEngine;
using System.Collections;
using UnityEngine.Audio;
using UnityEngine.UI;

public class MenuManager : HUD
{
    public static MenuManager Instance;

    public Button[] allMenuButtons;

    public GameObject gameStats;
    public GameObject gameLabel;

    public Text currentScoreText;
    public Text bestScoreText;

    private AudioMixer myAudioMixer;
    private int soundButtonIndex = 0;

    private bool isDoubleTapStared = false;

    private PreGameStats preGameStats;
    private float timeInMenu;

    public override void Init()
    {
        Instance = this;
        myAudioMixer = SevenOutManager.Instance.GameAudioMixer;
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(!isDoubleTapStared)
                StartCoroutine("DoubleTapToExit");
        }

        timeInMenu += Time.unscaledDeltaTime;
    }

    IEnumerator DoubleTapToExit()
    {
        isDoubleTapStared = true;
        yield return null;

        float doubleTapTime = 0.3f;
        while(doubleTapTime > 0)
        {
            doubleTapTime -= Time.unscaledDeltaTime;

            if(Input.GetKeyDown(KeyCode.Escape))
            {
                #if UNITY_EDITOR
                UnityEditor.EditorApplication.isPlaying = false;
                #else
                Application.Quit();
                #endif
            }
            yield return null;
        }
        isDoubleTapStared = false;
    }

    private void PlayGame()
    {
        SendStats();

        SevenOutManager.Instance.PlayClickSound();
        GameManager.Instance.StarGame();
        gameObject.SetActive(false);
    }

    public void StartNewGame()
    {
        SevenOutManager.Instance.PlayClickSound();
        GameManager.Instance.StarGame();
        gameObject.SetActive(false);
    }

    private void SendStats()
    {
        preGameStats.isSoundOn = PlayerPrefs.GetInt("sound") == 1 ? true : false;
        preGameStats.TimeSpentInMenu = timeInMenu;

        GameStatistics.SendPreGameInfo(preGameStats);
    }

    public void PauseGame()
    {
        currentScoreText.text = GameManager.Instance.GetCurrentScore.ToString();
        bestScoreText.text = DataManager.GetGameData().Highscore.ToString();

        TurnToPauseMenu();
    }

    public void ResumeGame()
    {
        SevenOutManager.Instance.ResumeGame();
    }

    public void SetSounds()
    {
        int soundState = PlayerPrefs.GetInt("sound");

        switch(soundState)
        {
            case 0:
                    myAudioMixer.SetFloat("Volume", 0);
                    PlayerPrefs.SetInt("sound", 1);
                    allMenuButtons[soundButtonIndex].GetComponentInChildren<Text>().text = "Turn Sound Off";
                    SevenOutManager.Instance.PlayToggleOn();
                break;
            case 1:
                    myAudioMixer.SetFloat("Volume", -80);
                    PlayerPrefs.SetInt("sound", 0);
                    allMenuButtons[soundButtonIndex].GetComponentInChildren<Text>().text = "Turn Sound On";
                    SevenOutManager.Instance.PlayToggleOff();
                break;
        }
    }

    public void OpenAchievements()
    {
        SevenOutManager.Instance.PlayClickSound();
        ProgressManager.OpenAchievements();
        preGameStats.AchievementsClicked += 1;
    }

    public void OpenLeaderBoards()
    {
        SevenOutManager.Instance.PlayClickSound();
        ProgressManager.OpenLeaderboards();
        preGameStats.LeaderboardsClicked += 1;
    }

    public void OpenMainMenu()
    {
        isDoubleTapStared = false;
        for(int i = 0; i < allMenuButtons.Length; i++)
        {
            allMenuButtons[i].onClick.RemoveAllListeners();

            switch(i)
            {
                case 0:
                        allMenuButtons[i].onClick.AddListener(()=> PlayGame());
                        allMenuButtons[i].GetComponentInChildren<Text>().text = "Play";
                    break;
                case 1:
                        allMenuButtons[i].onClick.AddListener(()=> SetSounds());

                        if(PlayerPrefs.GetInt("sound") == 0)
                        {
                            myAudioMixer.SetFloat("Volume", -80);
                            allMenuButtons[i].GetComponentInChildren<Text>().text = "Turn Sound On";
                        }else
                        {
                            myAudioMixer.SetFloat("Volume", 0);
                            allMenuButtons[i].GetComponentInChildren<Text>().text = "Turn Sound Off";
                        }

                        soundButtonIndex = i;
                    break;
                case 2:
                        allMenuButtons[i].onClick.AddListener(()=> OpenAchievements());
                        allMenuButtons[i].GetComponentInChildren<Text>().text = "Achievements";
                    break;
                case 3:
                        allMenuButtons[i].onClick.AddListener(()=> OpenLeaderBoards());
                        allMenuButtons[i].GetComponentInChildren<Text>().text = "Leaderboards";
                    break;
            }
        }
        
        gameStats.SetActive(false);
        gameLabel.SetActive(true);
        transform.localScale = Vector2.one;
        gameObject.SetActive(true);

        preGameStats = new PreGameStats();
        timeInMenu = 0;
    }

    private void TurnToPauseMenu()
    {
        isDoubleTapStared = false;
        for(int i = 0; i < allMenuButtons.Length; i++)
        {
            allMenuButtons[i].onClick.RemoveAllListeners();
            
            switch(i)
            {
                case 0:
                        allMenuButtons[i].onClick.AddListener(()=> ResumeGame());
                        allMenuButtons[i].GetComponentInChildren<Text>().text = "Resume";
                    break;
                case 1:
                        allMenuButtons[i].onClick.AddListener(()=> StartNewGame());
                        allMenuButtons[i].GetComponentInChildren<Text>().text = "Start New Game";
                    break;
                case 2:
                        allMenuButtons[i].onClick.AddListener(()=> SetSounds());

                        if(PlayerPrefs.GetInt("sound") == 0)
                        {
                            myAudioMixer.SetFloat("Volume", -80);
                            allMenuButtons[i].GetComponentInChildren<Text>().text = "Turn Sound On";
                        }else
                        {
                            myAudioMixer.SetFloat("Volume", 0);
                            allMenuButtons[i].GetComponentInChildren<Text>().text = "Turn Sound Off";
                        }

                        soundButtonIndex = i;
                    break;
                case 3:
                        allMenuButtons[i].onClick.AddListener(()=> ReturnToMenu());
                        allMenuButtons[i].GetComponentInChildren<Text>().text = "Return To Main Menu";
                    break;
            }
        }

        gameStats.SetActive(true);
        gameLabel.SetActive(false);
        gameObject.SetActive(true);
    }

    private void ReturnToMenu()
    {
        SevenOutManager.Instance.PlayClickSound();
        OpenMainMenu();
    }

    void OnApplicationQuit()
    {
        StopAllCoroutines();
    }
}
