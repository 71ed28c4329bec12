using System;

using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

/// <summary>
/// Task reference for employee actions.
/// </summary>
public class EmployeeTask : ActionTask {}

/// <summary>
/// Employee Task
/// </summary>
[Category("> Employee Task")]
public class SetEmployeeRoute : ActionTask {
	public routetype route;
	
	/// <summary>
	/// The agent must carry EmployeeBehavior.
	/// </summary>
	protected override void OnExecute() {
		
		agent.GetComponent<EmployeeBehavior>().setroute(route);
		base.OnExecute();
		EndAction(true);
	}
}

/// <summary>
/// Employee Task
/// </summary>
[Category("> Employee Task")]
public class SeekWalkingRoute : ActionTask {
	
	protected override void OnExecute() {
		agent.GetComponent<EmployeeBehavior>().seekroute2();
		base.OnExecute();
		EndAction(true);
	}
}

/// <summary>
/// Employee Task
/// </summary>
[Category("> Employee Task")]
public class setNextRoute : ActionTask {
	
	/// <summary>
	/// Roughly 30 percent of the time the next route is a walk; otherwise it is work.
	/// </summary>
	protected override void OnExecute() {
		int rand = UnityEngine.Random.Range(0,100);
		//if go to more than 30, he/she goes to work
		if(rand<30){
			agent.GetComponent<EmployeeBehavior>().Currentroute=routetype.walk;
		}else{
			agent.GetComponent<EmployeeBehavior>().Currentroute=routetype.gowork;
		}
		base.OnExecute();
		EndAction(true);
	}
}

/// <summary>
/// Employee Task
/// </summary>
[Category("> Employee Task")]
public class work : ActionTask {
	protected override void OnExecute() {
		// Runs one work step for the employee.
		agent.GetComponent<EmployeeBehavior>().Working2();
		base.OnExecute();
		EndAction(true);
	}
}

/// <summary>
/// Employee Task
/// </summary>
[Category("> Employee Task")]
public class dispose : ActionTask {
	protected override void OnExecute() {
		// Removes the agent's employee object through the game manager.
		GameManager.Instance.disposeEmployee(agent.gameObject);
		base.OnExecute();
		EndAction(true);
	}
}
