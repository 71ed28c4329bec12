/*
 * Serializable data records for a game's event system: weighted event entries tied to a state
 * machine owner, unlock entries with dialogs and trigger conditions, saved on/off flags, per-event
 * progress with four string slots, text tag substitutions, and trigger type/parameter pairs.
 */
using System;
using DG.Tweening;
using NodeCanvas.Framework;
using NodeCanvas.Framework.Internal;
using NodeCanvas.StateMachines;
using ParadoxNotion;
using ParadoxNotion.Design;
using ParadoxNotion.Serialization;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;

[Serializable]
public class eventnode
{
    public eventname name;
    /// <summary>
    /// Range only limits the value in the Unity inspector; code can still assign values outside 1
    /// to 100.
    /// </summary>
    [Range(1, 100)]
    public int probability;
	public FSMOwner eventfsm;
    public unlocktriggerparameter[] par;

    /// <summary>
    /// The par array reference is shared, not cloned, so element edits show in both copies.
    /// </summary>
    public eventnode(eventnode copy) 
	{
        this.name = copy.name;
        this.probability = copy.probability;
        this.eventfsm = copy.eventfsm;
        this.par = copy.par;
    }
}

[Serializable]
public class unlockevent
{
	public UIName name;
	public eventname eventname;
	public FSMOwner unlockdialog;
	public unlocktriggerparameter[] par;

	public unlockevent() {}
}

[Serializable]
public class eventsavehelper
{
	public UIName name;
	public bool stat;
	
	public eventsavehelper(UIName ename,bool status = false)
	{
		name = ename;
		stat = status;
	}
}

[Serializable]
public class eventproggress
{
	public eventname name;
	public string state;
	public string vartemp1;
	public string vartemp2;
	public string vartemp3;
	public string vartemp4;
	public DateTime dateevent;

	public eventproggress(eventname nm, string var1 = "", string var2 = "", string var3 = "", string var4 = "")
	{
		name = nm;
		// Each new progress record starts in "Init"; dateevent keeps the default DateTime until
		// assigned.
		state = "Init";
		vartemp1 = var1;
		vartemp2 = var2;
		vartemp3 = var3;
		vartemp4 = var4;
	}
}

[Serializable]
public class textreplace
{
	public string texttag;
	public int replacevar;

	public textreplace() {}
}

[Serializable]
public class unlocktriggerparameter
{
	public unlocktrigger triggertype;
	public int parameter;

	public unlocktriggerparameter() {}
}
