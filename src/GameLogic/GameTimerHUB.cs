using System;
using UnityEngine;

namespace GameLogic
{
	/// <summary>
	/// The game clock: calls the registered time events and ticks its timed components once per second of game time. The boot adds it.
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

		readonly GameTimedComponent trainingTime = new GameTimedComponent();

		public GameTimedComponent GetGameTimedComponent(GameTimerComponentsInfo.TIME_TYPE type) { return trainingTime; }

		public string GetTimeWithFormat(GameTimerComponentsInfo.TIME_FORMAT format, float time)
		{
			int seconds = (int)time;
			return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
		}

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
				trainingTime.Tick();
			}
		}

		void OnDestroy()
		{
			if(Instance == this) { Instance = null; }
		}
	}
}
