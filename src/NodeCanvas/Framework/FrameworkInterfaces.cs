/*
 * Small graph interfaces: objects holding a nested graph and its instances, containers exposing
 * parameters or tasks, task holders, a task system giving agent, blackboard, elapsed time, context
 * object and event sending, and anything with an Update method.
 */
namespace NodeCanvas.Framework
{
	public interface IGraphAssignable
	{
		Graph nestedGraph{get;set;}
		Graph[] GetInstances();
	}

	public interface ISubParametersContainer
	{
		BBParameter[] GetIncludeParseParameters();
	}

	public interface ISubTasksContainer
	{
		Task[] GetTasks();
	}

	public interface ITaskAssignable
	{
		Task task{get;set;}
	}

	public interface ITaskSystem
	{
		UnityEngine.Component agent{get;}
		IBlackboard blackboard{get;}
		float elapsedTime{get;}
		UnityEngine.Object contextObject{get;}
		void SendTaskOwnerDefaults();
		void SendEvent(ParadoxNotion.EventData eventData);
	}

	public interface IUpdatable
	{
		void Update();
	}
}
