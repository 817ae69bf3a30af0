using UnityEngine;
using System.Collections;

namespace CJM
{
	/// <summary>
	/// A coroutine that can be paused, unpaused and killed from outside.
	/// </summary>
	public class CoroutineJob
	{
		private IEnumerator routine;
		private CoroutineJobRunner runner;
		private Coroutine coroutine;
		private bool running;
		private bool paused;
		private bool completed;
		private bool pauseWithApplication;

		public CoroutineJob(IEnumerator routine)
		{
			this.routine = routine;
		}

		/// <summary>
		/// True from Start until the routine ends or the job is killed; a paused job is still running.
		/// </summary>
		public bool Running
		{
			get { return running; }
		}

		public bool Paused
		{
			get { return paused; }
		}

		/// <summary>
		/// True once the routine has ended or the job has been killed.
		/// </summary>
		public bool Completed
		{
			get { return completed; }
		}

		/// <summary>
		/// Starts the job on the runner. With pauseWithApplication the job pauses while the
		/// application is paused.
		/// </summary>
		public void Start(CoroutineJobRunner runner, bool pauseWithApplication)
		{
			if (running || completed)
			{
				return;
			}

			this.runner = runner;
			this.pauseWithApplication = pauseWithApplication;
			running = true;

			if (pauseWithApplication)
			{
				runner.OnApplicationPauseBroadcast += HandleOnApplicationPause;
			}

			coroutine = runner.StartCoroutine(Run());
		}

		public void Pause()
		{
			paused = true;
		}

		public void Unpause()
		{
			paused = false;
		}

		public void Kill()
		{
			if (running && runner != null && coroutine != null)
			{
				runner.StopCoroutine(coroutine);
			}

			Finish();
		}

		private IEnumerator Run()
		{
			while (running)
			{
				if (paused)
				{
					yield return null;
				}
				else if (routine.MoveNext())
				{
					yield return routine.Current;
				}
				else
				{
					Finish();
				}
			}
		}

		private void Finish()
		{
			if (pauseWithApplication && runner != null)
			{
				runner.OnApplicationPauseBroadcast -= HandleOnApplicationPause;
			}

			running = false;
			completed = true;
		}

		private void HandleOnApplicationPause(string runnerId, bool pause)
		{
			paused = pause;
		}
	}
}
