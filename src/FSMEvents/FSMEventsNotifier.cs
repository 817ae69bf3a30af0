using System;

namespace FSMEvents {
	/// <summary>
	/// Hands on the FSM's state changes, each state by the hash of its name (string.GetHashCode, in
	/// this process only), from Init on.
	/// </summary>
	public class FSMEventsNotifier {

		public event Action<int> OnEnteringState;

		public void Init() {
			FSM.Instance.OnEnteringState += HandleOnEnteringState;
		}

		void HandleOnEnteringState(string state) {
			if(OnEnteringState != null) {
				OnEnteringState(state.GetHashCode());
			}
		}
	}
}
