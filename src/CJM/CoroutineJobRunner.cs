using UnityEngine;
using System;

namespace CJM
{
	/// <summary>
	/// Hosts the coroutines of the jobs started on it and tells its listeners when the application
	/// is paused or resumed.
	/// </summary>
	public class CoroutineJobRunner : MonoBehaviour
	{
		public string runnerId;

		/// <summary>
		/// Raised with the runner id and the pause state.
		/// </summary>
		public event Action<string, bool> OnApplicationPauseBroadcast;

		void OnApplicationPause(bool pause)
		{
			if (OnApplicationPauseBroadcast != null)
			{
				OnApplicationPauseBroadcast(runnerId, pause);
			}
		}
	}
}
