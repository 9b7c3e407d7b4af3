/*
 * Shows the central running value and, during a drag, moves and scales its text to the preview
 * point passed to SetTextPosition. Nonzero multiples of seven not yet among GameManager's
 * submitted numbers are drawn bold in over28Color. The button and its background raycast are
 * switched together, so the circle is either fully clickable or not.
 */
using UnityEngine.UI;
using UnityEngine;

public class SevenMiddleCirle : MonoBehaviour
{
	public Text myCircleText;
	public Image background;
	public Button circleButton;
	public Color over28Color = Color.yellow;

	protected int circleValue = 0;

	public void Init()
	{
		circleValue = 0;
		// Takes the Image on this object, replacing any background set in the inspector.
		background = GetComponent<Image>();

		ResetTextPosition();
		SetCircleValue(circleValue);
	}

	public void ResetCircle()
	{
		circleValue = 0;
		ResetTextPosition();
		SetCircleValue(0);
		DisableCircleButton();
	}

	public void SetCircleValue(int value)
	{
		circleValue = value;
		myCircleText.text = circleValue.ToString();

		bool isSubmited = GameManager.Instance.GetSubmitedNumbers.Contains(circleValue);

		// C#'s % keeps the sign, so -14 is highlighted as well as 14, while 21 already submitted
		// stays plain white.
		if (!isSubmited && (circleValue % 7) == 0 && circleValue != 0)
		{
			myCircleText.color = over28Color;
			myCircleText.fontStyle = FontStyle.Bold;
		}
		else
		{
			myCircleText.color = Color.white;
			myCircleText.fontStyle = FontStyle.Normal;
		}

		ResetTextPosition();
	}

	public void SetTextPosition(Vector2 resultPos, bool isInside, Vector2 scale)
	{
		myCircleText.transform.localScale = scale;
		myCircleText.transform.position = resultPos;
	}

	public void ResetTextPosition()
	{
		myCircleText.transform.position = transform.position;
		myCircleText.transform.localScale = Vector2.one;
		myCircleText.gameObject.SetActive(true);
	}
	public void EnableCircleButton()
	{
		circleButton.interactable = true;
		background.raycastTarget = true;
	}

	public void DisableCircleButton()
	{
		circleButton.interactable = false;
		background.raycastTarget = false;
	}
}
