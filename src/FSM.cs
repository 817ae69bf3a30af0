using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's state machine: its states are those of StaticConf.FSM.States and it starts in
/// StaticConf.FSM.Conf.initialState. ChangeState enters the new state; a change asked for while one is under way follows when that one is done.
/// </summary>
public class FSM {

	static FSM instance;

	readonly HashSet<string> states = new HashSet<string>();
	readonly Queue<string> pending = new Queue<string>();
	string currentState;
	bool changing;

	public event Action<string> OnEnteringState;

	public static FSM Instance {
		get {
			if(instance == null) {
				instance = new FSM();
			}
			return instance;
		}
	}

	FSM() {
		foreach(FieldInfo field in typeof(StaticConf.FSM.States).GetFields(BindingFlags.Public | BindingFlags.Static)) {
			states.Add((string)field.GetValue(null));
		}
		currentState = StaticConf.FSM.Conf.initialState;
	}

	public void ChangeState(string state) {
		if(!states.Contains(state)) {
			Debug.LogError("FSM: no state " + state);
			return;
		}
		pending.Enqueue(state);
		if(changing) {
			return;
		}
		changing = true;
		try {
			while(pending.Count > 0) {
				string next = pending.Dequeue();
				Debug.Log("FSM: " + currentState + " -> " + next);
				currentState = next;
				if(OnEnteringState != null) {
					OnEnteringState(currentState);
				}
			}
		} finally {
			changing = false;
		}
	}
}
