/*
 * Hides its own object while a NodeCanvas dialogue tree runs with the given actor, and shows it
 * again when the dialogue ends, whatever the success value.
 */
using UnityEngine;
using NodeCanvas.DialogueTrees;
using ParadoxNotion;

public class StartDialogue : MonoBehaviour {

	public DialogueTreeController dialogueController;
	public DialogueActor agent;

	public void start(){
		gameObject.SetActive (false);
		dialogueController.StartDialogue(agent, OnDialogueEnd);
	}

    ///what to do when dialogue ends
    void OnDialogueEnd(bool success) {
		gameObject.SetActive (true);
	}
}
