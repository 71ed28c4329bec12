/*
 * Reads an event type and an investor index from EventName's variables and writes them to the
 * blackboard, together with a random event index and the choice and response counts, under the
 * keys that SetVar and applyeffect read.
 */
using NodeCanvas.Framework;
using UnityEngine;

public class SetEventType : ActionTask {
    int randomindex, index;    
    public eventname EventName;
    public int eventindex;
    public int investorindex;
    protected override void OnExecute() {
        int i;
        i=int.Parse(GameManager.Instance.getvar(EventName, eventindex));
        blackboard.SetValue<int>("Type", i);       
        index = int.Parse(GameManager.Instance.getvar(EventName, investorindex));
        blackboard.SetValue<int>("index", index);
        // Type 2 picks a request event and copies its choice count and the first choice's response
        // count; a null array leaves that key unchanged.
        if (i == 2) {
            randomindex = UnityEngine.Random.Range(0, DataStore.Instance.investordata[index].requestevent.Length);
            if (DataStore.Instance.investordata[index].requestevent[randomindex].choice != null) {
                blackboard.SetValue<int>("choicecount", DataStore.Instance.investordata[index].requestevent[randomindex].choice.Length);
                if (DataStore.Instance.investordata[index].requestevent[randomindex].choice[0].response != null) {
                    blackboard.SetValue<int>("responsecount", DataStore.Instance.investordata[index].requestevent[randomindex].choice[0].response.Length);
                }
            }
        }
        else
        {
            blackboard.SetValue<int>("choicecount", 0);
            blackboard.SetValue<int>("responsecount", 0);
            // Other types zero both counts; type 0 draws from beneficialevent, and every other
            // value draws from disasterevent.
            if (i == 0) {
                randomindex = UnityEngine.Random.Range(0, DataStore.Instance.investordata[index].beneficialevent.Length);
            }
            else {
                randomindex = UnityEngine.Random.Range(0, DataStore.Instance.investordata[index].disasterevent.Length);
            }
        }
        blackboard.SetValue<int>("randomindex", randomindex);            
        base.OnExecute();
        EndAction(true);
    }
}
