/*
 * Each test rebuilds the world with EngineLoop.Reset, adds a stadium registered under "Stadium" in
 * MatchResourcesManager, and calls a behaviour's Execute directly. A behaviour's configuration
 * maps a role to an object name, and Args keys each object by the hash of its name, so the two
 * must match. TargetDistance schedules a POWER training at a level and measures where the target
 * lands. The keeper and tag tests check placement and lookups.
 */
using System.Collections.Generic;
using Schema;
using UnityEngine;
using Xunit;

/// <summary>
/// The training set-up behaviours, run as a training's pitch set-up runs them: the stadium comes
/// from the match resources and the level from the scheduled training.
/// </summary>
public class SchemaTests
{
    /// <summary>
    /// Keys are name hash codes; two objects with the same name leave only the last one.
    /// </summary>
    static Dictionary<int, List<GameObject>> Args(params GameObject[] objects)
    {
        Dictionary<int, List<GameObject>> args = new Dictionary<int, List<GameObject>>();
        foreach (GameObject go in objects) args[go.name.GetHashCode()] = new List<GameObject> { go };
        return args;
    }

    /// <summary>
    /// The schemas find the stadium through this registration in MatchResourcesManager.
    /// </summary>
    static Stadium NewStadium()
    {
        GameObject go = new GameObject("Stadio_street");
        Stadium stadium = go.AddComponent<Stadium>();
        MatchResourcesManager.Instance.AddObject("Stadium", go);
        return stadium;
    }

    static float TargetDistance(int level)
    {
        // Reset first so each level gets its own stadium and schedule.
        EngineLoop.Reset();
        Stadium stadium = NewStadium();
        ScheduledEnhancedTraining.Instance.Schedule(Utils.SkillType.POWER, level, ScheduledTraining.RewardType.Skill);
        FixedDistanceTargetBehaviour behaviour = ScriptableObject.CreateInstance<FixedDistanceTargetBehaviour>();
        behaviour.configuration["Ball"] = "Ball";
        behaviour.configuration["Target"] = "Target";
        GameObject ball = new GameObject("Ball"), target = new GameObject("Target");
        // The ball starts at x = -1; the distance is measured from wherever the ball ends up.
        ball.transform.position = new Vector3(-1, 0, 0);
        behaviour.Execute("Train", new Area("Train"), Args(ball, target));
        // Every level must leave the ball inside the stadium's game area.
        Assert.True(stadium.GetComponentsInChildren<StadiumBorders>()[0].GameAreaContains(ball.transform.position));
        return Vector3.Distance(ball.transform.position, target.transform.position);
    }

    [Fact]
    public void TheTargetMovesAwayFromTheBallAsTheLevelRises()
    {
        try
        {
            // 10.15 m a level, plus 1 m (the scheduled level counts from 0, the schema's from 1).
            Assert.Equal(2 * 10.15f + 1, TargetDistance(1), 2);
            // Level 3 gives 4 * 10.15 + 1 = 41.6 m. Level 8 unchecked would give 9 * 10.15 + 1 =
            // 92.35 m, and the check below needs under 91.35 m, so at least one step back.
            Assert.Equal(4 * 10.15f + 1, TargetDistance(3), 2);
            // Too far for the pitch: stepped back a level at a time until inside the game area.
            Assert.True(TargetDistance(8) < 9 * 10.15f);
        }
        finally
        {
            // Reset in finally, since TargetDistance leaves its last stadium behind.
            EngineLoop.Reset();
        }
    }

    [Fact]
    public void TheKeeperShiftsTowardTheBallsSide()
    {
        EngineLoop.Reset();
        try
        {
            NewStadium();
            GoalkeeperPositionBehaviour behaviour = ScriptableObject.CreateInstance<GoalkeeperPositionBehaviour>();
            behaviour.configuration["Ball"] = "Ball";
            behaviour.configuration["KeeperPos"] = "KeeperPos";
            GameObject ball = new GameObject("Ball"), keeper = new GameObject("KeeperPos");

            // The ball is at z = 15 here and at z = -15 below: mirror positions, so the keeper's
            // shifts must mirror too.
            ball.transform.position = new Vector3(30, 0, 15);
            behaviour.Execute("Train", new Area("Train"), Args(ball, keeper));
            float left = keeper.transform.position.z;

            // The keeper goes back to the origin so the second run starts from the same place as
            // the first.
            keeper.transform.position = Vector3.zero;
            ball.transform.position = new Vector3(30, 0, -15);
            behaviour.Execute("Train", new Area("Train"), Args(ball, keeper));
            float right = keeper.transform.position.z;

            Assert.True(left > 0 && right < 0, left + " " + right);
            // Equal and opposite to three decimals.
            Assert.Equal(left, -right, 3);
        }
        finally
        {
            EngineLoop.Reset();
        }
    }

    [Fact]
    public void TheTagBagLoadsItsTags()
    {
        EngineLoop.Reset();
        try
        {
            TagBag bag = new GameObject("TagBag").AddComponent<TagBag>();
            bag.Load();
            Assert.True(bag.tags.Count > 0);
            // An unknown ID gives -1.
            Assert.Equal(-1, bag.IndexOf("Nope"));
            // IndexOf agrees with a search by ID.
            Assert.Equal(bag.tags.FindIndex(t => t.ID == "Ball"), bag.IndexOf("Ball"));
            Assert.Contains("Pole", bag.GetIDByGroup("Train"));
            // The Pole prefab is looked up under the Training folder.
            Assert.Equal("Training/Pole", bag.tags[bag.IndexOf("Pole")].PrefabNameFromResourcesFolder());
        }
        finally
        {
            EngineLoop.Reset();
        }
    }
}
