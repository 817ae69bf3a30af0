using System;
using UnityEngine;

/// <summary>
/// Runs the command programs of a game (a game component); listeners hear each program as it is
/// set. StaticConf.CommandPrograms.Self.APPLY_ACTION is the one that sets up the next action.
/// </summary>
public class CommandScheduler : MonoBehaviour {

	public event Action<int> OnProgramSet;

	public void SetProgram(int programId) {
		Debug.Log("CommandScheduler: program " + programId);
		if(OnProgramSet != null) {
			OnProgramSet(programId);
		}
	}
}
