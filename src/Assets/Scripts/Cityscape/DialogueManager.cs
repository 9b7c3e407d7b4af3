/*
 * Routes messages through a static instance to a top and a bottom DialogueBox. Init stores that
 * instance and resets both boxes, so it must run before any call made through Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogueManager : HUD
{

    public static DialogueManager Instance;

    public DialogueBox topDialogue;
    public DialogueBox bottomDialogue;

    public override void Init()
    {
        Instance = this;

        HideAllDialogues();
    }
    
    public void HideAllDialogues()
    {
        topDialogue.ResetDialogueBox();
        bottomDialogue.ResetDialogueBox();
    }

    public void DisplayMessage(string message, float duration)
    {
    }

    public void DisplayTopMessage(string message, float duration)
    {
        topDialogue.DisplayDialogueMessage(message, duration);
    }

    public void DisplayBottomMessage(string message, float duration)
    {
        bottomDialogue.DisplayDialogueMessage(message, duration);
    }

    public void HideTopDialogueBox()
    {
        // HideDialogueMessage only sets the FadeOut trigger, and does nothing while the box is
        // inactive.
        topDialogue.HideDialogueMessage();
    }

    public void HideBottomDialogueBox()
    {
        bottomDialogue.HideDialogueMessage();
    }
}
