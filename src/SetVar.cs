/*
 * Fills blackboard keys for an investor request event, using the Type, index and randomindex that
 * SetEventType stored. The choice state copies getresponse for investorask into choice, and the
 * response state rolls which response follows that choice.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using ParadoxNotion;
using UnityEngine;
using System;

public class SetVar : ActionTask
{
    public eventstate state;
    int eventindex, investorindex, type,choice;
    protected override void OnExecute()
    {
        type = blackboard.GetValue<int>("Type");
        investorindex = blackboard.GetValue<int>("index");
        eventindex = blackboard.GetValue<int>("randomindex");
        // choice is read before the switch, so the response state uses the value stored by an
        // earlier choice-state run.
        choice = blackboard.GetValue<int>("choice");
        switch (state)
        {
            case eventstate.choice:
                blackboard.SetValue<int>("choice", GameManager.Instance.getresponse(eventname.investorask));                
                break;
            case eventstate.response:                
                // Two responses split 70/30: a roll of 0 to 69 gives response 0, and 70 to 99
                // gives 1.
                if (DataStore.Instance.investordata[investorindex].requestevent[eventindex].choice[choice].response.Length == 2) {
                    int temp = UnityEngine.Random.Range(0, 100);
                    if (temp < 70) {
                        blackboard.SetValue<int>("response", 0);
                    }
                    else {
                        blackboard.SetValue<int>("response", 1);
                    }
                }else if (DataStore.Instance.investordata[investorindex].requestevent[eventindex].choice[choice].response.Length == 3) {
                    int temp = UnityEngine.Random.Range(0, 100);
                    if (temp < 40) {
                        blackboard.SetValue<int>("response", 0);
                    }
                    else if (temp < 70) {
                        blackboard.SetValue<int>("response", 1);
                    }
                    else {
                        blackboard.SetValue<int>("response", 2);
                    }
                }
                break;
        }
        base.OnExecute();
        EndAction(true);
    }
}
