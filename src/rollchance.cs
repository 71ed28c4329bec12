/*
 * Rolls a whole number from 0 to 99 and sets Rollresult to whether it is below successrate: 50
 * gives 50 chances in 100, and 0 never succeeds.
 */
using NodeCanvas.Framework;
using UnityEngine;
using UnityEngine.UI;

public class rollchance : ActionTask {

    public float successrate;
    float result;
    protected override void OnExecute() {
        result = Random.Range(0, 100);
        Debug.Log(result);
        if (result < successrate) 
            GameManager.Instance.Rollresult = true;
        else
            GameManager.Instance.Rollresult = false;

        base.OnExecute();
        EndAction(true);
    }
}
