using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The in-match game events, as the game's components create them.
/// </summary>
public class GameEventsTests
{
    [Fact]
    public void MasksCardinalityAndEventsRaisedInsideACallback()
    {
        EngineLoop.Reset();
        try
        {
            new GameObject("GameplayManager").AddComponent<GameplayComponents>();
            FootballGameEvents events = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
            List<string> goals = new List<string>(), all = new List<string>();
            events.Subscribe(1, GameEventsUtils.GetFlagsByEvents(GameEvent.Goal), (e, p) => goals.Add(e.ToString()));
            events.Subscribe(2, -1, (e, p) =>
            {
                all.Add(e.ToString());
                if (e == GameEvent.Kick) events.NotifyEvent(GameEvent.Goal);
                all.Add("end " + e);
            });

            // The goal raised inside the kick's callback comes after it, to every subscriber.
            events.NotifyEvent(GameEvent.Kick);
            Assert.Equal(new[] { "Kick", "end Kick", "Goal", "end Goal" }, all);
            Assert.Equal(new[] { "Goal" }, goals);

            // One ending event per action: the next one is held back until the counter is reset.
            events.NotifyEvent(GameEvent.OutOfPlay);
            Assert.Equal(4, all.Count);
            events.ResetNotificationCounter();
            events.NotifyEvent(GameEvent.OutOfPlay);
            Assert.Equal("OutOfPlay", all[4]);
            Assert.Equal(new[] { "Goal" }, goals);
        }
        finally
        {
            EngineLoop.Reset();
        }
    }
}
