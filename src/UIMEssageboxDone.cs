using UnityEngine;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.Actions;
using ParadoxNotion;
using ParadoxNotion.Design;

//wait until no message is left
public class UIMEssageboxDone : ConditionTask
{

    protected override bool OnCheck()
    {

        // Stays false until the message count reaches zero.
        return GameProggress.Instance.messagecount() == 0;
    }

}
