/*
 * Drives one draggable number circle: it shows a value as a coloured digit or an icon, follows the
 * player's drag along one axis toward the middle circle, and animates its scale and rotation
 * through coroutines. Init must run first, since it records the resting pose and, in the indexed
 * form, the middle circle's position that the move methods clamp against. During a drag,
 * SetMoveInitialPosition records the start point, a Move method is called with the pointer
 * coordinate, and CheckLogging tells GameManager where to show the preview and whether the drag
 * has gone far enough. ResetCircle, EnableCircleSelection and DisableCircleSelection start the
 * pop-in, wobble and settle animations.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

public class SevenCircle : MonoBehaviour
{
	public Image myCircleBase;
	public Text myCircleText;
	public Image myCircleImage;

	private int circleIndex;
	/// <summary>
	/// Value codes read by SetCircle: 1 to 9 green digits, -9 to -1 red digits, -10 bomb, 10
	/// special seven, 77 extra life; any other value, 0 included, hides the base, text and image.
	/// </summary>
	protected int circleValue;

	protected Vector2 initialPos;
	protected Quaternion initialRot;
	private Vector2 moveInitalPos;
	private Vector2 middleCirclePos;
	private Vector2 resultPos;

	protected bool isInitialized;
	protected bool isSelectionReady;
	protected bool isLoggingReady;
	protected bool isCircleDisabled;

	protected Color negativeColor = new Color(0.93f, 0.22f, 0.32f, 1);
	protected Color positiveColor = new Color(0.0f, 0.7f, 0.33f, 1);
	/// <summary>
	/// Multiplied by Time.deltaTime as the Lerp factor in the Move methods: at 60 frames a second
	/// the circle covers a fifth of the remaining gap each frame.
	/// </summary>
	private float smoothValue = 12f;

	protected Sprite bombSprite;
	protected Sprite lifeSprite;

	protected Sprite bombIcon;
	protected Sprite extraLifeIcon;
	protected Sprite specialSevenIcon;

	public int CircleValue
	{
		get { return circleValue; }
	}

	public int CircleIndex
	{
		get { return circleIndex; }
	}

	public bool IsLoggingReady
	{
		get { return isLoggingReady; }
	}

	public bool IsCircleDisabled
	{
		get { return isCircleDisabled; }
	}

	public Vector2 InitialPosition
	{
		get { return initialPos; }
	}

	public void Init(int index)
	{
		// The resting pose is captured only once, so calls made after the circle has moved do not
		// overwrite it; the index is updated on every call.
		if (!isInitialized)
		{
			initialPos = transform.position;
			initialRot = transform.rotation;
			middleCirclePos = GameManager.Instance.myMiddleCircle.transform.position;
			isInitialized = true;
		}
		circleIndex = index;
	}

	/// <summary>
	/// Records only the resting pose; middleCirclePos, which the Move methods use, is set only by
	/// Init(int).
	/// </summary>
	public void Init()
	{
		if (!isInitialized)
		{
			initialPos = transform.position;
			initialRot = transform.rotation;
			isInitialized = true;
		}
	}

	public void EnableCircle()
	{
		isCircleDisabled = false;
		gameObject.SetActive(true);
	}

	public virtual void SetCircleValue(int value)
	{
		isCircleDisabled = false;
		circleValue = value;
		SetCircle();
	}

	public void SetDisabledValue(int value)
	{
		isCircleDisabled = true;
		circleValue = value;
		SetCircle();
		// Applied after SetCircle, which sets its own colour, so the grey wins; disabled circles
		// are also skipped by CheckLogging.
		myCircleBase.color = Color.gray;
	}

	protected void SetCircle()
	{
		// Every value change snaps the circle back to its resting position and rotation.
		transform.position = initialPos;
		transform.rotation = initialRot;
		myCircleBase.enabled = true;

		if (circleValue > 0 && circleValue < 10)
		{
			myCircleImage.gameObject.SetActive(false);
			myCircleBase.color = positiveColor;
			myCircleText.text = circleValue.ToString();
			myCircleText.gameObject.SetActive(true);
		}
		else if (circleValue < 0 && circleValue > -10)
		{
			myCircleImage.gameObject.SetActive(false);
			myCircleBase.color = negativeColor;
			// Negative digits show without their sign, the red base carrying it: -4 shows as 4.
			myCircleText.text = Mathf.Abs(circleValue).ToString();
			myCircleText.gameObject.SetActive(true);
		}
		else
		{
			switch (circleValue)
			{
				case -10: //bomb
					if (bombIcon == null)
					{
						// Icons load from Resources on first use and are cached on this instance.
						bombIcon = Resources.Load("bomb", typeof(Sprite)) as Sprite;
					}
					myCircleImage.sprite = bombIcon;
					break;
				case 10: //special seven
					if (specialSevenIcon == null)
					{
						specialSevenIcon = Resources.Load("specialSeven", typeof(Sprite)) as Sprite;
					}
					myCircleImage.sprite = specialSevenIcon;
					break;
				case 77: //life
					if (extraLifeIcon == null)
					{
						extraLifeIcon = Resources.Load("extraLife", typeof(Sprite)) as Sprite;
					}
					myCircleImage.sprite = extraLifeIcon;
					break;
				default:
					myCircleImage.gameObject.SetActive(false);
					myCircleText.gameObject.SetActive(false);
					myCircleBase.enabled = false;
					return;
			}
			// Icon values share a white base with the text hidden; unknown values never get here
			// because the default case returns.
			myCircleBase.color = Color.white;
			myCircleText.gameObject.SetActive(false);
			myCircleImage.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Changes the number and its text only, leaving colour, icon and position as they were.
	/// </summary>
	public void SetValueOnly(int value)
	{
		circleValue = value;
		myCircleText.text = value.ToString();
	}

	public void SetMoveInitialPosition(Vector2 pos)
	{
		moveInitalPos = pos;
		isSelectionReady = false;
		// Stopping the coroutines ends any wobble or scale animation, which would otherwise keep
		// setting rotation and scale while the drag moves the circle.
		StopAllCoroutines();
	}

	public void StoreForLater()
	{
		// The extra-life circle (77) is never stored; the selection is cleared and this circle
		// deselected instead.
		if (circleValue != 77) //do not store life circle
		{
			GameManager.Instance.StoreCircleForLater(this);
		}
		else
		{
			GameManager.Instance.ResetCircleSelection();
			DisableCircleSelection();
		}
	}

	public void MoveRight(float direction)
	{
		// The target follows the pointer's offset from the drag start, clamped between the resting
		// and middle x: resting 100, middle 300, drag start 110, pointer 210 gives 200. This clamp
		// expects the middle circle to the right; MoveLeft swaps the bounds.
		Vector2 move = new Vector2(Mathf.Clamp(initialPos.x + (direction - moveInitalPos.x), initialPos.x, middleCirclePos.x), transform.position.y);
		transform.position = Vector2.Lerp(transform.position, move, Time.deltaTime * smoothValue);
		// The preview keeps the circle's displacement but is measured from the middle circle: at
		// rest it sits on the middle circle, and at x 200 in the example above it sits at 400.
		resultPos = new Vector2(transform.position.x + (middleCirclePos.x - initialPos.x), transform.position.y);
		CheckLogging(initialPos.x, middleCirclePos.x, transform.position.x);
	}

	public void MoveLeft(float direction)
	{
		Vector2 move = new Vector2(Mathf.Clamp(initialPos.x + (direction - moveInitalPos.x), middleCirclePos.x, initialPos.x), transform.position.y);
		transform.position = Vector2.Lerp(transform.position, move, Time.deltaTime * smoothValue);
		resultPos = new Vector2(transform.position.x + (middleCirclePos.x - initialPos.x), transform.position.y);
		CheckLogging(initialPos.x, middleCirclePos.x, transform.position.x);
	}

	public void MoveDown(float direction)
	{
		// Same pattern on the y axis; MoveDown takes the middle circle as the lower bound and
		// MoveUp takes it as the upper.
		Vector2 move = new Vector2(transform.position.x, Mathf.Clamp(initialPos.y + (direction - moveInitalPos.y), middleCirclePos.y, initialPos.y));
		transform.position = Vector2.Lerp(transform.position, move, Time.deltaTime * smoothValue);
		resultPos = new Vector2(transform.position.x, transform.position.y + (middleCirclePos.y - initialPos.y));
		CheckLogging(initialPos.y, middleCirclePos.y, transform.position.y);
	}

	public void MoveUp(float direction)
	{
		Vector2 move = new Vector2(transform.position.x, Mathf.Clamp(initialPos.y + (direction - moveInitalPos.y), initialPos.y, middleCirclePos.y));
		transform.position = Vector2.Lerp(transform.position, move, Time.deltaTime * smoothValue);
		resultPos = new Vector2(transform.position.x, transform.position.y + (middleCirclePos.y - initialPos.y));
		CheckLogging(initialPos.y, middleCirclePos.y, transform.position.y);
	}

	private void CheckLogging(float initial, float final, float current)
	{
		if (!IsCircleDisabled)
		{
			// The circle shrinks as it travels, relative to the end coordinate: initial 100, final
			// 300, current 200 gives 0.95 - 100/300, about 0.62.
			float scaleValue = 0.95f - Mathf.Abs((current - initial) / final);
			transform.localScale = Vector2.one * scaleValue;
			float movedDistance = Mathf.Abs(Mathf.Abs(current) - Mathf.Abs(initial));
			// Ready once the circle has covered more than 45 per cent of the span: a 200-unit span
			// needs over 90 units.
			float requiredDistance = Mathf.Abs((final - initial) * 0.45f);
			if (movedDistance > requiredDistance)
			{
				isLoggingReady = true;
			}
			else
			{
				isLoggingReady = false;
			}
			// Sent on every move, so the preview follows the circle whether or not it is ready.
			GameManager.Instance.ShowMiddlePreview(resultPos, isLoggingReady, transform.localScale);
		}
	}

	public void ReturnCircle()
	{
		// Undoes a drag: the circle is back at rest at full size with the ready flag cleared.
		transform.position = initialPos;
		transform.localScale = Vector2.one;
		isLoggingReady = false;
	}

	public void ScaleCircleToZero()
	{
		transform.localScale = Vector2.zero;
	}

	public void ScaleCircleToOne()
	{
		transform.localScale = Vector2.one;
	}

	public virtual void ResetCircle()
	{
		// Clearing the value does not call SetCircle, so the visuals stay until a new value is
		// set.
		circleValue = 0;
		transform.position = initialPos;
		transform.rotation = initialRot;
		isLoggingReady = false;
		if (!gameObject.activeInHierarchy)
		{
			ReturnCircle();
			EnableCircle();
		}
		// Checked on its own rather than as an else, because EnableCircle above may just have
		// activated the object, and Unity will not start coroutines on inactive objects.
		if (gameObject.activeInHierarchy)
		{
			// Started by name so that StopCoroutine with the same name can stop a running copy
			// before the restart.
			StopCoroutine("TransitionIn");
			StartCoroutine("TransitionIn");
		}
	}

	public virtual void DisableCircle()
	{
		isCircleDisabled = true;
		gameObject.SetActive(false);
	}

	public void EnableCircleSelection()
	{
		// Set before TransitionToSelection starts, because its wobble loop runs only while this
		// stays true.
		isSelectionReady = true;
		if (gameObject.activeInHierarchy)
		{
			StopCoroutine("TransitionToSelection");
			StartCoroutine("TransitionToSelection");
		}

		// Lets the base image receive touches; DisableCircleSelection turns this off again.
		myCircleBase.raycastTarget = true;
	}

	public void DisableCircleSelection()
	{
		// Clearing the flag ends the wobble loop on its next frame; TransitionOut then levels the
		// rotation.
		isSelectionReady = false;
		myCircleBase.raycastTarget = false;
		if (gameObject.activeInHierarchy)
		{
			StopCoroutine("TransitionOut");
			StartCoroutine("TransitionOut");
		}
	}

	protected IEnumerator TransitionIn()
	{
		float maxValue = 0.2f;
		float duration = 0f;

		// Pops in from nothing: 0.2 seconds toward 1.2 times size, then 0.05 seconds settling to
		// 1; unscaled time keeps it running when the time scale is zero.
		ScaleCircleToZero();

		Vector2 targetScale = new Vector2(1.2f, 1.2f);
		while (duration < maxValue)
		{
			transform.localScale = Vector2.Lerp(transform.localScale, targetScale, duration / maxValue * 0.5f);
			duration += Time.unscaledDeltaTime;
			yield return null;
		}

		maxValue = 0.05f;
		duration = 0f;
		while (duration < maxValue)
		{
			transform.localScale = Vector3.Lerp(transform.localScale, Vector2.one, duration / maxValue);
			duration += Time.unscaledDeltaTime;
			yield return null;
		}

		transform.localScale = Vector2.one;
	}

	protected IEnumerator TransitionToSelection()
	{
		float maxValue = 0.2f;
		float duration = 0f;

		Vector2 targetScale = new Vector2(1.2f, 1.2f);

		while (duration <= maxValue)
		{
			transform.localScale = Vector3.Lerp(transform.localScale, targetScale, duration / maxValue * 0.5f);
			duration += Time.unscaledDeltaTime;
			yield return null;
		}

		while (isSelectionReady)
		{
			// PingPong over 0 to 20, minus 10, swings the angle between -10 and 10 degrees, side
			// to side in about 0.11 seconds; it uses scaled time, so the wobble halts when the
			// time scale is zero.
			transform.rotation = Quaternion.Euler(0, 0, Mathf.PingPong(Time.time * 180, 20) - 10);
			yield return null;
		}
	}

	protected IEnumerator TransitionOut()
	{
		// Levels the rotation left by the wobble before easing the scale back to 1.
		transform.eulerAngles = new Vector3(0, 0, 0);
		Vector2 targetScale = new Vector2(1f, 1f);
		float maxValue = 0.2f;
		float duration = 0f;

		while (duration <= maxValue)
		{
			transform.localScale = Vector3.Lerp(transform.localScale, targetScale, duration / maxValue * 0.5f);
			duration += Time.unscaledDeltaTime;
			yield return null;
		}

		transform.localScale = Vector2.one;
	}
}
