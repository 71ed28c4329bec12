/*
 * Applies the effect lists of an investor event chosen through the blackboard keys that
 * SetEventType and SetVar write. Type picks beneficial (0), disaster (1) or request (2) events,
 * index and randomindex pick the investor and the event, and choice and response pick deeper
 * entries. The state field decides which list is applied: the event's own action, the chosen
 * choice's action or the chosen response. Each entry goes through addeffect, and the action always
 * ends with success.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using ParadoxNotion;
using UnityEngine;

public class applyeffect : ActionTask
{
    public eventstate state;
    int eventindex, investorindex, type,response,choice;
    /// <summary>
    /// Applies one effect whose value is a percentage; effectype.none only logs, and a type without
    /// a case does nothing.
    /// </summary>
    void addeffect(effectype ty, float val) {
        switch (ty) {
            case effectype.none:
                Debug.Log("Add nothing");
                break;
            case effectype.cash:
                // Cash is a share of company value: value 5 with a CompanyValue of 20000 adds
                // 1000, and a negative value takes cash away.
                GameManager.Instance.Addcash(GameManager.GameInstance.CompanyProperties.CompanyValue * val / 100);
                Debug.Log("Add cash");
                break;
            case effectype.motivation:
                // Every employee's motivation is scaled by the same factor: value -10 multiplies
                // it by 0.9, and value 20 by 1.2.
                foreach (Employee e in GameManager.GameInstance.CompanyProperties.Employees)
                    e.Motivation.Value *= ((100 + val) / 100);
                Debug.Log("Add motivation");
                break;
            case effectype.popularity:
                // Popularity adds to the market share boost as a fraction: value 3 adds 0.03 on
                // top of whatever boost is already set.
                GameManager.GameInstance.BoostCompanyMarketShare = GameManager.GameInstance.BoostCompanyMarketShare + (val / 100);
                Debug.Log("Add popularity");
                break;
        }
    }
    protected override void OnExecute()
    {
        type = blackboard.GetValue<int>("Type");
        investorindex = blackboard.GetValue<int>("index");
        eventindex = blackboard.GetValue<int>("randomindex");
        // choice and response hold what SetVar stored, so this task must run after SetVar for the
        // matching state to see the current picks.
        choice = blackboard.GetValue<int>("choice");
        response = blackboard.GetValue<int>("response");
        switch (state) {
            case eventstate.init:
                // Type values outside 0 to 2 apply nothing in any state.
                switch (type) {
                    case 0:
                        // The init state applies the event's own action effects; a null list is
                        // skipped, but the event index itself must be in range for the chosen
                        // array.
                        if (DataStore.Instance.investordata[investorindex].beneficialevent[eventindex].action.effect != null) {
                            foreach (var e in DataStore.Instance.investordata[investorindex].beneficialevent[eventindex].action.effect) {
                                addeffect(e.type,e.value);
                            }
                        }
                        break;
                    case 1:
                        if (DataStore.Instance.investordata[investorindex].disasterevent[eventindex].action.effect != null) {
                            foreach (var e in DataStore.Instance.investordata[investorindex].disasterevent[eventindex].action.effect) {
                                addeffect(e.type, e.value);
                            }
                        }
                        break;
                    case 2:
                        if (DataStore.Instance.investordata[investorindex].requestevent[eventindex].action.effect != null) {
                            foreach (var e in DataStore.Instance.investordata[investorindex].requestevent[eventindex].action.effect) {
                                addeffect(e.type, e.value);
                            }
                        }
                        break;
                }
                break;
            case eventstate.choice:
                // Only request events have choices, so types 0 and 1 apply nothing in the choice
                // and response states.
                switch (type) {
                    case 0:
                    case 1:
                        break;
                    case 2:
                        // The choice index is range-checked, and a null effect list applies nothing.
                        if (DataStore.Instance.investordata[investorindex].requestevent[eventindex].choice != null &&
                            DataStore.Instance.investordata[investorindex].requestevent[eventindex].choice.Length >choice &&
                            DataStore.Instance.investordata[investorindex].requestevent[eventindex].choice[choice].action.effect != null) {
                            foreach (var e in DataStore.Instance.investordata[investorindex].requestevent[eventindex].choice[choice].action.effect) {
                                addeffect(e.type, e.value);
                            }
                        }
                        break;
                }
                break;
            case eventstate.response:
                switch (type) {
                    case 0:
                    case 1:
                        break;
                    case 2:
                        // Both the choice and response indexes are bounds-checked before the
                        // response effects are read; a null effect list applies nothing.
                        if (DataStore.Instance.investordata[investorindex].requestevent[eventindex].choice != null &&
                            DataStore.Instance.investordata[investorindex].requestevent[eventindex].choice.Length > choice&&
                            DataStore.Instance.investordata[investorindex].requestevent[eventindex].choice[choice].response.Length > response&&
                            DataStore.Instance.investordata[investorindex].requestevent[eventindex].choice[choice].response[response].effect != null) {
                            foreach (var e in DataStore.Instance.investordata[investorindex].requestevent[eventindex].choice[choice].response[response].effect) {
                                addeffect(e.type, e.value);
                            }
                        }
                        break;
                }
                break;
        }
        base.OnExecute();
        EndAction(true);
    }
}
