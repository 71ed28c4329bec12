using UnityEngine;
using NodeCanvas.DialogueTrees;
using NodeCanvas.Framework;

//A sample script startign a dialogue on click. Note that you can passin delegate to get notify of when the dialogue ends.
public class ClickToStartDialogue : MonoBehaviour{

    public DialogueTreeController dialogueController;

    void OnMouseDown(){
        // The object hides itself during the dialogue and shows again in OnDialogueEnd.
        this.gameObject.SetActive(false);
        dialogueController.StartDialogue(OnDialogueEnd);
    }

    void OnDialogueEnd(bool success){
        this.gameObject.SetActive(true);
    }
}
