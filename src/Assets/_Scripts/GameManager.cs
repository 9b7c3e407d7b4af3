using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Main class for the game play.  Any methods dealing
/// with math are located here.
/// </summary>
public class GameManager : HUD {

	public static GameManager Instance;

	// Main UI score display
	public Text myScoreText;

	public SevenCircle[] myFourCircles;
	public SevenMiddleCirle myMiddleCircle;
	public SevenCircle myNextCircle;
	public PreviewCircle myPreviewCircle;
	public StoredCircle myStoredCircle;

	// Placeholders when elements are inactive
	public GameObject emptyNextSlot, emptyStoredSlot;

	// UI hearts
	public Image[] myLivesContainer;

	// The image the player can touch on the bottom of
	// the screen to start claiming numbers
	public Image mySwypeDetector;

	// The color indicator for the value that will be
	// added to the users current score at the middle
	public Image myResultIndicator;

	public GameObject lifeCircle;

	// The indicator that shows when user is close
	// to an explosion
	public GameObject pulseBackground;

	// The animated visuals for bombs and add lifes
	public ScoreIndicator effectIndicator;

	// The main Seven Circles board background image
	public Image boardBackground;

	// Parent object that our circles are children of
	public Transform gameBoard;

	public GameObject saveForLaterButton;

	// UI menu circle text under main UI score display
	public GameObject nextLabel, storedLabel;

	public bool IsGameStarted {
		get {
			return isGameStarted;
		}
	}
	public int GetCurrentScore {
		get {
			return totalScore;
		}
	}
	public List<int> GetSubmitedNumbers {
		get {
			return submitedNumbers;
		}
	}

	// Indicator that the game started and the gameplay is in progress
	private bool isGameStarted;

	// Total score claimed during the game
	int totalScore;

	// Current value for middle circle
	int currentScore;

	// Count of how many times the middle circle was claimed
	int sevensCount;

	// Count of how many times the middle circle was claimed in tutorial
	int tutorialSevensCount;

	// Number of lives
	private const int maxLives = 4;
	int lifeCount;

	// Indicator for current player level
	int playerLevel;

	// Indicator for temporary level calculated with the score
	int tempLevel;

	// List of all regular running numbers
	// Used for points calculation
	List<int> regularNumbers = new List<int>() {
		-7, -6, -4, -3, -1,
		1, 3, 4, 6, 7
	};

	// All numbers that gave points during current game
	List<int> submitedNumbers = new List<int>();

	// How many 7s in a row player got
	// Positive or negative by count sevens
	int consecutivePositiveSevens;
	int consecutiveNegativeSevens;

	// Count multiple x7 circles appearing in a row
	// It can have a max inspector value of 2 before
	// disappearing for next 4 turns.  Will make a better
	// explanation diagram with this
	int consecutiveSpecialSevens;

	// Color that will light up based on the value at the middle
	// meaning whether the current result will just
	// subtract or add points, or it will burst
	// the middle circle letting the player lose a live
	Color basicColor = new Color32(42, 48, 64, 255);

	// The colors that the board background can have
	// depending if the selection is enabled or not
	Color selectionEnabledColor = new Color32(42, 48, 64, 255);
	Color selectionDisabledColor = new Color32(32, 43, 72, 255);

	// Check whether board is ready for input
	bool isBoardReady = false;

	// Used for preventing spawning the same number twice
	int previousNumber = 0;

	// Detector for determening direction
	// when moving a circle
	Vector3 initialPosition;
	bool isSwype = false;
	bool isSelectionEnabled = false;
	bool isTutorialCompleted = false;

	// Current state of the tutorial
	TutorialState tutorialState;

	// There are two images for the life circle that are reflected.
	// Using one sprite and recreating the other one with a script is the same thing
	// but this will be faster and easier for changing the sprite for the life symbol
	Sprite regularLifeSprite;
	Sprite lostLifeSprite;

	SevenCircle currentCircle;

	MoveDirection moveDirection = MoveDirection.None;

	bool isSwypedFromStoredButton = false;
	int saveSlotUsed = 0;
	int startedSwipes;

	// Track time between moves
	float timeBetweenMoves;
	List<float> moveTimes = new List<float>();
	List<SwipeMove> allMoves = new List<SwipeMove>();
	List<UsedGlitch> allUsedGltches = new List<UsedGlitch>();
	List<UsedSaveForLater> allSavesForLater = new List<UsedSaveForLater> ();
	List<UsedSpecialSeven> allUsedSpecialSevens = new List<UsedSpecialSeven> ();
	#region Circle Sequence

	// Starting method of the game play
	// When game starts, we need to reset every Circle
	// on the game board which will trigger animation
	// for each active circle.  Also, all of the UI is
	// turned off an can be turned back in with a 
	// timer or something like that
	public override void Init() {
		Instance = this;

		regularLifeSprite = Resources.Load("RegularLife", typeof(Sprite)) as Sprite;
		lostLifeSprite = Resources.Load("LostLife", typeof(Sprite)) as Sprite;

		// Claim the score when the middle circle is tapped
		myMiddleCircle.circleButton.onClick.AddListener(delegate { AddScore(); });

		// Save board position in case we have to shake it on player loose
		initialPosition = transform.position;

		// Reset all Circles
		gameObject.SetActive (false);
		for (int i = 0; i < myFourCircles.Length; i++) {
			myFourCircles [i].Init (i);
		}

		myNextCircle.Init ();
		myPreviewCircle.Init ();
		myMiddleCircle.Init ();
		myStoredCircle.Init ();

		DialogueManager dManager = GetComponentInChildren<DialogueManager> ();
		dManager.Init ();
	}

	// For starting normal gameplay
	public virtual void StarGame() {

		if (!isTutorialCompleted) {
			tutorialState = TutorialState.OneCircle;
		}

		// Set our lives
		transform.localScale = Vector2.one;
		lifeCount = 2;
		SetLiveCircles ();
		playerLevel = 0;

		totalScore = 0;
		currentScore = 0;

		sevensCount = 0;
		tutorialSevensCount = 0;

		// Reset Circles
		for (int i = 0; i < myFourCircles.Length; i++) {
			myFourCircles [i].ResetCircle ();
		}

		myNextCircle.ResetCircle ();
		myPreviewCircle.ResetCircle ();
		myMiddleCircle.ResetCircle ();
		myStoredCircle.ResetCircle ();
		effectIndicator.Init ();

		consecutivePositiveSevens = 0;
        consecutiveNegativeSevens = 0;

		// Reset pulse related stuff
		pulseBackground.gameObject.SetActive (false);
		myResultIndicator.GetComponent<CanvasGroup> ().alpha = 0;

		InitialValues ();
		// Hide all dialogues, they might exist from previous game
		DialogueManager.Instance.HideAllDialogues ();
		InitialSpawn ();

		DataManager.CreateUnfinishedGame ();
		StoreUnfinishedGame ();
	}

	public void ResumeUnfinishedGame() {
		UnfinishedGame unfinishedGame = DataManager.GetUnfinishedGame ();
		for (int i = 0; i < myFourCircles.Length; i++) {
			myFourCircles [i].Init (i);
			myFourCircles [i].SetCircleValue (unfinishedGame.FourCircles [i]);
		}
		lifeCount = unfinishedGame.LifeCount;
		playerLevel = unfinishedGame.CurrentLevel;
		totalScore = unfinishedGame.TotalScore;

		sevensCount = unfinishedGame.TotalSevens;
		currentScore = unfinishedGame.CurrentScore;

		consecutivePositiveSevens = unfinishedGame.ConsecutivePositive;
		consecutiveNegativeSevens = unfinishedGame.ConsecutiveNegative;

		myNextCircle.ResetCircle ();
		myNextCircle.SetCircleValue (unfinishedGame.NextNumber);

		submitedNumbers = unfinishedGame.SubmitedNumbers;

		myPreviewCircle.ResetCircle ();
		myMiddleCircle.ResetCircle ();
		myMiddleCircle.SetCircleValue (unfinishedGame.CurrentScore);
		myStoredCircle.SetCircleValue (unfinishedGame.StoredNumber);

		InitialValues ();

		// On game resume, middle circle might contain a 7
		// so we need to make it clickable
		if (currentScore != 0 && currentScore % 7 == 0) {
			myMiddleCircle.EnableCircleButton ();
			myResultIndicator.GetComponent<CanvasGroup> ().alpha = 0f;
		} else {
			myMiddleCircle.DisableCircleButton ();
		}
	}

	void InitialValues() {
		Time.timeScale = 1;
		// Prepare and input reset circle values
		myScoreText.text = totalScore.ToString ();

		// Circles
		ResetCircleSelection ();
		isTutorialCompleted = DataManager.GetGameData ().IsTutorialCompleted;

		emptyNextSlot.SetActive (true);
		emptyStoredSlot.SetActive (true);

		currentCircle = null;

		effectIndicator.Init ();
		lifeCircle.SetActive (false);

		// Board ready for input
		isBoardReady = true;
		isGameStarted = true;
		isSwype = false;
		isSwypedFromStoredButton = false;

		// Scale from zero
		gameObject.SetActive (true);
		transform.localScale = Vector2.one;

		CheckLife ();
		SetLiveCircles ();

		ResetStatistics ();
	}

	/// <summary>
	/// Resets the statistics.
	/// Clears all lists and nulls are values.
	/// </summary>
	void ResetStatistics() {
		moveTimes.Clear ();
		allUsedGltches.Clear ();
		allMoves.Clear ();
		allUsedSpecialSevens.Clear ();
		allSavesForLater.Clear ();

		timeBetweenMoves = 0.0f;
		startedSwipes = 0;
	}

	public void ResetGame () {
		gameObject.SetActive (false);
	}

	#endregion

	#region Drag&Drop Methods

	void Update() {
		if (currentCircle != null &&
			!currentCircle.IsCircleDisabled &&
			isBoardReady) {
			switch(currentCircle.CircleIndex) {
			case 0:
				currentCircle.MoveRight (Input.mousePosition.x);
				moveDirection = MoveDirection.FromLeft;
				break;
			case 1:
				currentCircle.MoveLeft (Input.mousePosition.x);
				moveDirection = MoveDirection.FromRight;
				break;
			case 2:
				currentCircle.MoveDown (Input.mousePosition.y);
				moveDirection = MoveDirection.FromTop;
				break;
			case 3:
				currentCircle.MoveUp (Input.mousePosition.y);
				moveDirection = MoveDirection.FromBottom;
				break;
			}
		}

        // Handle if user presses back button
        if (Input.GetKeyDown (KeyCode.Escape) && Time.timeScale > 0) {
            PauseGame ();
        }

		// Track the current value of the timer
		// This way we can override its value at some points
		timeBetweenMoves += Time.deltaTime;
	}

	/// <summary>
	/// Pressing the pause button in the upper bar
	/// takes us in pause menu
	/// </summary>
	public void PauseGame () {
		Time.timeScale = 0;
		SevenOutManager.Instance.PauseGame ();
	}

	/// <summary>
	/// Called from within the pause menu and we resume our game
	/// It's enough to turn on only HUD object, because the pause menu will be turned 
	/// off in its own code when ResumeGame is called
	/// </summary>
	public void ResumeGame () {
		Time.timeScale = 1;
		gameObject.SetActive (true);
	}

	/// <summary>
	/// The actual drag begins or swipe
	/// </summary>
	/// <param name="data">Data.</param>
	public void BeginSwype(BaseEventData data) {
		if (currentCircle != null || !isBoardReady) {
			return;
		}

		isSwype = true;

		PointerEventData pData = (PointerEventData)data;

		Vector2 dragDelta = pData.delta;

		// Check if our MagT bigger then 8 to move it
		// this removes any issue with accidental swype
		if (dragDelta.magnitude > 8) {
			int invalidCircleCount = 0;

			// Check if there are circles with 0 values
			foreach (SevenCircle circle in myFourCircles) {
				if (circle.CircleValue == 0 || circle.IsCircleDisabled) {
					invalidCircleCount++;
				}
			}

			// If all of the circles are 
			// zero or disabled we can't make more swypes
			if (invalidCircleCount == 4) {
				return;
			}

			// Cannot swype to claim in Special Seven tutorial
			if (tutorialState == TutorialState.SpecialSeven) {
				return;
			}

			myStoredCircle.DisableCircleSelection ();
			isSelectionEnabled = false;

			if (dragDelta.x > 0) {
				if (dragDelta.x >= Mathf.Abs (dragDelta.y)) {
					// Move Right
					currentCircle = myFourCircles [0];
				} else if (dragDelta.y > 0) {
					// Moving Up
					currentCircle = myFourCircles [3];
				} else {
					// Moving Down
					currentCircle = myFourCircles [2];
				}
			} else if (dragDelta.x < 0) {
				if (Mathf.Abs(dragDelta.x) > Mathf.Abs(dragDelta.y)) {
					// Moving left
					currentCircle = myFourCircles [1];
				} else if (dragDelta.y > 0) {
					// Moving Up
					currentCircle = myFourCircles [3];
				} else {
					// Moving down
					currentCircle = myFourCircles [2];
				}
			} else {
				if (dragDelta.y > 0) {
					// Moving up
					// Check if it can move up
					if (dragDelta.y > Mathf.Abs(dragDelta.x)) {
						currentCircle = myFourCircles [3];
					} else if (dragDelta.x > 0) {
						// Moving right
						currentCircle = myFourCircles [0];
					} else {
						// Moving left
						currentCircle = myFourCircles [1];
					}
				} else if (dragDelta.y < 0) {
					if (Mathf.Abs (dragDelta.y) > Mathf.Abs (dragDelta.x)) {
						currentCircle = myFourCircles [2];
					} else if (dragDelta.x > 0) {
						// Moving right
						currentCircle = myFourCircles [0];
					} else {
						// Moving left
						currentCircle = myFourCircles [1];
					}
				}
			}

			// If we have chosen circle that has 
			// value different then zero
			if (!currentCircle.IsCircleDisabled) {
				currentCircle.SetMoveInitialPosition (Input.mousePosition);
				ResetCircleSelection ();
				myResultIndicator.color = basicColor;
				StopCoroutine ("MiddleTransitionIn");
				StartCoroutine ("MiddleTransitionIn");
			} else {
				currentCircle = null;
			}
		}
	}

	/// <summary>
	/// Fades in middle circle and sets values for 
	/// result indicator
	/// </summary>
	/// <returns>The transition in.</returns>
	IEnumerator MiddleTransitionIn() {
		CanvasGroup group = myResultIndicator.GetComponent<CanvasGroup> ();
		float duration = 0;
		while (duration < 0.25f) {
			group.alpha = duration * 4f;
			duration += Time.unscaledDeltaTime;
			yield return null;
		}
		group.alpha = 1;
	}

	/// <summary>
	/// Method that is called when user is dragging the finger around
	/// and is responsible for all visual indicators like Result text and result text
	/// background indicator
	/// </summary>
	/// <param name="resultPos">Current position of the dragged circle</param>
	/// <param name="isInside">If the circle is inside the middle circle</param>
	/// <param name="scaleFactor">Scale factor.</param>
	public void ShowMiddlePreview(Vector2 resultPos, bool isInside, Vector2 scaleFactor) {
		int totalValue;
		// Calculate final result
		// that will later be displayed at the middle
		totalValue = currentScore + currentCircle.CircleValue;

		// Simulate Life For Both 7 out numbers
		if (currentCircle.CircleValue == 77) {
			totalValue = currentScore;
			myPreviewCircle.PreviewExtraLife (currentScore, currentCircle.transform.position, currentCircle.myCircleImage.sprite);
			myMiddleCircle.SetTextPosition (resultPos, isInside, scaleFactor);
			return;
		} else if (currentCircle.CircleValue == 10) {
			totalValue = currentScore * 7;
		} else if (currentCircle.CircleValue == -10) {
			totalValue = 0;
		}

		// Show Preview Circles
		if (isInside && totalValue != 0 && totalValue % 7 == 0) {
			myResultIndicator.color = Color.Lerp (myResultIndicator.color, Color.white * 0.95f, Time.unscaledDeltaTime * 0.5f);
		} else {
			myResultIndicator.color = Color.Lerp (myResultIndicator.color, basicColor, Time.unscaledDeltaTime * 3f);
		}

		// Ensure that the values are not above and below
		// possible meaningful values, and that the values
		// will be visible for the player
		totalValue = Mathf.Clamp (totalValue, -7777, 77777);
		myPreviewCircle.SetCircleValue (totalValue, currentCircle.transform.position);

		// Set result Text Position
		myMiddleCircle.SetTextPosition (resultPos, isInside, scaleFactor);
	}

	public void HideMiddlePreview() {
		myPreviewCircle.ResetCircle ();
	}

	/// <summary>
	/// Ends the swype and adds the result to the middle circle if the
	/// Player managed to reach the middle circle by dragging another one.
	/// If the result is on target and it is a multiple of 7 we store that value
	/// so when we press the add score button we know which value to add.  Then we
	/// call the method for fading middle complete indicator out
	/// If the Player has not reached the middle circle, the Circle he was holding is 
	/// returning to its original position.  After that, reset circles to their initial position
	/// no matter if the swype was complete or not.  Calculate score and spawn the new circle.  For the 
	/// last part we use the short circle option that disables all circles for a time being so player won't
	/// have control over the input
	/// </summary>
	public void EndSwype() {
		if (currentCircle != null &&
			currentCircle.IsLoggingReady)
		{
			// Check if our swipe is special circle
			bool isSpecial = false;
			if (currentCircle.CircleValue < 10 &&
				currentCircle.CircleValue > 0) {
				currentScore += currentCircle.CircleValue;
				SevenOutManager.Instance.PlayGreenCircleSound ();
			} else if (currentCircle.CircleValue < 0 && 
				currentCircle.CircleValue > -10) {
				currentScore += currentCircle.CircleValue;
				SevenOutManager.Instance.PlayRedCircleSound ();
			} else if (currentCircle.CircleValue == -10) {
				TrackGlitches ();
				// Play visual effect for burst
				effectIndicator.ShowBombIndicator ();
				LooseLife ();
				currentScore = 0;
				SevenOutManager.Instance.PlayBombSound ();
			} else if (currentCircle.CircleValue == 10) {
				TrackSpecialSevens ();
				currentScore *= 7;
				isSpecial = true;
				SevenOutManager.Instance.PlaySpecialSevenSound ();
			} else if (currentCircle.CircleValue == 77) {
				AddLife ();
				SevenOutManager.Instance.PlayAddLifeSound ();
			}

			CheckMove ();

			// Prepare new circle
			currentCircle.SetCircleValue (0);
			currentCircle.ScaleCircleToZero ();

			// Track consecutive special sevens
			SpecialSevenUsed (isSpecial);

			// Calculate score
			CalculateScore ();
		} else {
			// Return the current circle back
			if (currentCircle != null) {
				currentCircle.ReturnCircle ();
				startedSwipes++;
				CheckMultipleOfSeven ();
				if (!isTutorialCompleted &&
				    tutorialState == TutorialState.LonelySeven) {
					if (currentScore != 14) {
						myMiddleCircle.DisableCircleButton ();
					}
				}
			}
		}

		myPreviewCircle.ResetCircle ();
		myMiddleCircle.ResetTextPosition ();
		ResetCircleSelection ();

		currentCircle = null;
		isSwype = false;
	}

	/// <summary>
	/// Checks the count of special sevens
	/// This counter is used for receiving achievement
	/// for if the player gets special sevens two plays in a row
	/// </summary>
	/// <param name="isUsed">If set to <c>true</c> is used.</param>
	void SpecialSevenUsed(bool isUsed) {
		if (isUsed) {
			consecutiveSpecialSevens++;
			if (consecutiveSpecialSevens >= 2) {
				ProgressManager.CompleteAchievement("CgkIxZ-QpYccEAIQFw");	// Two Special sevens in a row
			}
		} else {
			consecutiveSpecialSevens = 0;
		}
	}

	/// <summary>
	/// Checks if the player made a certain move
	/// that can give to achievements.
	/// Ascend move - last four moves are in the same direction
	/// Snake move - Top, Right, Bottom, left - clock Wise
	/// </summary>
	void CheckMove() {
		SwipeMove move = new SwipeMove ();
		move.NextValue = myNextCircle.CircleValue;
		move.SatelliteValue = currentCircle.CircleValue;
		move.Direction = moveDirection;
		move.TimeBetweenMoves = timeBetweenMoves;
		allMoves.Add (move);

		// Reset timer
		timeBetweenMoves = 0f;

		int totalMoves = allMoves.Count;
		if (totalMoves - 4 >= 0) {
			// Same direction - Ascend
			if (allMoves [totalMoves - 1].Direction == allMoves [totalMoves - 2].Direction) {
				if (allMoves.Count - 5 >= 0) {
					if (allMoves [totalMoves - 2].Direction == allMoves [totalMoves - 3].Direction &&
					    allMoves [totalMoves - 3].Direction == allMoves [totalMoves - 4].Direction &&
					    allMoves [totalMoves - 4].Direction == allMoves [totalMoves - 5].Direction) {
						ProgressManager.CompleteAchievement ("CgkIxZ-QpYccEAIQGQ"); // Ascend
					}
				}
			}
            // Snake Move
            else if (allMoves[totalMoves - 4].Direction == MoveDirection.FromTop &&
				allMoves[totalMoves - 3].Direction == MoveDirection.FromRight &&
				allMoves[totalMoves - 2].Direction == MoveDirection.FromBottom &&
				allMoves[totalMoves - 1].Direction == MoveDirection.FromLeft) {
				ProgressManager.IncrementAchievement ("CgkIxZ-QpYccEAIQGg"); // The Snake
			}
		}

		moveDirection = MoveDirection.None;
	}

	/// <summary>
	/// Color the main seven if we are here because the 
	/// result is a 7 and sets the value to the score text
	/// </summary>
	void CalculateScore() {
		currentScore = Mathf.Clamp (currentScore, -7777, 77777);
		myMiddleCircle.SetCircleValue (currentScore);
		myScoreText.text = totalScore.ToString ();
		CheckMultipleOfSeven ();
		SpawnNextNumber ();
	}

	void CheckMultipleOfSeven() {
		StopCoroutine ("MiddleTransitionIn");
		StopCoroutine ("MiddleTransitionOut");

		// Middle cirlce is Multiple of 7, and can potentially claim it
		if (currentScore != 0 && currentScore % 7 == 0) {
			StartCoroutine ("MiddleTransitionOut");
			myMiddleCircle.EnableCircleButton ();
		} else {
			StartCoroutine ("MiddleTransitionOut");
			myMiddleCircle.DisableCircleButton ();
		}
	}

	/// <summary>
	/// Fades out the preview circle and sets up the color for the indicator 
	/// </summary>
	/// <returns>The transition out.</returns>
	IEnumerator MiddleTransitionOut() {
		CanvasGroup group = myResultIndicator.GetComponent<CanvasGroup> ();
		float duration = 0;
		while (duration < 0.25f) {
			group.alpha = 1 - duration * 4f;
			duration += Time.unscaledDeltaTime;
			yield return null;
		}
		group.alpha = 0;
	}

	/// <summary>
	/// Called when pressing the Seven middle circle to take the current score
	/// and add it to the total score
	/// This button just activates when it has a Seven value.
	/// </summary>
	void AddScore() {
		// If we are still dragging the circles.
		// We don't want to allow adding the points
		// if the player wants to add previous
		// circle to the same number
		if (currentCircle != null) {
			return;
		}

		// Sum to our overrall score
		totalScore += currentScore;

		// Play sound
		if (currentScore > 0) {
			if (submitedNumbers.Contains (currentScore)) {
				SevenOutManager.Instance.PlayRepetitiveScoreSound ();
			} else {
				SevenOutManager.Instance.PlayAddScoreSound ();
			}
			consecutiveNegativeSevens = 0;
			if (!submitedNumbers.Contains(currentScore)) {
				// Refresh the count only if it's not repeated
				consecutivePositiveSevens++;
			} else {
				consecutivePositiveSevens = 0;
			}
		} else if (currentScore < 0) {
			if (submitedNumbers.Contains (currentScore)) {
				SevenOutManager.Instance.PlayRepetitiveScoreSound ();
			} else {
				SevenOutManager.Instance.PlaySubtractScoreSound ();
			}
			consecutivePositiveSevens = 0;
			consecutiveNegativeSevens++;
		}

		totalScore = Mathf.Clamp (totalScore, 0, 9999999);
		myScoreText.text = totalScore.ToString ();
		sevensCount++;
		tutorialSevensCount++;

		// Close middle circle button
		myMiddleCircle.DisableCircleButton ();

		if (playerLevel < DataReference.requiredForNextLevel.Count) {
			CheckPlayerLevel ();
		}

		if (isTutorialCompleted) {
			if (submitedNumbers.Contains (currentScore)) {
				ResetMiddleCircle ();
				SpawnNextNumber ();
			} else {
				IncrementAchievements ();
				submitedNumbers.Add (currentScore);
				ResetCircles ();
			}
		} else {
			ResetCircles ();
		}
	}

	#endregion

	#region UnfinishedGame & Tutorial Methods
	void StoreUnfinishedGame() {
		UnfinishedGame unfinishedGame = new UnfinishedGame ();
		unfinishedGame.CurrentScore = currentScore;
		unfinishedGame.TotalScore = totalScore;
		unfinishedGame.NextNumber = myNextCircle.CircleValue;
		unfinishedGame.StoredNumber = myStoredCircle.CircleValue;
		unfinishedGame.TotalSevens = sevensCount;
		unfinishedGame.ConsecutivePositive = consecutivePositiveSevens;
		unfinishedGame.ConsecutiveNegative = consecutiveNegativeSevens;
		for (int i = 0; i < myFourCircles.Length; i++) {
			unfinishedGame.FourCircles [i] = myFourCircles [i].CircleValue;
		}
		unfinishedGame.LifeCount = lifeCount;
		unfinishedGame.CurrentLevel = playerLevel;
		unfinishedGame.SubmitedNumbers = submitedNumbers;

		DataManager.SetUnfinishedGame (unfinishedGame);

		// Check if there are still some possible moves
		// After the game has been stored because we need the latest values
		CheckPossibleMoves();
	}

	/// <summary>
	/// On initial spawn, we spawn next circle in order to have a number
	/// there and then we move it in after the player has claimed any
	/// of the 4 main numbers.
	/// </summary>
	void InitialSpawn() {
		// Fill first the next spawn number
		if (isTutorialCompleted) {
			if (myNextCircle.CircleValue == 0) {
				myNextCircle.SetCircleValue (GetNextCircle ());
			}

			// Fill the 4 non-Center circles
			foreach (SevenCircle circle in myFourCircles) {
				if (circle.CircleValue == 0) {
					// Move next circle to the current
					previousNumber = myNextCircle.CircleValue;
					circle.SetCircleValue (myNextCircle.CircleValue);
					myNextCircle.SetCircleValue (GetNextCircle ());
				}
			}

			// We have received all of the numbers, we need to clear the list because 
			// when player is claiming non existing 4 numbers, it is considered wrong
			submitedNumbers.Clear ();
		} else {
			SpawnTutorialNext ();
		}
	}

	/// <summary>
	/// Spawns the next number. It can be called after every
	/// action when the places a number
	/// </summary>
	void SpawnNextNumber() {
		// Don't spawn a circle if we are in tutorial mode
		// because we will take care of dum numbers there
		if (!isTutorialCompleted) {
			SpawnTutorialNext ();
		} else {
			// Here we have the same case as with InitialSpawn
			// but we want new to spawn directly and we don't
			// want to wait for the initiall spawn
			if (myNextCircle.CircleValue == 0) {
				// Get a random number based on the formula
				myNextCircle.SetCircleValue (GetNextCircle ());
			}

			// And now give the next number to the active Circle
			// But we have 4 Circles and maybe someone already has
			// a value.  In thah case, we move it to the 
			// one that is empty
			foreach (SevenCircle circle in myFourCircles) {
				if (circle.CircleValue == 0) {
					previousNumber = myNextCircle.CircleValue;
					if (circle.gameObject.activeInHierarchy && isBoardReady) {
						StartCoroutine ("MoveNextCircle", circle);
					} else {
						circle.SetCircleValue (myNextCircle.CircleValue);
						myNextCircle.SetCircleValue (GetNextCircle ());
					}
				}
			}
		}
	}

	/// <summary>
	/// Move the next circle to the destination of the one where it needs to have the
	/// value, so it looks like it is flying 
	/// </summary>
	/// <returns>The next circle.</returns>
	/// <param name="circle">Circle.</param>
	IEnumerator MoveNextCircle(SevenCircle circle) {
		isBoardReady = false;
		RectTransform target = circle.GetComponent<RectTransform> ();
		float maxValue = .25f;
		float duration = 0;

		Vector2 targetScale = new Vector2 (1.5f, 1.5f);
		Transform tr = myNextCircle.transform;
		while (duration < maxValue) {
			tr.position = Vector2.Lerp (tr.position, target.position, duration / maxValue * 0.25f);
			tr.localScale = Vector2.Lerp (tr.localScale, targetScale, duration / maxValue * 0.25f);
			duration += Time.unscaledDeltaTime;
			yield return null;
		}
		circle.ResetCircle ();
		circle.SetCircleValue (myNextCircle.CircleValue);
		myNextCircle.ResetCircle ();
		myNextCircle.SetCircleValue (GetNextCircle ());

		// Store the game info here as well
		StoreUnfinishedGame ();
	}

	/// <summary>
	/// Checks if there are still moves that player can make
	/// with the current satellite circles
	/// Use stored circle if it's working
	/// </summary>
	void CheckPossibleMoves() {
		if (HaveMovesLeft ()) {
			isBoardReady = true;
		} else {
			PreEndGame ();
		}
	}

	/// <summary>
	/// Checks if there are any moves left.
	/// </summary>
	/// <returns><c>true</c>, if there are moves left, <c>false</c> otherwise.</returns>
	bool HaveMovesLeft() {
        // Check baby moves, when only glitches are left
        int disabledCircles = 0;
        foreach (SevenCircle circle in myFourCircles) {
            if (circle.CircleValue == -10) {
                disabledCircles++;
            }
        }

        if (disabledCircles == 4) {
            int storedVal = myStoredCircle.CircleValue;
            if (storedVal != 0 && storedVal != 10) {
                if (storedVal == -10) {
                    // Check if bomb can be used
#if DGDEBUG
                    Debug.Log ("Current Score " + currentScore + " Stored " + storedVal);
#endif
                    if (currentScore == 0 || currentScore % 7 != 0) {
                        return false;
                    }
                }
                if (regularNumbers.Contains(storedVal)) {
                    if (currentScore == 0) {
                        // Middle zero, can be used only to reach it
                        if (storedVal % 7 != 0) {
                            return false;
                        }
                    } else if (currentScore % 7 != 0 &&
					   (currentScore + storedVal) % 7 != 0) {
#if DGDEBUG
                        Debug.Log ("Current Score " + currentScore + " Stored " + storedVal);
#endif
                        return false;
                    }
                }
            }
        }

        return true;
    }

	/// <summary>
	/// Dum 7 Tutorial parser.  Spawns a new circle based on the
	/// state of the Dum 7 Tutorial to ensure that all the different
	/// combinations will happen and teach the latest Dum 7 things.
	/// First we disable middle circle and next circle as they are not relevant
	/// while the player is mixing with numbers in the 4 main circles.
	/// At the beginning, were receive some helper messages explaining how
	/// the Dum 7 works by displaying one center circle and potentially disabling
	/// all the center circles
	/// </summary>
	void SpawnTutorialNext() {
		int disabledCount = 0;
		switch (tutorialState) {
		case TutorialState.OneCircle: // OnlyOneCircle
			myNextCircle.DisableCircle ();
			myStoredCircle.DisableCircle ();
			nextLabel.SetActive (false);
			storedLabel.SetActive (false);
			emptyNextSlot.SetActive (false);
			emptyStoredSlot.SetActive (false);
			saveForLaterButton.SetActive (false);
			myMiddleCircle.SetCircleValue (7);
			currentScore = 7;
			myMiddleCircle.EnableCircleButton ();

			// Clear view
			foreach (SevenCircle circle in myFourCircles) {
				circle.SetCircleValue (0);
				circle.DisableCircle ();
			}

			// Show Tutorial text
			DialogueManager.Instance.DisplayBottomMessage ("Your job is to claim Sevens.  Tap the Seven to claim it", 10f);
			tutorialState = TutorialState.SideNumbers;
			break;
		case TutorialState.SideNumbers: // Side Numbers
			// Check if players added the seven
			foreach (SevenCircle circle in myFourCircles) {
				if (circle.CircleValue == 0) {
					disabledCount++;
				}
			}
			if (disabledCount == 4 && currentScore != 7) {
				// Set initial score to ask for 7
				myMiddleCircle.SetCircleValue (0);
				currentScore = 0;
				for (int i = 0; i < myFourCircles.Length; i++) {
					if (i == 0) {
						myFourCircles [i].ResetCircle ();
						myFourCircles [i].SetCircleValue (4);
						myFourCircles [i].EnableCircle ();
					} else if (i == 1) {
						myFourCircles [i].ResetCircle ();
						myFourCircles [i].SetCircleValue (3);
						myFourCircles [i].EnableCircle ();
					} else {
						myFourCircles [i].SetCircleValue (0);
						myFourCircles [i].DisableCircle ();
					}
				}

				// Display tutorial text
				DialogueManager.Instance.DisplayBottomMessage ("Swipe to add the Satellite numbers in the center", 7f);
			} else if (disabledCount == 4 && currentScore == 7) {
				// Reset fours circles back to 0
				foreach (SevenCircle circle in myFourCircles) {
					circle.DisableCircle ();
				}
				tutorialState = TutorialState.VerticalNumbers;
			} else {
				// Cases for incrementing disabledCount
				foreach (SevenCircle circle in myFourCircles) {
					if (circle.CircleValue == 0) {
						circle.DisableCircle ();
					}
				}
			}
			break;
		case TutorialState.VerticalNumbers: // Top Bottom Numbers
			// Check if players added both 4 and 3 for the 7
			foreach (SevenCircle circle in myFourCircles) {
				if (circle.CircleValue == 0) {
					disabledCount++;
				}
			}
			if (disabledCount == 4 && currentScore != 7) {
				// Set initial score to ask for 7
				myMiddleCircle.SetCircleValue (0);
				currentScore = 0;
				for (int i = 0; i < myFourCircles.Length; i++) {
					if (i == 2) {
						myFourCircles [i].ResetCircle ();
						myFourCircles [i].SetCircleValue (1);
					} else if (i == 3) {
						myFourCircles [i].ResetCircle ();
						myFourCircles [i].SetCircleValue (6);
					} else {
						myFourCircles [i].DisableCircle ();
					}
				}

				// Display tutorial text
				DialogueManager.Instance.DisplayBottomMessage ("You may get different combinations of numbers, but they all behave the same.", 7f);
			} else if (disabledCount == 4 && currentScore == 7) {
				tutorialState = TutorialState.LonelySeven;
				foreach (SevenCircle circle in myFourCircles) {
					circle.SetCircleValue (0);
					circle.DisableCircle();
				}
				SpawnTutorialNext ();
			} else {
				// Cases for incrementing disabledCount
				foreach (SevenCircle circle in myFourCircles) {
					if (circle.CircleValue == 0) {
						circle.SetCircleValue (0);
						circle.DisableCircle ();
					}
				}
			}
			break;
		case TutorialState.LonelySeven: // Lonely Sevens
			// Check if 7 is added to the main circle
			foreach (SevenCircle circle in myFourCircles) {
				if (circle.CircleValue == 0) {
					disabledCount++;
				}
			}
			if (disabledCount == 4 && currentScore != 14) {
				// Set initial score to ask for 7
				for (int i = 0; i < myFourCircles.Length; i++) {
					if (i == 0) {
						myFourCircles [i].ResetCircle ();
						myFourCircles [i].SetCircleValue (7);
					} else {
						myFourCircles [i].DisableCircle ();
					}
				}

				// Display tutorial text
				DialogueManager.Instance.DisplayBottomMessage ("If you’re lucky, a 7 might appear", 5f);
				myMiddleCircle.DisableCircleButton ();
			} else if (disabledCount == 4 && currentScore == 14) {
				foreach (SevenCircle circle in myFourCircles) {
					circle.DisableCircle ();
				}
				tutorialState = TutorialState.GreenOnly;
			} else {
				// Cases for incrementing disabledCount
				foreach (SevenCircle circle in myFourCircles) {
					if (circle.CircleValue == 0) {
						circle.SetCircleValue (0);
						circle.DisableCircle ();
					}
				}
				myMiddleCircle.DisableCircleButton ();
			}
			break;
		case TutorialState.GreenOnly: // Green Only
			// Check if player reached 5
			foreach (SevenCircle circle in myFourCircles) {
				if (circle.CircleValue == 0) {
					disabledCount++;
				}
			}
			if (tutorialSevensCount < 5) {
				for (int i = 0; i < myFourCircles.Length; i++) {
					if (myFourCircles[i].CircleValue == 0) {
						myFourCircles[i].ResetCircle();
						if (currentScore > 28) { // Don't go above 35 when doing this, so 28 % 7 != 0
							myFourCircles [i].SetCircleValue (1); // Awfull hack, magic number, check random list. First pos that is bigger then 0
						} else {
							myFourCircles [i].SetCircleValue (regularNumbers [UnityEngine.Random.Range (5, 9)]);
						}
					}
				}
			} else {
				foreach (SevenCircle circle in myFourCircles) {
					circle.SetCircleValue (0);
					circle.DisableCircle();
				}
				tutorialState = TutorialState.RedCircle;
				SpawnTutorialNext ();
				return;
			}
			if (currentScore >= 21 && 
				currentScore % 7 == 0) {
				for (int i = 0; i < myFourCircles.Length; i++) {
					myFourCircles[i].SetDisabledValue (myFourCircles[i].CircleValue);
				}
				tutorialState = TutorialState.RedCircle;
			}
			break;
		case TutorialState.RedCircle: // Red Numbers
			// Check if player reached 7, meaning there were previous 7's that we need to disable
			if (tutorialSevensCount == 4) {
				for (int i = 0; i < myFourCircles.Length; i++) {
					if (myFourCircles[i].CircleValue == 0) {
						myFourCircles [i].ResetCircle ();
						myFourCircles [i].SetCircleValue (regularNumbers [UnityEngine.Random.Range (5, 9)]);
					}
				}
				if (currentScore > 0 && currentScore % 7 == 0) {
					for (int i = 0; i < myFourCircles.Length; i++) {
						myFourCircles [i].SetDisabledValue (myFourCircles[i].CircleValue);
					}
				} else {
					for (int i = 0; i < myFourCircles.Length; i++) {
						if (myFourCircles[i].CircleValue == 0) {
							myFourCircles[i].ResetCircle();
												
							if (currentScore > 40) { // Same thing as with the GreeOnly
								myFourCircles[i].SetCircleValue(1); // Awfull hack, magic number, check random list. First pos that is bigger then 0
							} else {
								myFourCircles[i].SetCircleValue (regularNumbers [UnityEngine.Random.Range (5, 9)]);
							}
						}
					}
				}
				return;
			} else {
				foreach (SevenCircle circle in myFourCircles) {
					if (circle.CircleValue == 0) {
						disabledCount++;
					}
				}
			}

			// If player has disabled 4 circles && his tutoral sevens count is 5, it means we are at the beginning of the red circles
			if (disabledCount == 4 && tutorialSevensCount == 5) {
				// Check for all 4 circles
				for (int i = 0; i < myFourCircles.Length; i++) {
					if (i == 1) {
						myFourCircles [i].ResetCircle ();
						myFourCircles [i].SetCircleValue (-4);
					} else if (myFourCircles [i].CircleValue == 0) {
						myFourCircles [i].ResetCircle ();
						myFourCircles [i].SetDisabledValue (regularNumbers [UnityEngine.Random.Range (5, 9)]);
					} else {
						myFourCircles [i].SetDisabledValue (myFourCircles[i].CircleValue);
					}
				}
				DialogueManager.Instance.DisplayBottomMessage ("Red Satellites will subtract from the center", 7f);
			} else if (tutorialSevensCount < 7) { // Check if player reached 7 during red circles.  He hits 7 and blocks the potential double regular numbers
				for (int i = 0; i < myFourCircles.Length; i++) {
					if (myFourCircles[i].CircleValue == 0) {
						myFourCircles [i].ResetCircle ();
						if (currentScore > 49) {
							myFourCircles [i].SetCircleValue (1); // Awfull hack, magic number, check random list. First pos that is bigger then 0
						} else {
							myFourCircles [i].SetCircleValue (regularNumbers [UnityEngine.Random.Range (2, regularNumbers.Count)]);
						}
					} else {
						myFourCircles [i].SetCircleValue (myFourCircles[i].CircleValue);
					}
				}
			} else {
				foreach (SevenCircle circle in myFourCircles) {
					circle.SetCircleValue (0);
					circle.DisableCircle ();
				}
				tutorialState = TutorialState.Bomb;
				SpawnTutorialNext ();
			}

			// If we got valid moves but there accidentally is a 7
			// Force to a bomb phase for the tutorial
			if (currentScore > 0 && currentScore % 7 == 0) {
				for (int i = 0; i < myFourCircles.Length; i++) {
					myFourCircles [i].SetDisabledValue (myFourCircles[i].CircleValue);
				}
				tutorialSevensCount = 6;
				tutorialState = TutorialState.Bomb;
			}
			break;
		case TutorialState.Bomb: // Bomb
			// Can't loose a life in this phase of the tutorial so we can do this check on enable
			myMiddleCircle.DisableCircleButton ();
			// Check if player reached 7, meaning there were previous 7's that we need to disable
			foreach (SevenCircle circle in myFourCircles) {
				if (circle.CircleValue == 0) {
					disabledCount++;
				}
			}
			if (disabledCount == 4 && 
			    tutorialSevensCount == 7) {
				for (int i = 0; i < myFourCircles.Length; i++) {
					myFourCircles [i].ResetCircle ();
					if (i == 1) {
						myFourCircles [i].SetDisabledValue (-10);
					} else if (myFourCircles [i].CircleValue == 0) {
						myFourCircles [i].SetCircleValue (regularNumbers [UnityEngine.Random.Range (0, 5)]);
					} else {
						myFourCircles [i].SetCircleValue (myFourCircles[i].CircleValue);
					}
				}
				DialogueManager.Instance.DisplayBottomMessage ("It’s possible, and sometimes unavoidable, for your center number to be negative", 7f);
			} else if (currentScore > -14) {
				myMiddleCircle.DisableCircleButton ();
				for (int i = 0; i < myFourCircles.Length; i++) {
					if (myFourCircles[i].CircleValue == 0) {
						myFourCircles [i].ResetCircle ();
						myFourCircles [i].SetCircleValue (regularNumbers [UnityEngine.Random.Range (0, 5)]); // Little more negatives
					}
				}
			} else {
				for (int i = 0; i < myFourCircles.Length; i++) {
					if (i == 1) {
						myFourCircles [i].ResetCircle ();
						myFourCircles [i].SetCircleValue (-10);
					} else if (myFourCircles [i].CircleValue == 0) {
						myFourCircles [i].ResetCircle ();
						myFourCircles [i].SetDisabledValue (1); // Smallest positive
					} else {
						myFourCircles [i].SetDisabledValue (myFourCircles[i].CircleValue);
					}
				}
				DialogueManager.Instance.DisplayBottomMessage ("Using a Glitch will reset your center number, but also costs a life.  Use them wisely.", 7f);
				tutorialState = TutorialState.Life;
			}
			break;
		case TutorialState.Life: // Life
			for (int i = 0; i < myFourCircles.Length; i++) {
				if (i == 1) {
					myFourCircles [i].ResetCircle ();
					myFourCircles [i].SetCircleValue (77);
				}
			}
			DialogueManager.Instance.DisplayBottomMessage ("Excellent play will reward you with more lives. Here’s one for free", 6f);
			tutorialState = TutorialState.LaterUse;
			break;
		case TutorialState.LaterUse: // Use for later x7 and Later Use
			for (int i = 0; i < myFourCircles.Length; i++) {
				if (myFourCircles [i].CircleValue == 0) {
					myFourCircles [i].ResetCircle ();
					myFourCircles [i].SetDisabledValue (10);
				} else {
					myFourCircles [i].SetDisabledValue (myFourCircles[i].CircleValue);
				}
			}

			// Enable stored circle
			storedLabel.SetActive (true);
			myStoredCircle.ResetCircle ();
			emptyStoredSlot.SetActive (true);
			saveForLaterButton.SetActive (true);

			DialogueManager.Instance.HideBottomDialogueBox ();
			// Display tutorial text
			DialogueManager.Instance.DisplayTopMessage ("Tap on saved slot", 6f);
			tutorialState = TutorialState.SpecialSeven;
			break;
		case TutorialState.SpecialSeven: // x7
			for (int i = 0; i < myFourCircles.Length; i++) {
				if (myFourCircles [i].CircleValue == 10) {
					myFourCircles [i].SetCircleValue (myFourCircles [i].CircleValue);
					myFourCircles [i].EnableCircleSelection ();
				}
			}
			// Display tutorial text
			DialogueManager.Instance.DisplayTopMessage ("Tap on x7 satellite to save it for later", 10f);
			break;
		case TutorialState.StoredSeven: // Allow quanteen circle
			if (currentScore < 5) {
				for (int i = 0; i < myFourCircles.Length; i++) {
					if (myFourCircles [i].CircleValue == 0) {
						myFourCircles [i].ResetCircle ();
						myFourCircles [i].SetCircleValue (6);
					} else {
						myFourCircles [i].SetDisabledValue (myFourCircles[i].CircleValue);
					}
				}
				// Close top dialogue
				if (DialogueManager.Instance.topDialogue.gameObject.activeInHierarchy) {
					DialogueManager.Instance.HideTopDialogueBox ();
				}
			} else {
				for (int i = 0; i < myFourCircles.Length; i++) {
					if (myFourCircles [i].CircleValue == 0) {
						myFourCircles [i].ResetCircle ();
						myFourCircles [i].SetValueOnly (regularNumbers [UnityEngine.Random.Range (0, 10)]);
					}
					myFourCircles [i].SetDisabledValue (myFourCircles [i].CircleValue);
				}

				// Display tutorial text
				DialogueManager.Instance.DisplayTopMessage ("Tap on saved slot twice to use it", 8f);
				tutorialState = TutorialState.UsedSeven;
			}
			break;
		case TutorialState.UsedSeven: // used quanteen circle
			DialogueManager.Instance.DisplayTopMessage ("Claiming same numbers will not reset satellites", 7f);
			for (int i = 0; i < myFourCircles.Length; i++) {
				if (myFourCircles [i].CircleValue == 0) {
					myFourCircles [i].ResetCircle ();
					myFourCircles [i].SetCircleValue (regularNumbers [UnityEngine.Random.Range (0, 10)]);
				} else {
					myFourCircles [i].SetCircleValue (myFourCircles[i].CircleValue);
				}
			}
			tutorialState = TutorialState.Submited;
			break;
		case TutorialState.Submited: // Submitded Numbers and Save For Later Slot
			// Display tutorial text
			DialogueManager.Instance.DisplayTopMessage ("You got it, good luck", 3f);
			tutorialState = TutorialState.End;
			SpawnNextNumber ();
			break;
		case TutorialState.End: // End Tutorial
			nextLabel.SetActive (true);
			emptyNextSlot.SetActive (true);
			myNextCircle.EnableCircle ();
			GameData gdata = DataManager.GetGameData ();
			gdata.IsTutorialCompleted = true;
			DataManager.StoreGameData (gdata);
			isTutorialCompleted = true;
			SpawnNextNumber ();
			break;
		}
	}

	/// <summary>
	/// Gets the next circle.
	/// 1. Gameplay depends on PlayerLevel and currentScore
	/// to generate a random number.
	/// 2. Start by checking if player is starting a bomb
	/// if no empty screens are left and he is not in red zone,
	/// spawn a bomb
	/// 3. Second check is for giving dum numbers something
	/// or if they have made more then 6 moves
	/// 4. Great one and give them some points
	/// 5. Check if we are in danger and offer him the new life
	/// </summary>
	int GetNextCircle() {

		CircleState currentState = GetCurrentState ();

		// Catch last minute the occasions where there are 3 bombs, or there is
		// a chance to make player a live replacement by offering him more red circles
		switch (currentState) {
		case CircleState.ThreeBombs: // 3 Bombs or  3 Normal Reds
			return CalculateWithThreeBombs ();
		case CircleState.ThreeRed: // 3 Red Numbers
			int randomRedChance = UnityEngine.Random.Range (0, 100);
			if (randomRedChance < 40) { // Give more Red Numbers
				return regularNumbers [UnityEngine.Random.Range (0, 5)];
			}
			break;
		case CircleState.ConsecutiveFour:
			if (lifeCount < maxLives) {
				consecutivePositiveSevens++;
				return 77;
			}
			break;
		case CircleState.ConsecutiveSeven:
			consecutivePositiveSevens++;
			return 10;
		case CircleState.ConsecutiveNegatives:
			consecutiveNegativeSevens++;
			return -10;
		case CircleState.ExtraLife: // Extra life, but it's already on board
		case CircleState.SpecialSeven: // Special seven, but it's already on board
			break;
		}
		int outcome = 0;
		int outcomeType = 0;

		tempLevel = playerLevel;
		// Check if the value of the current score
		// is higher then required to move to the next level.
		// We can move to higher level, but not to the next one if we haven't
		// reached a level pased previous one.
		// Require Level from score
		if (playerLevel < DataReference.requiredForNextLevel.Count) {
			if (currentScore > DataReference.requiredForNextLevel [playerLevel]) {
				for (int i = 0; i < DataReference.requiredForNextLevel.Count; i++) {
					if (currentScore > DataReference.requiredForNextLevel [i]) {
						tempLevel++;
						if (tempLevel > 5) {
							tempLevel = 5;
						}
					}
				}
			}
		}

		// Randoms for calculation to decide what the outcome will be
		float overallCalculation = UnityEngine.Random.Range (0.0f, 1.0f);
		float innerCalculation = UnityEngine.Random.Range (0.0f, 1.0f);
		float tempIterator = 0f;
		for (int i = 0; i < 3; i++) {	// 0 = Green, 1 = Red, 2 = White
			float chanceCalculation = 0f;
			// First task, decide where we are at.  If we are at Green
			// Decide if it will be green, red, white
			// Green - 1, 3, 4, 6, 7
			switch (i) {
			case 0: // Green Chance
				tempIterator += DataReference.chanceForGreen [tempLevel];
				for (int j = 0; j < DataReference.chanceForGreen.Count; j++) {
					switch (j) {
					case 0:
						chanceCalculation += DataReference.chanceForOne [tempLevel];
						outcomeType = 1;
						break;
					case 1:
						chanceCalculation += DataReference.chanceForThree [tempLevel];
						outcomeType = 3;
						break;
					case 2:
						chanceCalculation += DataReference.chanceForFour [tempLevel];
						outcomeType = 4;
						break;
					case 3:
						chanceCalculation += DataReference.chanceForSix [tempLevel];
						outcomeType = 6;
						break;
					case 4:
						chanceCalculation += DataReference.chanceForSeven [tempLevel];
						outcomeType = 7;
						break;
					}
					// Check where we hit and decide what the color is
					// if we hit green, decide what green number are we at
					if (innerCalculation < chanceCalculation) {
						outcome = outcomeType;
						break;
					}
				}
				break;
			case 1: // Red Chance
				tempIterator += DataReference.chanceForRed [tempLevel];
				for (int j = 0; j < DataReference.chanceForRed.Count; j++) {
					switch (j) {
					case 0:
						chanceCalculation += DataReference.chanceForOne [tempLevel];
						outcomeType = -1;
						break;
					case 1:
						chanceCalculation += DataReference.chanceForThree [tempLevel];
						outcomeType = -3;
						break;
					case 2:
						chanceCalculation += DataReference.chanceForFour [tempLevel];
						outcomeType = -4;
						break;
					case 3:
						chanceCalculation += DataReference.chanceForSix [tempLevel];
						outcomeType = -6;
						break;
					case 4:
						chanceCalculation += DataReference.chanceForSeven [tempLevel];
						outcomeType = -7;
						break;
					}
					// Check where we hit and decide what the color is
					// if we hit green, decide what red number are we at
					if (innerCalculation < chanceCalculation) {
						outcome = outcomeType;
						break;
					}
				}
				break;
			case 2: // White Chance
				tempIterator += DataReference.chanceForWhite [tempLevel];
				for (int j = 0; j < DataReference.chanceForWhite.Count; j++) {
					switch (j) {
					case 0:
						chanceCalculation += DataReference.chanceForBomb [tempLevel];
						if (previousNumber == -10) {
							outcomeType = regularNumbers [UnityEngine.Random.Range (0, regularNumbers.Count)];
						} else {
							outcomeType = -10;
						}
						break;
					case 1:
						chanceCalculation += DataReference.chanceForSpecialSeven [tempLevel];
						if (currentState == CircleState.SpecialSeven || currentScore > 111) { // Specials to low cliqued here
							int[] random = new int[] {
								-7, -6, -4, -3, -1,
								1, 3, 4, 6, 7, -10
							};
							outcomeType = random [UnityEngine.Random.Range (0, random.Length)];
						} else {
							outcomeType = 10;
						}
						break;
					case 2:
						chanceCalculation += DataReference.chanceForExtraLife [tempLevel];
						if (lifeCount >= maxLives || currentState == CircleState.ExtraLife) {
							int[] random = new int[] {
								-7, -6, -4, -3, -1,
								1, 3, 4, 6, 7, -10
							};
							outcomeType = random [UnityEngine.Random.Range (0, random.Length)];
						} else if (lifeCount < maxLives) { // Offer that bastard a life
							outcomeType = 77;
						}
						break;
					}
					if (innerCalculation < chanceCalculation) {
						outcome = outcomeType;
						break;
					}
				}
				break;
			}

			// this is the first believe check
			// if we are here, we offer only red or white numbers,
			// so we need to avoid those whites that we apear when
			// we calculate the sum for the red and other check for white ones
			if (overallCalculation < tempIterator) {
				break;
			}
		}

		return outcome;
	}

	/// <summary>
	/// Determines whether there is a special need in situations
	/// with 3 bombs or 3 reds, since we need as player to be in 
	/// a state to be able to loose or be stopped to loose by dropping more reds
	/// or dropping x7s.
	/// </summary>
	/// <returns>The current state.</returns>
	CircleState GetCurrentState() {
		if (consecutivePositiveSevens == 4) {
			foreach (SevenCircle circle in myFourCircles) {
				if (circle.CircleValue == 77) { // Extra life
					return CircleState.ExtraLife;
				}
			}
			return CircleState.ConsecutiveFour;
		} else if (consecutivePositiveSevens == 8) {
			foreach (SevenCircle circle in myFourCircles) {
				if (circle.CircleValue == 10) { // Special Seven
					return CircleState.SpecialSeven;
				}
			}
			return CircleState.ConsecutiveSeven;
		}
		// Three bombs or reds
		int redCount = 0;
		int bombCount = 0;
		foreach (SevenCircle circle in myFourCircles) {
			int value = circle.CircleValue;
			if (value < 0 && value > -10) {
				redCount++;
				if (redCount >= 3 || (redCount >= 2 && bombCount == 1)) { // Three reads and a color in one of the fields
					return CircleState.ThreeRed;
				}
			} else if (value == -10) {
				bombCount++;
				if (bombCount >= 3) { // Three reads and a color in one of the fields
					return CircleState.ThreeBombs;
				}
			} else if (value == 10) {
				return CircleState.SpecialSeven;
			} else if (value == 77) {
				return CircleState.ExtraLife;
			}
		}
		// Only if negative
		if (consecutiveNegativeSevens == 3 || consecutiveNegativeSevens == 6 || consecutiveNegativeSevens == 10) {
			return CircleState.ConsecutiveNegatives;
		}

		return CircleState.Normal;
	}

	/// <summary>
	/// Calculates the next circle for game play
	/// with three bombs
	/// </summary>
	/// <returns>The with three bombs.</returns>
	int CalculateWithThreeBombs() {
		int positiveValue = 0;
		for (int i = 0; i < myFourCircles.Length; i++) {
			if (myFourCircles [i].CircleValue != -10) {
				positiveValue = myFourCircles [i].CircleValue;
				break;
			}
		}
		int nextVal = UnityEngine.Random.Range (0, 100);
		int additionalVal = UnityEngine.Random.Range (0, 100);
		if (nextVal < 44f) { // 44% Chance for Red
			if (additionalVal < 75f) { // 75% Chance for Sum of 3 bombs
				for (int i = 0; i < 5; i++) {
					if (currentScore != 0 && ((currentScore + positiveValue + regularNumbers [i]) % 7) == 0) {
						return regularNumbers [i];
					}
				}
			} else {
				return regularNumbers [UnityEngine.Random.Range (0, 5)];
			}
		} else if (nextVal < 92f) { // 48% Chance for Green
			if (additionalVal < 75f) { // 75% Chance for Sum of 3 bombs
				for (int i = 5; i < regularNumbers.Count; i++) {
					if (currentScore != 0 && ((currentScore + positiveValue + regularNumbers [i]) % 7) == 0) {
						return regularNumbers [i];
					}
				}
			} else {
				return regularNumbers [UnityEngine.Random.Range (5, 10)]; // Last 5 are Green
			}
		} else { // 8% Chance for white (60% Chance for Bomb, 30% Chicance for x7, 10% Chance for Life)
			if (additionalVal < 60f) {
				return -10;
			} else if (additionalVal < 90f) {
				return 10;
			} else { // Awkward life rewarding
				return 77;
			}
		}

		return regularNumbers [UnityEngine.Random.Range (0, 10)];
	}

	#endregion

	#region Tap & Select Circles Methods
	/// <summary>
	/// On the start of the Game we can use the saved circle
	/// so we need to be able to select it with at least one click somewhere.
	/// That's where click on background feature comes in.  Also, if one of the 
	/// active circles is selected, main background for the visual indicator that
	/// the selection is enabled is changed color.  All of the circles are check of priorities
	/// and those with the enabled circle selection(EnableCircleSelection), will 
	/// show the circle and allow for the use.  For start, when entering the sequence
	/// we need to move the next number to the storage box so it replaces the used
	/// encase the storage didn't exist this step is skipped
	/// </summary>
	public void EnableCircleSelection() {
		boardBackground.color = selectionEnabledColor;
		if (isSelectionEnabled) {
			if (myStoredCircle.CircleValue == 0) {
				ResetCircleSelection ();
			} else {
				StartCoroutine ("MoveStoredCircle");
			}
		} else if (!isSwype && !isSelectionEnabled) {
			if (!isTutorialCompleted) {
				if (tutorialState == TutorialState.SpecialSeven) { // Activate numbers for tutorial special seven
					SpawnTutorialNext ();
				}
				if (tutorialState == TutorialState.StoredSeven) { // Storing and mixing Quanteens
					ResetCircleSelection ();
				} else if (tutorialState == TutorialState.UsedSeven) { // Displaying Quanteens
					isSelectionEnabled = true;
					myStoredCircle.EnableCircleSelection ();
				}
			} else {
				isSelectionEnabled = true;
				SevenOutManager.Instance.PlayClickSound ();
				foreach (SevenCircle circle in myFourCircles) {
					circle.EnableCircleSelection ();
				}
				if (myStoredCircle.CircleValue == 0) {
					myStoredCircle.DisableCircleSelection ();
				} else {
					myStoredCircle.EnableCircleSelection ();
				}
			}
		} else {
			ResetCircleSelection ();
		}
	}

	/// <summary>
	/// When the swipe is active, we don't want to have any clicks on any of 
	/// the circles.  So to prevent checking in every case if the swipe is active
	/// within the click events of the circles, we got all of that covered in this one
	/// and just check if the swipe is active
	/// </summary>
	/// <param name="data">Data.</param>
	public void CheckBeginDrag(BaseEventData data) {
		if (currentCircle == null) {
			// Check if there is an actual swipe was made
			PointerEventData pData = (PointerEventData)data;
			Vector2 dragDelta = pData.delta;

			if (dragDelta.magnitude >= 8) {
				isSwypedFromStoredButton = true;
				BeginSwype (data);
			}
		}
	}

	/// <summary>
	/// Check for end drag and reset the swipe if it's not enabled
	/// </summary>
	public void CheckEndDrag() {
		if (isSwypedFromStoredButton) {
			isSwypedFromStoredButton = false;
			EndSwype ();
		}
	}

	/// <summary>
	/// Case when we swipe the main circle and it will be
	/// stored for later
	/// </summary>
	/// <param name="circle">Circle.</param>
	public void StoreCircleForLater(SevenCircle circle) {
		// Track X7 usage
		TrackStoredCircles (circle.CircleValue);

		if (myStoredCircle.CircleValue == 0) {
			// Hack for the tutorial
			if (tutorialState == TutorialState.SpecialSeven) {
				tutorialState = TutorialState.StoredSeven;
				// Enable socket that were set off by x7
				for (int i = 0; i < myFourCircles.Length; i++) {
					if (myFourCircles [i].IsCircleDisabled) {
						myFourCircles [i].SetCircleValue(myFourCircles[i].CircleValue);
					}
				}
			}
			StartCoroutine ("MoveCircleToSlot", circle);
		} else {
			StartCoroutine ("SwapCircles", circle);
		}

		SevenOutManager.Instance.PlaySwapSound ();
		ResetCircleSelection ();
	}

	IEnumerator MoveCircleToSlot(SevenCircle circle) {
		isBoardReady = false;
		RectTransform target = myStoredCircle.GetComponent<RectTransform> ();
		float maxValue = .25f;
		float duration = 0;

		Vector2 targetScale = new Vector2 (3.0f, 3.0f);
		Transform tr = circle.transform;
		targetScale = new Vector2 (.7f, .7f);
		while (duration < maxValue) {
			tr.position = Vector2.Lerp (tr.position, target.position, duration / maxValue * 0.25f);
			tr.localScale = Vector2.Lerp (tr.localScale, targetScale, duration / maxValue * 0.25f);
			duration += Time.unscaledDeltaTime;
			yield return null;
		}
		myStoredCircle.SetCircleValue (circle.CircleValue);
		circle.ScaleCircleToZero ();
		circle.SetCircleValue (0);

		isBoardReady = true;
		SpawnNextNumber ();
	}

	IEnumerator MoveStoredCircle() {
		isBoardReady = false;
		RectTransform target = myMiddleCircle.GetComponent<RectTransform> ();
		float maxValue = .25f;
		float duration = 0;

		Vector2 targetScale = new Vector2 (3.0f, 3.0f);
		Transform tr = myStoredCircle.transform;
		targetScale = new Vector2 (1.5f, 1.5f);
		while (duration < maxValue) {
			tr.position = Vector2.Lerp (tr.position, target.position, duration / maxValue * 0.25f);
			tr.localScale = Vector2.Lerp (tr.localScale, targetScale, duration / maxValue * 0.25f);
			duration += Time.unscaledDeltaTime;
			yield return null;
		}
		UseStoredCircle ();

		isBoardReady = true;
	}

	IEnumerator SwapCircles(SevenCircle circle) {
		isBoardReady = false;
		float maxValue = .25f;
		float duration = 0;

		RectTransform circleRectTr = circle.GetComponent<RectTransform> ();
		RectTransform storedRectTr = myStoredCircle.GetComponent<RectTransform> ();
		Vector2 circleTaretScale = new Vector2 (.7f, .7f);
		Vector2 circleTargetPos = storedRectTr.position;
		Vector2 storedTargetScale = new Vector2 (1.5f, 1.5f);
		Vector2 storedTargetPos = circleRectTr.position;
		while (duration < maxValue) {
			circleRectTr.position = Vector2.Lerp (circleRectTr.position, circleTargetPos, duration / maxValue * 0.25f);
			circleRectTr.localScale = Vector2.Lerp (circleRectTr.localScale, circleTaretScale, duration / maxValue * 0.25f);
			storedRectTr.position = Vector2.Lerp (storedRectTr.position, storedTargetPos, duration / maxValue * 0.25f);
			storedRectTr.localScale = Vector2.Lerp (storedRectTr.localScale, storedTargetScale, duration / maxValue * 0.25f);
			duration += Time.unscaledDeltaTime;
			yield return null;
		}
		int lastValue = circle.CircleValue;
		circle.SetCircleValue (myStoredCircle.CircleValue);
		myStoredCircle.SetCircleValue (lastValue);
		circle.ReturnCircle ();
		myStoredCircle.ReturnCircle ();

		// Store the game info here as well
		StoreUnfinishedGame ();
	}

	/// <summary>
	/// Uses the stored circle.
	/// </summary>
	public void UseStoredCircle() {
		bool isSpecial = false;
		// We handle applying stored circle value seperate because
		// that way we will decouple graphing it in the middle
		// circle and count down its value during the fading transition
		if (myStoredCircle.CircleValue < 10 && 
			myStoredCircle.CircleValue > 0) {
			currentScore += myStoredCircle.CircleValue;
			SevenOutManager.Instance.PlayGreenCircleSound ();
		} else if (myStoredCircle.CircleValue < 0 && 
			myStoredCircle.CircleValue > -10) {
			currentScore += myStoredCircle.CircleValue;
			SevenOutManager.Instance.PlayRedCircleSound ();
		} else if (myStoredCircle.CircleValue == -10) {
			currentScore = 0;
			// Play visual effect for burst
			effectIndicator.ShowBombIndicator ();
			LooseLife ();
			SevenOutManager.Instance.PlayBombSound ();
		} else if (myStoredCircle.CircleValue == 10) {
			currentScore *= 7;
			isSpecial = true;
			SevenOutManager.Instance.PlaySpecialSevenSound ();
		} else if (myStoredCircle.CircleValue == 77) {
			AddLife ();
			SevenOutManager.Instance.PlayAddLifeSound ();
		}
		currentScore = Mathf.Clamp (currentScore, -7777, 77777);
		SpecialSevenUsed (isSpecial);
		myMiddleCircle.SetCircleValue (currentScore);
		myScoreText.text = totalScore.ToString ();
		CheckMultipleOfSeven ();

		myStoredCircle.ResetCircle ();
		ResetCircleSelection ();
		StoreUnfinishedGame ();
	}

	/// <summary>
	/// Called when one or more circles have clicked circle
	/// selection feature so if there are more of them enabled, 
	/// others will be disabled, and also set the image
	/// of the layer color to visually indicate that selection is enabled
	/// </summary>
	public void ResetCircleSelection() {
		foreach (SevenCircle circle in myFourCircles) {
			if (circle != currentCircle) {
				circle.DisableCircleSelection ();
			}
		}
		myStoredCircle.DisableCircleSelection ();

		boardBackground.color = selectionDisabledColor;
		isSelectionEnabled = false;
	}
	#endregion

	#region Visual Indicators for Game Play Methods

	/// <summary>
	/// Method for Animating value spawn
	/// If we have less then 4 lives, check which
	/// ones are not active.  Then fade out the plusOne
	/// indicator after the visual indicator has finished doing its
	/// stuff
	/// </summary>
	void AddLife() {
		// Add one Life at the time
		if (lifeCount < maxLives) {
			lifeCount++;
			StartCoroutine ("MoveLife");
			CheckLife ();
		} else {
			lifeCircle.SetActive (false);
			lifeCircle.transform.position = myMiddleCircle.transform.position;
		}
	}

	IEnumerator MoveLife() {
		RectTransform target = null;
		foreach (Image life in myLivesContainer) {
			if (life.GetComponent<Image> ().sprite == lostLifeSprite) {
				target = life.GetComponent<RectTransform> ();
				break;
			}
		}
		lifeCircle.GetComponent<Image> ().sprite = (currentCircle != null ? currentCircle : myStoredCircle).myCircleImage.sprite;
		float maxValue = .25f;
		float duration = 0;

		Vector2 targetScale = new Vector2 (3.0f, 3.0f);
		Transform tr = lifeCircle.transform;
		// First Scale it from zero
		tr.localScale = Vector2.zero;
		lifeCircle.SetActive (true);
		while (duration < maxValue) {
			tr.localScale = Vector2.Lerp (tr.localScale, targetScale, duration / maxValue);
			duration += Time.unscaledDeltaTime;
			yield return null;
		}

		// Move it to the new live
		duration = 0;
		maxValue = .5f;
		targetScale = new Vector2 (.4f, .4f);
		while (duration < maxValue) {
			tr.position = Vector2.Lerp (tr.position, target.position, duration / maxValue * 0.25f);
			tr.localScale = Vector2.Lerp (tr.localScale, targetScale, duration / maxValue * 0.25f);
			duration += Time.unscaledDeltaTime;
			yield return null;
		}
		lifeCircle.SetActive (false);
		SetLiveCircles ();
		tr.position = myMiddleCircle.transform.position;
	}

	void LooseLife() {
		// Change lives count
		// Check for live count
		// Change colors
		lifeCount--;
		consecutivePositiveSevens = 0;
		SetLiveCircles ();

		// Play circle shake if challenging last live
		StartCoroutine (ShakeBoard (0.12f, 10.0f));
		CheckLife ();
	}

	void SetLiveCircles() {
		for (int i = 0; i < maxLives; i++) {
			if (i < lifeCount) {
				myLivesContainer [i].sprite = regularLifeSprite;
			} else {
				myLivesContainer [i].sprite = lostLifeSprite;
			}
		}
	}

	IEnumerator ShakeBoard(float shakeDuration, float shakeAmount)
	{
		while (shakeDuration > 0)
		{
			Vector2 pos = gameBoard.position + UnityEngine.Random.insideUnitSphere * shakeAmount;
			gameBoard.position = pos;
			shakeDuration -= Time.unscaledDeltaTime;
			yield return null;
		}
		StartCoroutine (ReturnBoard ());
	}

	IEnumerator ReturnBoard() {   
		float returnTime = .1f;
		while (returnTime > 0) {   
			gameBoard.position = Vector2.Lerp (gameBoard.position, initialPosition, Time.deltaTime * 20f);
			foreach (SevenCircle circle in myFourCircles) {
				Transform tr = circle.transform;
				tr.position = Vector2.Lerp (tr.position, circle.InitialPosition, Time.deltaTime * 20f);
			}
			returnTime -= Time.unscaledDeltaTime;
			yield return null;
		}
		gameBoard.position = initialPosition;
		foreach (SevenCircle circle in myFourCircles) {
			circle.ReturnCircle ();
		}   
	}

	void CheckLife() {
		lifeCount = Mathf.Clamp (lifeCount, 0, maxLives);
		if (lifeCount > 1) {
			for (int i = 0; i < maxLives; i++) {
				if (myLivesContainer [i].gameObject.activeInHierarchy) {
					myLivesContainer [i].GetComponent<Animator>().SetBool ("IsPulsing", false);
				}
			}
			if (pulseBackground.gameObject.activeInHierarchy) {
				pulseBackground.GetComponent<Animator>().SetBool ("IsPulsing", false);
				pulseBackground.gameObject.SetActive (false);
			}
		} else if (lifeCount == 1) {
			for (int i = 0; i < maxLives; i++) {
				myLivesContainer [i].GetComponent<Animator>().SetBool ("IsPulsing", true);
			}
			pulseBackground.gameObject.SetActive (true);
			pulseBackground.GetComponent<Animator>().SetBool ("IsPulsing", true);
		} else if (lifeCount <= 0) {
			GameEnded ();
		}
	}

	#endregion

	#region PlayerLevel & Reset and Spawn Circles Methodss
	/// <summary>
	/// Simulate player level and save it so 
	/// the chance for better numbers will increment with 
	/// his prosperous moves
	/// </summary>
	void CheckPlayerLevel() {
		int totalLevels = DataReference.requiredForNextLevel.Count;
		if (totalScore > DataReference.requiredForNextLevel [playerLevel]) {
			playerLevel++;
			playerLevel = Mathf.Clamp (playerLevel, 0, totalLevels);
		}
	}

	/// <summary>
	/// Resets middle and one of the circles so they don't break the swype.
	/// Also, the previewCircle and side effects are called.  Put everything similar
	/// in the same method.  Reset and position everything that is related to this step
	/// execpt the behaviour transition for the outter circles which is handled with
	/// parallel method call
	/// </summary>
	void ResetCircles() {
		currentScore = 0;
		myMiddleCircle.SetCircleValue (0);
		currentCircle = null;
		myPreviewCircle.ResetCircle ();
		if (gameObject.activeInHierarchy) {
			StartCoroutine ("ScatterCircles");
		} else {
			SpawnNextNumber ();
		}
		ResetCircleSelection ();

		isSwype = false;
	}

	void ResetMiddleCircle() {
		currentScore = 0;
		myMiddleCircle.SetCircleValue (0);
		currentCircle = null;
		myPreviewCircle.ResetCircle ();
		ResetCircleSelection ();
		foreach (SevenCircle circle in myFourCircles) {
			circle.SetCircleValue (circle.CircleValue);
		}

		// Store the game info here as well
		StoreUnfinishedGame ();

		// Check if there are still some possible moves
		// After the game has been stored because we need the latest values
		CheckPossibleMoves();
	}

	/// <summary>
	/// Method to make the circles scatter into the outter space
	/// as a transition between the actions
	/// </summary>
	/// <returns>The circles.</returns>
	IEnumerator ScatterCircles() {
		isBoardReady = false;
		float scatterTime = .4f;
		float scatterSmooth = 15.0f;
		float scatterValue = Screen.width * .15f;

		while (scatterTime > 0) {
			foreach (SevenCircle circle in myFourCircles) {
				Transform tr = circle.transform;
				switch (circle.CircleIndex) {
				case 0:
					tr.position = Vector2.Lerp (tr.position, new Vector2 (tr.position.x - scatterValue, tr.position.y), Time.deltaTime * scatterSmooth);
					break;
				case 1:
					tr.position = Vector2.Lerp (tr.position, new Vector2 (tr.position.x + scatterValue, tr.position.y), Time.deltaTime * scatterSmooth);
					break;
				case 2:
					tr.position = Vector2.Lerp (tr.position, new Vector2 (tr.position.x, tr.position.y + scatterValue), Time.deltaTime * scatterSmooth);
					break;
				case 3:
					tr.position = Vector2.Lerp (tr.position, new Vector2 (tr.position.x, tr.position.y - scatterValue), Time.deltaTime * scatterSmooth);
					break;
				}
			}			
			scatterTime -= Time.unscaledDeltaTime;
            yield return null;
        }
        foreach (SevenCircle circle in myFourCircles) {
            circle.ResetCircle();
        }
		SpawnNextNumber ();

		// Store the game info here as well
		StoreUnfinishedGame ();
	}
	#endregion

	#region Game Ended OverCirlce Spawning Methods
	/// <summary>
	/// Pre-Flight for the end of the game when we don't
	/// have positive moves left to make
	/// Since we want to give the player some indicator
	/// that we are at the end, we want to disable input
	/// as well while the indicator is up
	/// </summary>
	void PreEndGame() {
		SevenOutManager.Instance.PlaySubtractScoreSound ();
		isBoardReady = false;
		if (!pulseBackground.gameObject.activeInHierarchy) {
			pulseBackground.GetComponent<Animator>().SetBool ("IsPulsing", true);
			pulseBackground.gameObject.SetActive (true);
		}
		Invoke ("GameEnded", 1);
	}

	/// <summary>
	/// Ends the game and call GameOver Panel and all related data
	/// </summary>
	void GameEnded() {
		isGameStarted = false;
        // get saved high scores and manage 
        // local high scores 
        // call Game Manager UI
        GameData gameData = DataManager.GetGameData();
        if (totalScore > gameData.Highscore || sevensCount > gameData.TotalSevenOuts) {
            if (totalScore > gameData.Highscore) {
                gameData.Highscore = totalScore;
            }
            if (sevensCount > gameData.TotalSevenOuts) {
                gameData.TotalSevenOuts = sevensCount;
            }
            DataManager.StoreGameData(gameData);
        }            
		// Reset the background color
		boardBackground.color = selectionDisabledColor;
        GameOverManager.Instance.GameEnded(totalScore, sevensCount, gameData.Highscore);
        SevenOutManager.Instance.ClearUnfinishedGame ();

		CheckScoreAchievements ();
		SendStatistics ();
	}

	void SendStatistics() {
		PostGameStats stats = new PostGameStats ();
		stats.FinalScore = totalScore;
		stats.TotalClaims = sevensCount;
		stats.TotalMoves = allMoves.Count;

		// Average move time
		float averageTime = 0.0f;
		for (int i = 0; i < allMoves.Count; i++) {
			averageTime += allMoves [i].TimeBetweenMoves;
		}
		if (allMoves.Count > 0) {
			stats.TimeBetweenMoves = averageTime / allMoves.Count;
		}

		// Average middle string when x7 is used
		averageTime = 0f;
		foreach (UsedSpecialSeven special in allUsedSpecialSevens) {
			averageTime += special.MiddleValue;
		}
		if (allUsedSpecialSevens.Count > 0) {
			stats.AverageSpecialSevenMiddleScore = averageTime / allUsedSpecialSevens.Count;
		} else {
			stats.AverageSpecialSevenMiddleScore = averageTime;
		}

		// Started Swipes
		stats.StartedSwipes = startedSwipes;

		// Average amount of glitches on board
		averageTime = 0f;
		float averageGlitchMiddle = 0f;
		for (int i = 0; i < allUsedGltches.Count; i++) {
			averageTime += allUsedGltches [i].GlitchesOnBoard;
			averageGlitchMiddle += allUsedGltches [i].MiddleValue;
		}
		if (allUsedGltches.Count > 0) {
			stats.AverageGlitchCount = averageTime / allUsedGltches.Count;
			stats.AverageGlitchMiddleScore = averageGlitchMiddle / allUsedGltches.Count; 
		}

		// The most saved number
		stats.MostStoredNumber = GetMostStoredNumber ();

		// Average Moves Before X7 is Saved
		averageTime = 0f;
		for (int i = 0; i < allSavesForLater.Count; i++) {
			if (i >= 1) {
				averageTime += allSavesForLater [i].LastMoveIndex - allSavesForLater [i - 1].LastMoveIndex;
			}
		}
		if (allSavesForLater.Count > 1) {
			stats.MovesBeforeSaves = averageTime / allSavesForLater.Count;
		}

		GameStatistics.SendPostGameInfo (stats);
	}

	#endregion

	#region Achievements
	/// <summary>
	/// Calculates the achievements when
	/// the player clicks on one of the 
	/// main circle
	/// </summary>
	void IncrementAchievements() {
		// Increment certain achievements for reaching different seven levels
		if (currentScore == 7) {
			ProgressManager.CompleteAchievement ("CgkIxZ-QpYccEAIQBg");
		} else if (currentScore == 14) {
			ProgressManager.CompleteAchievement ("CgkIxZ-QpYccEAIQBw");
		} else if (currentScore == 21) {
			ProgressManager.CompleteAchievement ("CgkIxZ-QpYccEAIQCA");
		} else if (currentScore == 28) {
			ProgressManager.CompleteAchievement ("CgkIxZ-QpYccEAIQCQ");
		} else if (currentScore == 35) {
			ProgressManager.CompleteAchievement ("CgkIxZ-QpYccEAIQAQ");
		} else if (currentScore == 42) {
			ProgressManager.CompleteAchievement ("CgkIxZ-QpYccEAIQAg");
		} else if (currentScore == 49) {
			ProgressManager.CompleteAchievement ("CgkIxZ-QpYccEAIQAw");
		} else if (currentScore == 56) {
			ProgressManager.CompleteAchievement ("CgkIxZ-QpYccEAIQBA");
		} else if (currentScore == 63) {
			ProgressManager.CompleteAchievement ("CgkIxZ-QpYccEAIQBQ");
		} else if (currentScore == 70) {
			ProgressManager.CompleteAchievement ("CgkIxZ-QpYccEAIQCg");
		} else if (currentScore == 77) {
			ProgressManager.CompleteAchievement ("CgkIxZ-QpYccEAIQCw");
		}

		// Iterate the glitch count on board
		// And increment the steps for the achievements
		// when the middle circle is complete with the 7
		int countBombs = 0;
		foreach (SevenCircle circle in myFourCircles) {
			if (circle.CircleValue == -10) {
				countBombs++;
			}
		}
		if (countBombs > 0) {
			switch (countBombs) {
			case 1:
				ProgressManager.CompleteAchievement ("CgkIxZ-QpYccEAIQEQ");
				break;
			case 2:
				ProgressManager.CompleteAchievement ("CgkIxZ-QpYccEAIQEg");
				break;
			case 3:
				ProgressManager.CompleteAchievement ("CgkIxZ-QpYccEAIQEw");
				break;
			case 4:
				ProgressManager.CompleteAchievement ("CgkIxZ-QpYccEAIQFA");
				break;
			}
		}
	}

	/// <summary>
	/// Checks the end game scores for player and 
	/// invokes achievements for that level.  Also, the
	/// tutorial has to be completed because these achievements
	/// should reflect results on the actual Dum7 and not the Tutorial
	/// </summary>
	void CheckScoreAchievements() {
		if (!isTutorialCompleted) {
			// Return if we want to run achievements only on
			// end game.  Used when we don't need
			// the tutorial achievements to be calculated.
			return;
		}
		if (totalScore > 100) {
			ProgressManager.CompleteAchievement ("CgkIxZ-QpYccEAIQDA");
		} 	if (totalScore > 500) {
			ProgressManager.CompleteAchievement ("CgkIxZ-QpYccEAIQDQ");
		} 	if (totalScore > 1000) {
			ProgressManager.CompleteAchievement ("CgkIxZ-QpYccEAIQDw");
		} 	if (totalScore > 3000) {
			ProgressManager.CompleteAchievement ("CgkIxZ-QpYccEAIQDg");
		} 	if (totalScore > 10000) {
			ProgressManager.CompleteAchievement ("CgkIxZ-QpYccEAIQEA");
		}
	}

	void OnApplicationQuit () {
		StopAllCoroutines ();
	}
	#endregion

	#region Data For Post Game

	void TrackGlitches() {
		UsedGlitch newGlitch = new UsedGlitch ();
		newGlitch.MiddleValue = currentScore;
		newGlitch.NextNumValue = myNextCircle.CircleValue;
		int glitchesValues = 0;
		foreach (SevenCircle circle in myFourCircles) {
			if (circle.CircleValue == -10) {
				glitchesValues++;
			} else if (circle.CircleValue == 10) {
				newGlitch.IsSpecialSevenExist = true;
			}
		}
		newGlitch.GlitchesOnBoard = glitchesValues;
		allUsedGltches.Add (newGlitch);
	}

	void TrackSpecialSevens() {
		UsedSpecialSeven newSeven = new UsedSpecialSeven ();
		foreach (SevenCircle circle in myFourCircles) {
			newSeven.OtherValues.Add (circle.CircleValue);
		}
		newSeven.MiddleValue = currentScore;

		allUsedSpecialSevens.Add (newSeven);
	}

	void TrackStoredCircles(int value) {
		UsedSaveForLater newSaveLater = new UsedSaveForLater ();		
		if (allSavesForLater.Count < allMoves.Count) {
			allSavesForLater.Add (newSaveLater);
			newSaveLater.LastMoveIndex = allMoves.Count;
			newSaveLater.StoredValue = value;
			newSaveLater.NextValue = myNextCircle.CircleValue;
		}
	}

	string GetMostStoredNumber() {
		List<int> listOfValues = new List<int> ();
		foreach (UsedSaveForLater circles in allSavesForLater) {
			listOfValues.Add (circles.StoredValue);
		}
		if (listOfValues.Count > 0) {
			var result = listOfValues.GroupBy (i => i)
				.OrderByDescending (grp => grp.Count ())
				.Select (grp => grp.Key).First ();
			string value = string.Empty;
			switch (result) {
			case 0:
				value = "Nothing stored";
				break;
			case -7:
				value = "-7";
				break;
			case -6:
				value = "-6";
				break;
			case -4:
				value = "-4";
				break;
			case -3:
				value = "-3";
				break;
			case -1:
				value = "-1";
				break;
			case 1:
				value = "1";
				break;
			case 3:
				value = "3";
				break;
			case 4:
				value = "4";
				break;
			case 6:
				value = "6";
				break;
			case 7:
				value = "7";
				break;
			case -10:
				value = "Glitch";
				break;
			case 10:
				value = "x7";
				break;
			case 77:
				value = "Life";
				break;
			}
			return value;
		}
		return "nothing stored";
	}

	int StoredChecker(List<int> list) {
		int max = 0;
		return max;
	}
	#endregion
}
