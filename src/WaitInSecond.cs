/*
 * Ends with success on the first update where elapsedTime is strictly greater than timeToWait.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using ParadoxNotion;

public class WaitInSecond : ActionTask
{
    public float timeToWait;
    protected override void OnUpdate()
    {
        if (elapsedTime > timeToWait)
        {
            EndAction(true);
        }
    }
}
