using System;
using System.Collections.Generic;
using MiniJSON;
using Schema;
using UnityEngine;

/// <summary>
/// Runs the command programs of a game (a game component); listeners hear each program as it is
/// set. StaticConf.CommandPrograms.Self.APPLY_ACTION is the one that sets up the next action.
/// </summary>
public class CommandScheduler : MonoBehaviour {

	public event Action<int> OnProgramSet;

	public void SetProgram(int programId) {
		Debug.Log("CommandScheduler: program " + programId);
		if(programId == (int)StaticConf.CommandPrograms.Self.APPLY_ACTION) {
			SetupSchema();
		}
		if(OnProgramSet != null) {
			OnProgramSet(programId);
		}
	}

	/// <summary>
	/// The SetupSchema command: the schema of the scheduled challenge or training (Resources/Schema/
	/// Schemas, by its type: the behaviour, its roles' tags, its settings and the spots of its
	/// objects) places the tagged objects of the match resources, at the scheduled level.
	/// </summary>
	void SetupSchema() {
		string schemaName = ScheduledChallengeTraining.Instance.IsScheduled ? ScheduledChallengeTraining.Instance.CurrentChallengeData.challengeType.ToString()
			: ScheduledEnhancedTraining.Instance.IsScheduled ? ScheduledEnhancedTraining.Instance.CurrentEnhancedData.skillType.ToString() : string.Empty;
		Dictionary<string, object> schemas = (Dictionary<string, object>)Json.Deserialize(Resources.Load<TextAsset>("Schema/Schemas").text);
		if(!schemas.ContainsKey(schemaName)) {
			return;
		}
		Dictionary<string, object> schema = (Dictionary<string, object>)schemas[schemaName];
		SchemaBehaviour behaviour = (SchemaBehaviour)ScriptableObject.CreateInstance((string)schema["behaviour"]);
		if(schema.ContainsKey("settings")) {
			JsonUtility.FromJsonOverwrite(Json.Serialize(schema["settings"]), behaviour);
		}
		Dictionary<int, List<GameObject>> args = new Dictionary<int, List<GameObject>>();
		foreach(KeyValuePair<string, object> role in (Dictionary<string, object>)schema["configuration"]) {
			behaviour.configuration[role.Key] = (string)role.Value;
			args[((string)role.Value).GetHashCode()] = MatchResourcesManager.Instance.GetActiveObjectsByTag((string)role.Value);
		}
		if(schema.ContainsKey("positions")) {
			foreach(KeyValuePair<string, object> spot in (Dictionary<string, object>)schema["positions"]) {
				List<object> xyz = (List<object>)spot.Value;
				args[behaviour.configuration[spot.Key].GetHashCode()][0].transform.position = new Vector3(Convert.ToSingle(xyz[0]), Convert.ToSingle(xyz[1]), Convert.ToSingle(xyz[2]));
			}
		}
		behaviour.Execute(schemaName, new Area(schemaName), args);

		string placed = string.Empty;
		foreach(KeyValuePair<string, string> role in behaviour.configuration) {
			foreach(GameObject obj in args[role.Value.GetHashCode()]) {
				placed += " " + role.Key + obj.transform.position;
			}
		}
		Debug.Log("CommandScheduler: schema " + schemaName + " (" + behaviour.GetType().Name + ")" + placed);
	}
}
