// The host's part of the game: builds in code the objects and wiring that the game's scene would hold,
// lets the engine stand-in run the frames, turns typed commands into UI events and describes the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Scene
{
	/// <summary>
	/// One simulated frame; Run advances the engine in steps of this length, so one second is about
	/// 60 frames.
	/// </summary>
	private const float FrameTime = 1f / 60f;
	/// <summary>
	/// Seconds run after most commands; wait sets its own time, and quit, an empty line and an
	/// unknown verb skip this run.
	/// </summary>
	private const float CommandTime = 2f;
	/// <summary>
	/// This is also the full length of a drag: part 1 moves the finger 300 units over 15 frames.
	/// </summary>
	private const float Reach = 300f; // from a satellite to the center
	private const float FadeTime = 1f; // the dialogue boxes' fade-out clip, which ends by calling DisableDialogueBox
	/// <summary>
	/// The board's centre. Every position in this file is absolute, so a satellite sits at Middle
	/// plus or minus Reach, for example (540, 1260) for the top one.
	/// </summary>
	private static readonly Vector2 Middle = new Vector2(540, 960);
	/// <summary>
	/// Maps an icon sprite's name to the word Describe prints. Describe indexes this table
	/// directly, so only these three names can be printed for an icon.
	/// </summary>
	private static readonly Dictionary<string, string> Icons = new Dictionary<string, string>
	{
		{ "bomb", "Glitch" }, { "specialSeven", "x7" }, { "extraLife", "Life" }
	};

	public readonly GameManager game;
	public readonly MenuManager menu;
	public readonly GameOverManager gameOver;
	/// <summary>
	/// Its inputSystem decides whether taps, drags and presses reach the game at all.
	/// </summary>
	private readonly SevenOutManager app;
	private readonly Button pauseButton, boardButton, storedButton, saveForLaterButton;
	/// <summary>
	/// satelliteButtons follows the order of places: left, right, top, bottom. panelButtons holds
	/// the four menu buttons first, then Play Again and Main Menu, which Describe reaches with
	/// Skip(4).
	/// </summary>
	private readonly Button[] satelliteButtons, panelButtons;
	/// <summary>
	/// Index 0 is the top box and 1 the bottom; Describe names each message by this index.
	/// </summary>
	private readonly DialogueBox[] dialogueBoxes;
	/// <summary>
	/// running turns false once a frame reports that the app ended, and Run then steps no more
	/// frames. Only one drag exists at a time, and draggingFromSaved tells Release which end method
	/// matches its start.
	/// </summary>
	private bool running = true, dragging, draggingFromSaved;

	/// <summary>
	/// Builds the whole object tree under one root canvas and wires each button's click to its game
	/// method. The three panels are handed to the app as its managers last, after every field they
	/// use is set.
	/// </summary>
	public Scene()
	{
		Engine.Reset();
		GameObject canvas = Make("Canvas", null, Middle);

		GameObject appObject = Make("SevenOutManager", canvas, Middle);
		app = appObject.AddComponent<SevenOutManager>();
		// Routing the source through a group of the app's mixer lets PlayOneShot stay silent while
		// that mixer's Volume is at -80 dB or lower.
		appObject.AddComponent<AudioSource>().outputAudioMixerGroup = new AudioMixerGroup { audioMixer = app.GameAudioMixer };
		app.screenFade = Add<CanvasGroup>("ScreenFade", canvas, Middle);
		app.inputSystem = Add<EventSystem>("EventSystem", canvas, Middle);
		app.numberSwaps = new[] { new AudioClip { name = "numberSwap1" }, new AudioClip { name = "numberSwap2" }, new AudioClip { name = "numberSwap3" } };

		GameObject gameObject = Make("GameManager", canvas, Middle);
		game = gameObject.AddComponent<GameManager>();
		game.myScoreText = Add<Text>("Score", gameObject, new Vector2(540, 1800));
		game.gameBoard = Make("GameBoard", gameObject, Middle).transform;
		GameObject board = game.gameBoard.gameObject;
		game.boardBackground = Add<Image>("BoardBackground", board, Middle);
		// Tapping the board background, the stored circle and the SaveForLater button all call the
		// same EnableCircleSelection.
		boardButton = Clicks(game.boardBackground.gameObject, game.EnableCircleSelection);
		game.mySwypeDetector = Add<Image>("SwypeDetector", gameObject, new Vector2(540, 400));
		game.myFourCircles = new SevenCircle[4];
		satelliteButtons = new Button[4];
		// Index i is shared by places, myFourCircles and satelliteButtons, and Describe reads 0 as
		// left, 1 right, 2 top and 3 bottom.
		Vector2[] places = { new Vector2(-Reach, 0), new Vector2(Reach, 0), new Vector2(0, Reach), new Vector2(0, -Reach) };
		for (int i = 0; i < 4; i++)
		{
			SevenCircle satellite = Circle<SevenCircle>("Satellite" + i, board, Middle + places[i]);
			game.myFourCircles[i] = satellite;
			satelliteButtons[i] = Clicks(satellite.gameObject, satellite.StoreForLater);
		}
		GameObject middle = Make("Middle", board, Middle);
		// Gives the middle button a Graphic, whose raycastTarget Clickable checks.
		middle.AddComponent<Image>();
		game.myMiddleCircle = middle.AddComponent<SevenMiddleCirle>();
		game.myMiddleCircle.circleButton = middle.AddComponent<Button>();
		game.myMiddleCircle.myCircleText = Add<Text>("MiddleText", middle, Middle);
		game.myNextCircle = Circle<SevenCircle>("Next", gameObject, new Vector2(840, 1600));
		game.myStoredCircle = Circle<StoredCircle>("Stored", gameObject, new Vector2(240, 1600));
		storedButton = Clicks(game.myStoredCircle.gameObject, game.EnableCircleSelection);
		game.myPreviewCircle = Add<PreviewCircle>("Preview", gameObject, Middle);
		game.myPreviewCircle.previewText = Add<Text>("PreviewText", game.myPreviewCircle.gameObject, Middle);
		game.myPreviewCircle.previewIcon = Add<Image>("PreviewIcon", game.myPreviewCircle.gameObject, Middle);
		// Each empty slot takes its circle's position, and so does the SaveForLater button, at
		// (240, 1600).
		game.emptyNextSlot = Make("EmptyNextSlot", gameObject, new Vector2(840, 1600));
		game.emptyStoredSlot = Make("EmptyStoredSlot", gameObject, new Vector2(240, 1600));
		game.myLivesContainer = new Image[4];
		for (int i = 0; i < 4; i++)
		{
			// Hearts sit at x 390, 490, 590 and 690. Describe counts those whose sprite is named
			// RegularLife and reads IsPulsing only from the first one.
			game.myLivesContainer[i] = Add<Image>("Heart" + i, gameObject, new Vector2(390 + i * 100, 1700));
			game.myLivesContainer[i].gameObject.AddComponent<Animator>();
		}
		game.myResultIndicator = Add<Image>("ResultIndicator", board, Middle);
		game.myResultIndicator.gameObject.AddComponent<CanvasGroup>();
		game.lifeCircle = Add<Image>("LifeCircle", gameObject, Middle).gameObject;
		game.pulseBackground = Add<Animator>("PulseBackground", gameObject, Middle).gameObject;
		game.effectIndicator = Add<ScoreIndicator>("EffectIndicator", board, Middle);
		saveForLaterButton = Add<Button>("SaveForLaterButton", gameObject, new Vector2(240, 1600));
		saveForLaterButton.onClick.AddListener(game.EnableCircleSelection);
		game.saveForLaterButton = saveForLaterButton.gameObject;
		game.nextLabel = Add<Text>("NextLabel", gameObject, new Vector2(840, 1700)).gameObject;
		game.storedLabel = Add<Text>("StoredLabel", gameObject, new Vector2(240, 1700)).gameObject;
		pauseButton = Add<Button>("PauseButton", gameObject, new Vector2(1000, 1850));
		pauseButton.onClick.AddListener(game.PauseGame);
		DialogueManager dialogues = Add<DialogueManager>("DialogueManager", gameObject, Middle);
		dialogues.topDialogue = Dialogue("TopDialogue", dialogues.gameObject, new Vector2(540, 1450));
		dialogues.bottomDialogue = Dialogue("BottomDialogue", dialogues.gameObject, new Vector2(540, 450));
		dialogueBoxes = new[] { dialogues.topDialogue, dialogues.bottomDialogue };

		menu = Add<MenuManager>("Menu", canvas, Middle);
		// These four start with empty labels and no click. Press and Describe read whatever label
		// text they carry at that moment.
		menu.allMenuButtons = Enumerable.Range(0, 4).Select(i => Labelled("MenuButton" + i, menu.gameObject, "", null)).ToArray();
		menu.gameStats = Make("GameStats", menu.gameObject, Middle);
		menu.currentScoreText = Add<Text>("CurrentScore", menu.gameStats, Middle);
		menu.bestScoreText = Add<Text>("BestScore", menu.gameStats, Middle);
		menu.gameLabel = Add<Text>("GameLabel", menu.gameObject, Middle).gameObject;

		gameOver = Add<GameOverManager>("GameOver", canvas, Middle);
		gameOver.myScoreText = Add<Text>("GameOverScore", gameOver.gameObject, Middle);
		gameOver.mySevensText = Add<Text>("GameOverSevens", gameOver.gameObject, Middle);
		gameOver.myHighScore = Add<Text>("GameOverHighScore", gameOver.gameObject, Middle);
		// The resulting indices: 0 to 3 are menu buttons, 4 is Play Again and 5 is Main Menu.
		panelButtons = menu.allMenuButtons.Concat(new[]
		{
			Labelled("PlayAgain", gameOver.gameObject, "Play Again", gameOver.PlayAgain),
			Labelled("MainMenu", gameOver.gameObject, "Main Menu", gameOver.ToMainMenu)
		}).ToArray();

		// allManagers is private on the app, so reflection fills it, in the order game, menu,
		// gameOver.
		SetField(app, "allManagers", new List<HUD> { game, menu, gameOver });
	}

	private static GameObject Make(string name, GameObject parent, Vector2 position)
	{
		GameObject made = new GameObject(name, typeof(RectTransform));
		// A null parent leaves the object at the root, as with the canvas. The position is set
		// after parenting, and every position passed in is absolute.
		made.transform.SetParent(parent?.transform);
		made.transform.position = position;
		return made;
	}

	private static T Add<T>(string name, GameObject parent, Vector2 position) where T : Component, new()
	{
		return Make(name, parent, position).AddComponent<T>();
	}

	private static Button Clicks(GameObject target, Action click)
	{
		Button button = target.AddComponent<Button>();
		button.onClick.AddListener(click);
		return button;
	}

	/// <summary>
	/// The label is a child Text, which Label finds through GetComponentInChildren. With a null
	/// click no listener is added.
	/// </summary>
	private static Button Labelled(string name, GameObject parent, string label, Action click)
	{
		Button button = Add<Button>(name, parent, Middle);
		Add<Text>(name + "Label", button.gameObject, Middle).text = label;
		if (click != null)
		{
			button.onClick.AddListener(click);
		}
		return button;
	}

	private static T Circle<T>(string name, GameObject parent, Vector2 position) where T : SevenCircle, new()
	{
		// The base Image is on the circle's own object, so myCircleBase is that Image. Its enabled
		// flag and colour, the text child and the icon's sprite are what Describe reads.
		GameObject made = Make(name, parent, position);
		made.AddComponent<Image>();
		T circle = made.AddComponent<T>();
		circle.myCircleBase = made.GetComponent<Image>();
		circle.myCircleText = Add<Text>(name + "Text", made, position);
		circle.myCircleImage = Add<Image>(name + "Icon", made, position);
		return circle;
	}

	private static DialogueBox Dialogue(string name, GameObject parent, Vector2 position)
	{
		DialogueBox box = Add<DialogueBox>(name, parent, position);
		SetField(box, "dialogueText", Add<Text>(name + "Text", box.gameObject, position));
		Animator animator = box.gameObject.AddComponent<Animator>();
		// When the FadeOut trigger is set, DisableDialogueBox is called by name on the box's
		// scripts FadeTime seconds of scaled time later, unless the box was deactivated in the
		// meantime.
		animator.AddEvent("FadeOut", FadeTime, "DisableDialogueBox");
		SetField(box, "myAnimator", animator);
		SetField(box, "myCanvasGroup", box.gameObject.AddComponent<CanvasGroup>());
		return box;
	}

	// Sets a field as the scene would, a private [SerializeField] one too
	private static void SetField(object target, string name, object value)
	{
		// A name that matches no private instance field makes GetField return null, and the call
		// then throws a NullReferenceException.
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	private static T GetField<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	// Runs frames for that many seconds of real time; false once the app has ended
	public bool Run(float seconds)
	{
		// Run(2f) steps about 120 frames; float rounding in passed can add one more. Once the app
		// has ended, no frame runs and false is returned.
		for (float passed = 0; passed < seconds && running; passed += FrameTime)
		{
			running = Engine.RunFrame(FrameTime);
		}
		return running;
	}

	// Carries out one typed command, then lets two seconds pass; false once the app has ended
	public bool Command(string line)
	{
		// Empty entries are dropped, so runs of spaces act as one.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length > 0 ? words[0].ToLowerInvariant() : "";
		// Any word exactly "saved", case-sensitive and in any position, makes a drag start from
		// the saved slot. For example, "swipe left saved" counts.
		bool fromSaved = words.Contains("saved");
		float part;
		switch (verb)
		{
			case "swipe":
				// The finger covers the full reach, stays down half a second, then lifts; the
				// common two-second run follows.
				Drag(Direction(words), 1, fromSaved);
				Run(0.5f);
				Release();
				break;
			case "drag":
				// A third word such as "drag up 0.5" moves the finger 150 units; a missing or
				// unparsable part counts as 1. The finger stays down until release.
				Drag(Direction(words), words.Length > 2 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out part) ? part : 1, fromSaved);
				break;
			case "release":
				Release();
				break;
			case "tap":
				Tap(words.Length > 1 ? words[1].ToLowerInvariant() : "");
				break;
			case "press":
				Press(string.Join(" ", words.Skip(1)));
				break;
			case "back":
				// Sends one Escape per word, the verb included, so "back back" presses twice.
				// Three frames pass after each press, so the key-down shows in a frame and is
				// cleared before the next press.
				for (int i = 0; i < words.Length; i++)
				{
					Input.PressKey(KeyCode.Escape);
					Run(FrameTime * 3);
				}
				break;
			case "wait":
				// Returns at once, so the common two-second run is skipped: "wait 5" runs 5
				// seconds, and a bare "wait" runs 2.
				return Run(words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out part) ? part : CommandTime);
			case "quit":
				return Quit();
			case "":
				return running;
			// Prints the usage, and no time passes.
			default:
				Console.WriteLine("commands: swipe|drag left|right|up|down [part] [from saved], release, tap center|board|saved|left|right|top|bottom|pause, press <label>, back [back], wait <seconds>, quit");
				return running;
		}
		return Run(CommandTime);
	}

	// Ends the app, as the end of input does
	public bool Quit()
	{
		// Application.Quit only marks the app as quitting. The extra frame lets the engine end it,
		// so Run's false reaches the caller.
		Application.Quit();
		return Run(FrameTime);
	}

	private static Vector2 Direction(string[] words)
	{
		switch (words.Length > 1 ? words[1].ToLowerInvariant() : "")
		{
			case "left": return new Vector2(-1, 0);
			case "right": return new Vector2(1, 0);
			case "up": return new Vector2(0, 1);
			case "down": return new Vector2(0, -1);
			// A missing or unknown direction gives zero, which Drag ignores.
			default: return Vector2.zero;
		}
	}

	// The board takes input only while the event system is on and no panel covers it
	private bool OnBoard(GameObject target)
	{
		// The panel checks use activeSelf, the panel's own flag, while the target must be active
		// in the hierarchy.
		return app.inputSystem.enabled && target.activeInHierarchy && !menu.gameObject.activeSelf && !gameOver.gameObject.activeSelf;
	}

	private static bool Clickable(Button button)
	{
		Graphic graphic = button.GetComponent<Graphic>();
		// A button with no Graphic counts as hittable. Otherwise its Graphic must accept raycasts.
		return button.gameObject.activeInHierarchy && button.interactable && (graphic == null || graphic.raycastTarget);
	}

	// The finger goes down on the swipe detector (or the saved slot), moves that part of the way and stays down
	private void Drag(Vector2 way, float part, bool fromSaved)
	{
		GameObject start = fromSaved ? saveForLaterButton.gameObject : game.mySwypeDetector.gameObject;
		// A second drag before release does nothing, and so does a zero direction or a blocked
		// board.
		if (dragging || way.magnitude == 0 || !OnBoard(start))
		{
			return;
		}
		Vector2 delta = way * 20f;
		// The finger begins 20 units along the way from the start object, and the event carries
		// that offset as its delta. For a left swipe from the detector at (540, 400), the finger
		// starts at (520, 400).
		Vector2 from = (Vector2)start.transform.position + delta;
		Input.mousePosition = from;
		PointerEventData data = new PointerEventData { delta = delta };
		if (fromSaved)
		{
			game.CheckBeginDrag(data);
		}
		else
		{
			game.BeginSwype(data);
		}
		dragging = true;
		draggingFromSaved = fromSaved;
		for (int frame = 1; frame <= 15; frame++)
		{
			// Each of the 15 frames moves the finger a fifteenth of the distance, about a quarter
			// second in all. The left swipe above ends at (220, 400).
			Input.mousePosition = from + way * (Reach * part * frame / 15f);
			Run(FrameTime);
		}
	}

	private void Release()
	{
		// Without a drag in progress, release does nothing.
		if (!dragging)
		{
			return;
		}
		dragging = false;
		if (draggingFromSaved)
		{
			game.CheckEndDrag();
		}
		else
		{
			game.EndSwype();
		}
	}

	private void Tap(string what)
	{
		string[] sides = { "left", "right", "top", "bottom" };
		Button[] targets;
		switch (what)
		{
			case "center": targets = new[] { game.myMiddleCircle.circleButton }; break;
			case "board": targets = new[] { boardButton }; break;
			case "saved": targets = new[] { storedButton, saveForLaterButton }; break;
			case "pause": targets = new[] { pauseButton }; break;
			// The sides array matches satelliteButtons' order; an unknown name finds no targets
			// and the tap does nothing.
			default: targets = satelliteButtons.Where((b, i) => sides[i] == what).ToArray(); break;
		}
		// The first target on an uncovered board that is also clickable is tapped. For "saved",
		// the stored circle is tried before the SaveForLater button.
		targets.FirstOrDefault(b => OnBoard(b.gameObject) && Clickable(b))?.onClick.Invoke();
	}

	private void Press(string label)
	{
		// The rest of the line is the label, matched ignoring case, as in "press play again". Menu
		// buttons are tried before game-over ones. The board need not be uncovered here, since
		// these buttons sit on the panels that cover it.
		panelButtons.FirstOrDefault(b => app.inputSystem.enabled && Clickable(b) && string.Equals(Label(b), label, StringComparison.OrdinalIgnoreCase))?.onClick.Invoke();
	}

	private static string Label(Button button)
	{
		return button.GetComponentInChildren<Text>().text;
	}

	// What the screen shows
	public string Describe()
	{
		StringBuilder screen = new StringBuilder();
		// A game object scaled to zero on x counts as hidden, and the board is not described then.
		if (game.gameObject.activeInHierarchy && game.transform.localScale.x > 0)
		{
			Animator heart = game.myLivesContainer[0].GetComponent<Animator>();
			screen.AppendLine("score " + game.myScoreText.text
				+ "   lives " + game.myLivesContainer.Count(h => h.sprite != null && h.sprite.name == "RegularLife") + (heart.GetBool("IsPulsing") ? " pulsing" : "")
				+ "   next: " + Describe(game.myNextCircle) + "   saved: " + Describe(game.myStoredCircle));
			Text middle = game.myMiddleCircle.myCircleText;
			screen.AppendLine("            top: " + Describe(game.myFourCircles[2]));
			screen.AppendLine("left: " + Describe(game.myFourCircles[0])
				+ "   center: " + middle.text + (middle.color.Equals(Color.white) ? "" : " gold") + (game.myMiddleCircle.circleButton.interactable ? ", tap" : "")
				+ "   right: " + Describe(game.myFourCircles[1]));
			screen.AppendLine("            bottom: " + Describe(game.myFourCircles[3]));
			PreviewCircle preview = game.myPreviewCircle;
			if (preview.gameObject.activeInHierarchy)
			{
				Color color = preview.previewText.color;
				// A shown icon prints its word. Otherwise the number is gold when red and blue
				// differ, as in yellow, and grey when they are equal.
				screen.AppendLine("preview: " + (preview.previewIcon.gameObject.activeSelf ? Icons[preview.previewIcon.sprite.name] : preview.previewText.text + (color.r != color.b ? " gold" : " grey")));
			}
			foreach (DialogueBox box in dialogueBoxes.Where(b => b.gameObject.activeInHierarchy))
			{
				screen.AppendLine((box == dialogueBoxes[0] ? "top" : "bottom") + " message: \"" + GetField<Text>(box, "dialogueText").text + "\""
					+ (GetField<Animator>(box, "myAnimator").GetBool("FadeOut") ? " (fading)" : ""));
			}
		}
		if (menu.gameObject.activeInHierarchy)
		{
			// The menu counts as the main menu while its game label is shown and as the pause menu
			// otherwise; scores appear only while the stats object is active.
			screen.AppendLine((menu.gameLabel.activeSelf ? "SEVEN OUT menu: " : "pause menu: ") + Buttons(menu.allMenuButtons)
				+ (menu.gameStats.activeSelf ? "   score " + menu.currentScoreText.text + "   best " + menu.bestScoreText.text : ""));
		}
		if (gameOver.gameObject.activeInHierarchy)
		{
			screen.AppendLine("game over: score " + gameOver.myScoreText.text + "   sevens " + gameOver.mySevensText.text + "   high score " + gameOver.myHighScore.text
				+ "   " + Buttons(panelButtons.Skip(4)));
		}
		return screen.ToString();
	}

	private static string Buttons(IEnumerable<Button> buttons)
	{
		// Inactive buttons are left out entirely. Each active one prints its current label in
		// brackets.
		return string.Join(" ", buttons.Where(b => b.gameObject.activeInHierarchy).Select(b => "[" + Label(b) + "]"));
	}

	// A circle's number and colour, or its icon; grey when disabled, nothing when hidden
	private static string Describe(SevenCircle circle)
	{
		// A hidden circle prints nothing, and one with its base Image disabled prints "empty".
		if (!circle.gameObject.activeInHierarchy)
		{
			return "";
		}
		if (!circle.myCircleBase.enabled)
		{
			return "empty";
		}
		Color color = circle.myCircleBase.color;
		bool number = circle.myCircleText.gameObject.activeSelf;
		// Only exact Color.gray prints grey, and icon circles print no colour. Otherwise more
		// green than red prints green, so (0.2, 0.8, 0.3) is green and an equal mix is red.
		string colour = color.Equals(Color.gray) ? " grey" : !number ? "" : color.g > color.r ? " green" : " red";
		return (number ? circle.myCircleText.text : Icons[circle.myCircleImage.sprite.name]) + colour;
	}
}
