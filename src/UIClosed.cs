/*
 * A NodeCanvas condition that succeeds while the UI page named by UIname, MessageBox by default,
 * is not open.
 */
using UnityEngine;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.Actions;
using ParadoxNotion;
using ParadoxNotion.Design;

public class UIClosed : ConditionTask
{
    public UIName UIname = UIName.MessageBox;

    protected override bool OnCheck()
    {
        return !GameManager.Instance.isPageOpen(UIname);
    }
}
