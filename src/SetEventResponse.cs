/*
 * Passes the response number and the event field to seteventresponse, then succeeds at once.
 */
using NodeCanvas.Framework;

public class SetEventResponse : ActionTask {
    public int response;
    public eventname ev;
    protected override void OnExecute() {
        GameManager.Instance.seteventresponse(response, ev);
        base.OnExecute();
        EndAction(true);
    }
}
