/*
 * Shows a floating preview of one pending value, either as coloured text or as an icon. The first
 * Set or Preview call after Init or ResetCircle fills the content. Later calls only move it, until
 * ResetCircle empties it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreviewCircle : MonoBehaviour
{
	public Text previewText;

    public Image previewIcon;

	private Vector2 initialPosition;

	private int circleValue = 0;

    public void Init()
    {
		initialPosition = transform.position;
		previewText.text = string.Empty;
		
		previewText.gameObject.SetActive(false);
        previewIcon.gameObject.SetActive(false);
        previewIcon.sprite = null;

		gameObject.SetActive(false);
    }

    public void SetCircleValue(int value, Vector2 position)
    {
        // A circleValue of 0 means empty: only the first call fills the text and colour, and later
        // calls just reposition it.
        if(circleValue == 0)
        {
            circleValue = value;

            previewIcon.gameObject.SetActive(false);

            previewText.text = circleValue.ToString();
            previewText.gameObject.SetActive(true);

            // A multiple of seven not yet submitted shows gold. For example, 14 is gold unless
            // GameManager already holds 14, and 15 is grey.
            if (!GameManager.Instance.GetSubmitedNumbers.Contains(circleValue) && circleValue % 7 == 0 && circleValue != 0)
			{
				// Seven found
				previewText.color = new Color32(255, 192, 0, 255);
			}else
			{
				previewText.color = new Color32(140, 140, 140, 255);
			}

            gameObject.SetActive(true);
        }

		previewText.transform.position = position;
    }

    public void PreviewExtraLife(int value, Vector2 position, Sprite icon)
    {
        if(circleValue == 0)
        {
            circleValue = value;

            previewText.gameObject.SetActive(false);

            previewIcon.sprite = icon;
            previewIcon.gameObject.SetActive(true);

            gameObject.SetActive(true);
        }

        previewIcon.transform.position = position;
    }

    public void ResetCircle()
    {
        // Zeroing circleValue lets the next Set or Preview call fill new content instead of only
        // moving the old one.
        circleValue = 0;

        previewText.transform.position = initialPosition;
        previewText.text = string.Empty;
        previewIcon.sprite = null;
        
        previewIcon.gameObject.SetActive(false);
        previewText.gameObject.SetActive(false);

        gameObject.SetActive(false);
    }
}
