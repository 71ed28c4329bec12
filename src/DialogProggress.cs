/*
 * Serializable pairing of a NodeCanvas dialogue tree controller with the dialogue actor taking
 * part in it.
 */
using NodeCanvas.DialogueTrees;
using System;
[Serializable]
public class DialogProggress 
{
    public DialogueTreeController dialogueController;
    public IDialogueActor agent;

    public DialogProggress(DialogueTreeController cont, IDialogueActor ag)
    {
        this.dialogueController = cont;
        this.agent = ag;
    }
}
