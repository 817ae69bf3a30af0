using System;
using UnityEngine;

namespace GameLogic
{
	/// <summary>
	/// The game clock: calls the registered time events once per second of game time. The boot adds it.
	/// </summary>
	public class GameTimerHUB : MonoBehaviour
	{
		const float TICK_SECONDS = 1.0f;
		// Summed float frame times fall a hair short of whole seconds (50 x 0.02f < 1).
		const float TICK_TOLERANCE = 0.0001f;

		public static GameTimerHUB Instance { get; private set; }

		event Action onTimeEvent;
		float elapsed;

		public void RegisterTimeEvent(Action timeEvent) { onTimeEvent += timeEvent; }

		public void UnregisterTimeEvent(Action timeEvent) { onTimeEvent -= timeEvent; }

		void Awake()
		{
			Instance = this;
		}

		void Update()
		{
			elapsed += Time.deltaTime;
			while(elapsed >= TICK_SECONDS - TICK_TOLERANCE)
			{
				elapsed -= TICK_SECONDS;
				if(onTimeEvent != null) { onTimeEvent(); }
			}
		}

		void OnDestroy()
		{
			if(Instance == this) { Instance = null; }
		}
	}
}
