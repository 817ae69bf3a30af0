/*
 * Tracks a set of registered component ids through a wait. BeginWait marks each one as waiting,
 * each EndWait(id) clears one, and OnWaitEnd fires once none is left waiting. WaitGameComponents
 * wraps one lazily created WaitComponents in a static facade, built to drop its handlers and its
 * registrations after every finished wait. Register and Deregister are ignored while a wait runs,
 * so components must be registered before BeginWait. Reset discards the instance, and the next
 * call of any other static member creates a fresh one.
 */
using System;
using System.Collections.Generic;

public class WaitComponents {

	private const int _STATUS_WAIT = 0;
	private const int _STATUS_NOWAIT = 1;

	private List<int> components;
	private Dictionary<int, int> componentsStatus;

	private bool waiting;
	private bool resetEvent;
	private bool resetComponents;

	public WaitComponents (bool resetEventOnEnd, bool resetComponentsOnEnd) {
		components = new List<int>();
		componentsStatus = new Dictionary<int, int>();
		resetEvent = resetEventOnEnd;
		resetComponents = resetComponentsOnEnd;
	}

	public event Action OnWaitEnd;
	public event Action OnWaitBegin;

	/// <summary>
	/// Duplicate ids are ignored, so a component counts once however often it registers.
	/// </summary>
	public void Register (int componentId) {
		if(!waiting) {
			if(!components.Contains(componentId)) {
				components.Add(componentId);
				componentsStatus.Add(componentId,_STATUS_NOWAIT);
			}
		}
	}

	public void Deregister (int componentId) {
		if(!waiting) {
			if(components.Contains(componentId)) {
				components.Remove(componentId);
				componentsStatus.Remove(componentId);
			}
		}
	}

	/// <summary>
	/// Calls outside a wait or for unregistered ids do nothing, and a repeated EndWait for the same
	/// id just sets the same status again. Example: with ids 4 and 7 registered, EndWait(4) leaves
	/// 7 waiting, and EndWait(7) then ends the wait.
	/// </summary>
	public void EndWait (int componentId) {
		if(waiting) {
			if(components.Contains(componentId)) {
				componentsStatus[componentId] = _STATUS_NOWAIT;
				if(CheckAllStatusFinished()) {
					// The flag is cleared before the handlers run, so a handler that calls
					// BeginWait is not ignored.
					waiting = false;
					NotifyOnWaitEnd();
				}
			}
		}
	}

	/// <summary>
	/// A second BeginWait during a wait is ignored and does not restart the statuses.
	/// </summary>
	public void BeginWait () {
		if(!waiting) {
			if(components.Count > 0) {
				waiting = true;
				InvalidAllStatus();
				NotifyOnWaitBegin();
			} else {
				// With nothing registered, the wait begins and ends within this call, so
				// OnWaitBegin and OnWaitEnd both fire at once.
				waiting = true;
				NotifyOnWaitBegin();
				waiting = false;
				NotifyOnWaitEnd();
			}
		}
	}

	private void InvalidAllStatus () {
		for(int i=0; i < components.Count; i++) {
			int componentId = components[i];
			componentsStatus[componentId] = _STATUS_WAIT;
		}
	}

	/// <summary>
	/// Returns true for an empty list.
	/// </summary>
	private bool CheckAllStatusFinished () {
		for(int i=0; i < components.Count; i++) {
			int componentId = components[i];
			if(componentsStatus[componentId] == _STATUS_WAIT) {
				return false;
			}
		}
		return true;
	}

	private void NotifyOnWaitBegin () {
		if(OnWaitBegin != null) {
			OnWaitBegin();
		}
	}

	/// <summary>
	/// Handlers run before the reset, so with resetEvent set each handler hears one wait only and
	/// must subscribe again for the next.
	/// </summary>
	private void NotifyOnWaitEnd () {
		if(OnWaitEnd != null) {
			OnWaitEnd();
		}

		if(resetEvent) {
			OnWaitBegin = null;
			OnWaitEnd = null;
		}

		// With resetComponents set, every component must register again before the next BeginWait.
		if(resetComponents) {
			components.Clear();
			componentsStatus.Clear();
		}

	}

	~WaitComponents () {
		components.Clear();
		componentsStatus.Clear();
		OnWaitBegin = null;
		OnWaitEnd = null;
	}
}

public static class WaitGameComponents {

	/// <summary>
	/// Both flags are true, so the shared instance forgets handlers and components after every
	/// completed wait.
	/// </summary>
	private const bool _RESET_EVENT = true;
	private const bool _RESET_COMPONENTS = true;

	private static WaitComponents waitComponents;

	static WaitGameComponents () {
		CheckWaitComponents();
	}

	/// <summary>
	/// The event accessors create waitComponents through CheckWaitComponents when Reset has
	/// cleared it.
	/// </summary>
	public static event Action OnWaitBegin {
		// Each accessor creates the instance first, so subscribing right after Reset attaches to
		// the new instance.
		add {
			CheckWaitComponents();
			waitComponents.OnWaitBegin += value;
		}
		remove {
			CheckWaitComponents();
			waitComponents.OnWaitBegin -= value;
		}
	}

	public static event Action OnWaitEnd {
		add {
			CheckWaitComponents();
			waitComponents.OnWaitEnd += value;
		}
		remove {
			CheckWaitComponents();
			waitComponents.OnWaitEnd -= value;
		}
	}

	private static void CheckWaitComponents () {
		if(waitComponents == null) {
			waitComponents = new WaitComponents(
				_RESET_EVENT,
				_RESET_COMPONENTS
			);
		}
	}

	public static void Register (int componentId) {
		CheckWaitComponents();
		waitComponents.Register(componentId);
	}

	public static void Deregister (int componentId) {
		CheckWaitComponents();
		waitComponents.Deregister(componentId);
	}

	public static void BeginWait () {
		CheckWaitComponents();
		waitComponents.BeginWait();
	}

	public static void EndWait (int componentId) {
		CheckWaitComponents();
		waitComponents.EndWait(componentId);
	}

	/// <summary>
	/// Handlers and registrations held by the old instance are lost with it.
	/// </summary>
	public static void Reset () {
		waitComponents = null;
	}
}
