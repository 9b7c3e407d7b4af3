/*
 * Shows a message in a panel, counts its duration down, then fires the animator's FadeOut trigger.
 * Each display re-enables the object with canvas alpha at zero, so the fade starts over.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DialogueBox : MonoBehaviour
{
    [SerializeField]
    private Text dialogueText;

    [SerializeField]
    private Animator myAnimator;

    [SerializeField]
    private CanvasGroup myCanvasGroup;

    public void ResetDialogueBox()
    {
        gameObject.SetActive(false);
        dialogueText.text = string.Empty;
    }

    public void DisplayDialogueMessage(string message, float duration)
    {
        dialogueText.text = message;
        EnableDialogueBox();

        // StartCoroutine cannot run on an inactive object, such as one under a disabled parent, so
        // no countdown starts then.
        if (gameObject.activeInHierarchy)
            StartCoroutine("MessageDuration", duration);
    }

    public void EnableDialogueBox()
    {
        myCanvasGroup.alpha = 0;
        gameObject.SetActive(false);
        // Toggling off then on restarts the Animator even if the box was already showing.
        gameObject.SetActive(true);
    }

    IEnumerator MessageDuration(float duration)
    {
        while(duration > 0)
        {
            // Unscaled time keeps the countdown running while Time.timeScale is zero.
            duration -= Time.unscaledDeltaTime;
            yield return null;
        }

        HideDialogueMessage();
    }

    public void HideDialogueMessage()
    {
        if(gameObject.activeInHierarchy)
            myAnimator.SetTrigger("FadeOut");
    }

    public void DisableDialogueBox()
    {
        gameObject.SetActive(false);
    }
}
