using UnityEngine;
using System.Collections.Generic;

namespace CJM
{
	/// <summary>
	/// Keeps the coroutine runners by id. A runner is a hidden GameObject with a CoroutineJobRunner;
	/// a persistent one survives scene loads.
	/// </summary>
	public class CoroutineJobManager
	{
		public const string DEFAULT_PERSISTENT_RUNNER_ID = "cjm_default_persistent";

		static CoroutineJobManager _instance = null;

		private Dictionary<string, CoroutineJobRunner> runners = new Dictionary<string, CoroutineJobRunner>();

		public static CoroutineJobManager Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new CoroutineJobManager();
				}

				return _instance;
			}
		}

		/// <summary>
		/// Returns the runner with this id; a missing one is created only when create is set.
		/// </summary>
		public CoroutineJobRunner GetRunner(string id, bool create, bool persistent)
		{
			CoroutineJobRunner runner;

			if (runners.TryGetValue(id, out runner) && runner != null)
			{
				return runner;
			}

			return create ? CreateRunner(id, persistent) : null;
		}

		/// <summary>
		/// Creates the runner with this id, or returns it when it already exists.
		/// </summary>
		public CoroutineJobRunner CreateRunner(string id, bool persistent)
		{
			CoroutineJobRunner runner;

			if (runners.TryGetValue(id, out runner) && runner != null)
			{
				return runner;
			}

			GameObject go = new GameObject("CJM_" + id);
			runner = go.AddComponent<CoroutineJobRunner>();
			runner.runnerId = id;

			if (persistent)
			{
				Object.DontDestroyOnLoad(go);
			}

			runners[id] = runner;
			return runner;
		}

		public CoroutineJobRunner GetDefaultPersistentRunner()
		{
			return CreateRunner(DEFAULT_PERSISTENT_RUNNER_ID, true);
		}
	}
}
