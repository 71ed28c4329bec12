/*
 * Starts the chosen tutorial only when GameInstance.Tutorial is false; the action succeeds in both
 * cases.
 */
using NodeCanvas.Framework;
using UnityEngine;

public class StartTutorial : ActionTask {
    public tutorialtype tutorial;
    protected override void OnExecute() {
        if(!GameManager.GameInstance.Tutorial)
            GameManager.Instance.startutorial(tutorial);
        base.OnExecute();
        EndAction(true);
    }
}
