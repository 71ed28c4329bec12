// Stand-in for the NodeCanvas runtime (tasks, blackboard, FSM, dialogue trees): not the real library; only what src/
// calls. Graph assets do not exist here, so an FSM is built in code: AddState(name, actions) and AddTransition(from, to,
// condition). NodeCanvas.Status and the NodeCanvas interfaces are the game's own files in src/.
using System;
using System.Collections.Generic;
using UnityEngine;
using NodeCanvas.Framework;

namespace NodeCanvas.Framework
{
	// Base of the game's tasks: the graph hands it its owner (agent) and blackboard.
	public abstract class Task
	{
		public Component agent { get; private set; }
		public IBlackboard blackboard { get; private set; }
		bool initialized;
		string error;

		// OnInit runs once; an error it returns is logged and the task then fails.
		internal bool Set(Component agent, IBlackboard blackboard)
		{
			this.agent = agent; this.blackboard = blackboard;
			if (!initialized) { initialized = true; error = OnInit(); if (error != null) Debug.LogError(GetType().Name + ": " + error); }
			return error == null;
		}

		protected virtual string OnInit() { return null; }
	}

	public abstract class ActionTask : Task
	{
		public float elapsedTime { get; private set; }
		bool started, running;
		Status status;

		internal void Reset() { started = running = false; }

		// One frame: OnExecute the first time, OnUpdate on later frames until EndAction.
		internal Status Execute(Component agent, IBlackboard blackboard)
		{
			if (!started)
			{
				started = true;
				if (!Set(agent, blackboard)) return status = Status.Failure;
				running = true; elapsedTime = 0; status = Status.Running;
				OnExecute();
			}
			else if (running) { elapsedTime += Time.deltaTime; OnUpdate(); }
			return status;
		}

		protected void EndAction(bool success)
		{
			if (!running) return;
			running = false;
			status = success ? Status.Success : Status.Failure;
		}

		protected virtual void OnExecute() { }
		protected virtual void OnUpdate() { }
	}

	public abstract class ConditionTask : Task
	{
		internal bool Check(Component agent, IBlackboard blackboard) { return Set(agent, blackboard) && OnCheck(); }
		protected virtual bool OnCheck() { return true; }
	}

	public abstract class BBParameter { }

	public interface IBlackboard
	{
		T GetValue<T>(string varName);
		void SetValue<T>(string varName, T value);
	}

	// Variables by name; a missing variable, or one of another type, reads as default(T).
	public class Blackboard : IBlackboard
	{
		readonly Dictionary<string, object> variables = new Dictionary<string, object>();
		public T GetValue<T>(string varName) { object v; return variables.TryGetValue(varName, out v) && v is T ? (T)v : default(T); }
		public void SetValue<T>(string varName, T value) { variables[varName] = value; }
	}

	public abstract class Graph
	{
		public Component agent { get; private set; }
		public IBlackboard blackboard { get; private set; }
		public bool isRunning { get; private set; }

		internal void StartGraph(Component agent, IBlackboard blackboard)
		{
			this.agent = agent; this.blackboard = blackboard; isRunning = true;
			OnGraphStarted();
		}
		internal void UpdateGraph() { if (isRunning) OnGraphUpdate(); }
		internal void Stop() { if (isRunning) { isRunning = false; OnGraphStoped(); } }

		protected abstract void OnGraphStarted();
		protected abstract void OnGraphUpdate();
		protected abstract void OnGraphStoped();
	}

	// Runs its graph with itself as the agent; it starts only when StartBehaviour is called.
	public abstract class GraphOwner : MonoBehaviour
	{
		public Graph graph;
		public IBlackboard blackboard;
		public bool isRunning { get { return graph != null && graph.isRunning; } }

		// A new Blackboard is made when none was given.
		public void StartBehaviour()
		{
			if (graph == null || graph.isRunning) return;
			if (blackboard == null) blackboard = new Blackboard();
			graph.StartGraph(this, blackboard);
		}

		public void StopBehaviour() { if (graph != null) graph.Stop(); }
	}
}

namespace NodeCanvas.StateMachines
{
	public class FSMConnection
	{
		internal FSMState to;
		internal ConditionTask condition;
	}

	public class FSMState
	{
		public string name { get; internal set; }
		internal ActionTask[] actions;
		internal List<FSMConnection> transitions = new List<FSMConnection>();
	}

	// Named states, each a list of actions run in order; once they have ended, the state's transitions are checked
	// each frame in the order added and the first whose condition holds (or has none) is taken. The first state
	// added is the start state.
	public class FSM : Graph
	{
		readonly List<FSMState> states = new List<FSMState>();
		FSMState current;
		int next, entries;

		public string currentStateName { get { return current != null ? current.name : null; } }

		public FSMState AddState(string name, params ActionTask[] actions)
		{
			var s = new FSMState { name = name, actions = actions };
			states.Add(s);
			return s;
		}

		public FSMConnection AddTransition(string from, string to, ConditionTask condition)
		{
			var c = new FSMConnection { to = Find(to), condition = condition };
			Find(from).transitions.Add(c);
			return c;
		}

		// Enters the named state at once (its actions start this frame); does nothing while the FSM is not running.
		public void TriggerState(string name)
		{
			FSMState s = states.Find(x => x.name == name);
			if (s == null) Debug.LogWarning("No state named " + name);
			else if (isRunning) Enter(s);
		}

		FSMState Find(string name)
		{
			FSMState s = states.Find(x => x.name == name);
			if (s == null) throw new ArgumentException("No state named " + name);
			return s;
		}

		void Enter(FSMState s)
		{
			current = s; next = 0; entries++;
			foreach (ActionTask a in s.actions) a.Reset();
			RunActions();
		}

		void RunActions()
		{
			int entry = entries;
			while (next < current.actions.Length)
			{
				Status st = current.actions[next].Execute(agent, blackboard);
				if (entry != entries || !isRunning) return; // the action moved the FSM on
				if (st == Status.Running) return;
				next = st == Status.Failure ? current.actions.Length : next + 1;
			}
		}

		protected override void OnGraphStarted() { if (states.Count > 0) Enter(states[0]); }
		protected override void OnGraphStoped() { current = null; }

		protected override void OnGraphUpdate()
		{
			if (current == null) return;
			if (next < current.actions.Length) { RunActions(); return; }
			foreach (FSMConnection c in current.transitions)
				if (c.condition == null || c.condition.Check(agent, blackboard)) { Enter(c.to); return; }
		}
	}

	public class FSMOwner : GraphOwner
	{
		public string currentStateName { get { FSM fsm = graph as FSM; return fsm != null ? fsm.currentStateName : null; } }

		public void TriggerState(string stateName) { FSM fsm = graph as FSM; if (fsm != null) fsm.TriggerState(stateName); }

		void Update() { if (graph != null) graph.UpdateGraph(); }
	}
}

namespace NodeCanvas.DialogueTrees
{
	// No dialogue tree exists here: a dialogue ends at once, in success.
	public class DialogueTreeController : GraphOwner
	{
		public void StartDialogue(Action<bool> callback) { callback(true); }
		public void StartDialogue(IDialogueActor instigator, Action<bool> callback) { callback(true); }
	}

	public class DialogueActor : MonoBehaviour, IDialogueActor
	{
		public Texture2D portrait { get { return null; } }
		public Sprite portraitSprite { get { return null; } }
		public Color dialogueColor { get { return Color.white; } }
		public Vector3 dialoguePosition { get { return transform.position; } }
	}
}
