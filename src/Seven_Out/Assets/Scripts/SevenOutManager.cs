/*
 * Boots the game scene and plays its shared sounds and screen transitions. Awake sets the
 * singleton, activates Google Play Games, loads the clips from Resources, creates the save file if
 * absent and initializes every listed HUD. It then picks the first screen: a new game while the
 * tutorial is unfinished, the saved game when an unfinished-game file exists, otherwise the main
 * menu. Pause and resume animate GameManager's and MenuManager's scales with input disabled until
 * they end, and ClearUnfinishedGame deletes the snapshot file.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using GooglePlayGames;

public class SevenOutManager : MonoBehaviour
{
	public static SevenOutManager Instance;

	public CanvasGroup screenFade;
	public AudioSource musicAudioSource;
	public AudioSource sfxAudioSource;
	public AudioClip[] numberSwaps;
	public EventSystem inputSystem;
	private AudioMixer gameAudioMixer;
	public AudioMixer GameAudioMixer
	{
		get
		{
			// Loaded from Resources on first access and cached.
			if (gameAudioMixer == null)
			{
				gameAudioMixer = Resources.Load("GameAudioMixer", typeof(AudioMixer)) as AudioMixer;
			}
			return gameAudioMixer;
		}
	}

	private AudioClip sevenoutPositive;
	private AudioClip sevenoutRepetitive;
	private AudioClip sevenoutNegative;
	private AudioClip toggleSoundOn;
	private AudioClip toggleSoundOff;
	private AudioClip extraLife;
	private AudioClip specialSeven;
	private AudioClip bombUsed;
	private AudioClip numberAdd;
	private AudioClip numberSubtract;
	private AudioClip menuSelection;
	private AudioClip gameOver;

	[SerializeField]
	private List<HUD> allManagers = new List<HUD>();

	private void Awake()
	{
		Instance = this;

		PlayGamesPlatform.Activate();

		// Uses the AudioSource on this object, replacing any set in the inspector.
		sfxAudioSource = GetComponent<AudioSource>();

		sevenoutPositive = Resources.Load("Sounds/sevenoutPositive", typeof(AudioClip)) as AudioClip;
		sevenoutRepetitive = Resources.Load("Sounds/sevenoutRepetitive", typeof(AudioClip)) as AudioClip;
		sevenoutNegative = Resources.Load("Sounds/sevenoutNegative", typeof(AudioClip)) as AudioClip;

		toggleSoundOn = Resources.Load("Sounds/toggleOn", typeof(AudioClip)) as AudioClip;
		toggleSoundOff = Resources.Load("Sounds/toggleOff", typeof(AudioClip)) as AudioClip;
		menuSelection = Resources.Load("Sounds/menuSelection", typeof(AudioClip)) as AudioClip;

		numberAdd = Resources.Load("Sounds/numberAdd", typeof(AudioClip)) as AudioClip;
		numberSubtract = Resources.Load("Sounds/numberSubtract", typeof(AudioClip)) as AudioClip;

		bombUsed = Resources.Load("Sounds/bombUsed", typeof(AudioClip)) as AudioClip;
		specialSeven = Resources.Load("Sounds/specialSeven", typeof(AudioClip)) as AudioClip;
		extraLife = Resources.Load("Sounds/extraLife", typeof(AudioClip)) as AudioClip;

		gameOver = Resources.Load("Sounds/gameOver", typeof(AudioClip)) as AudioClip;

		// Must run before GetGameData below, which cannot read a missing file on a first launch.
		if (!File.Exists(DataManager.defaultDataPath))
		{
			DataManager.InitializeDataFile();
		}
		// HUDs are initialized before the first screen is chosen below.
		foreach (HUD d in allManagers)
		{
			d.Init();
		}
		if (!DataManager.GetGameData().IsTutorialCompleted)
		{
			GameManager.Instance.StarGame();
		}
		else if (File.Exists(DataManager.unfinishedGamePath))
		{
			GameManager.Instance.ResumeUnfinishedGame();
		}
		else
		{
			MenuManager.Instance.OpenMainMenu();
		}

		// The screen starts fully covered and FadeIn uncovers it over one second.
		screenFade.alpha = 1f;
		screenFade.gameObject.SetActive(true);
		inputSystem.enabled = true;
		StartCoroutine("FadeIn");
	}

	private void Start()
	{
		ProgressManager.SignIn();
	}

	private IEnumerator FadeIn()
	{
		float duration = 0f;
		while (duration < 1f)
		{
			// Alpha falls linearly with unscaled time: 0.25 seconds in, it is 0.75.
			duration += Time.unscaledDeltaTime;
			screenFade.alpha = 1f - duration;
			yield return null;
		}
		screenFade.alpha = 0f;
		screenFade.gameObject.SetActive(false);
	}

	public void PauseGame()
	{
		PlayToggleOn();
		StartCoroutine("PauseTransition");

	}

	private IEnumerator PauseTransition()
	{
		// Input stays off for the whole 0.7-second transition so no taps reach either screen
		// midway.
		inputSystem.enabled = false;

		float duration = 0f;
		float maxValue = 0.7f;

		Transform gm = GameManager.Instance.transform;
		// First half: the game shrinks with a Lerp factor that grows to 0.15; the menu is then
		// opened at three times its size.
		while (duration < maxValue * 0.5f)
		{
			gm.localScale = Vector2.Lerp(gm.localScale, Vector3.zero, (duration / maxValue) * 0.3f);
			duration += Time.unscaledDeltaTime;
			yield return null;
		}

		MenuManager.Instance.PauseGame();
		Vector2 targetScale = new Vector2(3f, 3f);

		Transform menu = MenuManager.Instance.transform;

		menu.localScale = targetScale;

		// duration carries on from the first loop, so this phase covers the remaining 0.35
		// seconds, shrinking the game toward zero while the menu shrinks from 3 to 1.
		while (duration < maxValue)
		{
			gm.localScale = Vector2.Lerp(gm.localScale, Vector3.zero, (duration / maxValue));
			menu.localScale = Vector2.Lerp(menu.localScale, Vector3.one, (duration / maxValue));
			duration += Time.unscaledDeltaTime;
			yield return null;
		}
		// Exact end scales are set because the Lerp loops stop short of them.
		gm.localScale = Vector2.zero;
		menu.localScale = Vector2.one;
		inputSystem.enabled = true;
	}

	public void ResumeGame()
	{
		PlayToggleOff();
		StartCoroutine("ResumeTransition");
	}

	private IEnumerator ResumeTransition()
	{
		inputSystem.enabled = false;

		float duration = 0f;
		float maxValue = 0.7f;

		Transform menu = MenuManager.Instance.transform;
		Vector2 targetScale = new Vector2(3f, 3f);

		// The menu grows toward 3 for the first 0.175 seconds before the game is resumed and shown
		// from zero size.
		while (duration < maxValue * 0.25f)
		{
			menu.localScale = Vector2.Lerp(menu.localScale, targetScale, (duration / maxValue) * 0.4f);
			duration += Time.unscaledDeltaTime;
			yield return null;
		}

		Transform gm = GameManager.Instance.transform;
		GameManager.Instance.ResumeGame();
		menu.gameObject.SetActive(false);
		gm.localScale = Vector2.zero;

		while (duration < maxValue)
		{
			gm.localScale = Vector2.Lerp(gm.localScale, Vector3.one, (duration / maxValue));
			menu.localScale = Vector2.Lerp(menu.localScale, targetScale, (duration / maxValue));
			duration += Time.unscaledDeltaTime;
			yield return null;
		}
		menu.localScale = targetScale;
		gm.localScale = Vector2.one;
		inputSystem.enabled = true;
	}

	public void PlayClickSound()
	{
		sfxAudioSource.PlayOneShot(menuSelection);
	}

	public void PlayGreenCircleSound()
	{
		sfxAudioSource.PlayOneShot(numberAdd);
	}

	public void PlayRedCircleSound()
	{
		sfxAudioSource.PlayOneShot(numberSubtract);
	}

	public void PlayBombSound()
	{
		sfxAudioSource.PlayOneShot(bombUsed);
	}

	public void PlaySpecialSevenSound()
	{
		sfxAudioSource.PlayOneShot(specialSeven);
	}

	public void PlayAddScoreSound()
	{
		sfxAudioSource.PlayOneShot(sevenoutPositive);
	}

	public void PlaySubtractScoreSound()
	{
		sfxAudioSource.PlayOneShot(sevenoutNegative);
	}

	public void PlayRepetitiveScoreSound()
	{
		sfxAudioSource.PlayOneShot(sevenoutRepetitive);
	}

	public void PlayGameOverSound()
	{
		sfxAudioSource.PlayOneShot(gameOver);
	}

	public void PlayAddLifeSound()
	{
		sfxAudioSource.PlayOneShot(extraLife);
	}

	public void PlaySwapSound()
	{
		// Random.Range with int arguments excludes the upper bound, so any clip in numberSwaps can
		// be picked.
		sfxAudioSource.PlayOneShot(numberSwaps[Random.Range(0, numberSwaps.Length)]);
	}

	public void PlayToggleOn()
	{
		sfxAudioSource.PlayOneShot(toggleSoundOn);
	}

	public void PlayToggleOff()
	{
		sfxAudioSource.PlayOneShot(toggleSoundOff);
	}

	public void PlayPauseSound()
	{
		sfxAudioSource.PlayOneShot(toggleSoundOn);
	}

	public void PlayResumeSound()
	{
		sfxAudioSource.PlayOneShot(toggleSoundOff);
	}

	public void ClearUnfinishedGame()
	{
		// Once the file is gone, DataManager.SetUnfinishedGame stops writing and the next startup
		// opens the main menu instead of resuming.
		if (File.Exists(DataManager.unfinishedGamePath))
		{
			File.Delete(DataManager.unfinishedGamePath);
		}
		PlayGameOverSound();
	}
}
