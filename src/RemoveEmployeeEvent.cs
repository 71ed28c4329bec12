/*
 * Reads the value stored at varindex for EventName and uses it three times, in order: it is
 * reported through senddata as RemoveEmployee, passed to RemoveEmployee, then passed to
 * removeproggress.
 */
using NodeCanvas.Framework;

public class RemoveEmployeeEvent : ActionTask
{
    public eventname EventName;
    public int varindex;
    protected override void OnExecute()
    {
        GameManager.Instance.senddata("RemoveEmployee", GameManager.Instance.getvar(EventName, varindex));
        GameManager.Instance.RemoveEmployee(GameManager.Instance.getvar(EventName, varindex));
        GameManager.Instance.removeproggress(GameManager.Instance.getvar(EventName, varindex));  
        base.OnExecute();
        EndAction(true);
    }
}
