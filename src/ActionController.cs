using System;
using UnityEngine;

/// <summary>
/// The player's actions in a game (a game component): one action at a time, from its begin (the
/// kick) to its end (the outcome). Listeners get the action id and its param.
/// </summary>
public class ActionController : MonoBehaviour {

	public event Action<int, BaseActionParam> OnActionBegin;
	public event Action<int, BaseActionParam> OnActionEnd;

	int actionId;
	BaseActionParam actionParam;
	bool running;

	public void BeginAction(int id, BaseActionParam param) {
		if(running) {
			return;
		}
		running = true;
		actionId = id;
		actionParam = param;
		Debug.Log("ActionController: action " + id + " begins");
		if(OnActionBegin != null) {
			OnActionBegin(actionId, actionParam);
		}
	}

	public void EndAction() {
		if(!running) {
			return;
		}
		running = false;
		Debug.Log("ActionController: action " + actionId + " ends");
		if(OnActionEnd != null) {
			OnActionEnd(actionId, actionParam);
		}
	}
}
