using System;
using UnityEngine;
using FootballManagement;
using ScheduledTraining;
using Utils;

/// <summary>
/// The enhanced training about to be played (or being played): the skill it trains at a level.
/// A vision training counts bounces, an endurance training scores points. The iterations are the
/// shots; OnIterationIncrease gets the count at each new one.
/// </summary>
public class ScheduledEnhancedTraining
{
    const int VISION_BOUNCES = 3;

    static ScheduledEnhancedTraining instance;

    EnhancedTrainingData current;
    int iteration;

    public event Action<int> OnIterationIncrease;

    public static ScheduledEnhancedTraining Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ScheduledEnhancedTraining();
            }
            return instance;
        }
    }

    public bool IsScheduled { get { return current != null; } }

    /// <summary>
    /// The scheduled training; with none (a challenge, a match), an empty one: no info, level 0.
    /// </summary>
    public ScheduledTrainingData CurrentData { get { return current ?? new ScheduledTrainingData(); } }

    public EnhancedTrainingData CurrentEnhancedData { get { return current; } }

    /// <summary>
    /// Whether the HUD tells the player of each new iteration.
    /// </summary>
    public bool IterationsUIMessageEnabled { get; set; }

    public void Schedule(SkillType skill, int level, RewardType reward)
    {
        Schedule(skill, level, reward, null, null, null);
    }

    public void Schedule(SkillType skill, int level, RewardType reward, Player player, Team team, Team opponentTeam)
    {
        EnhancedTrainingInfo info;
        if (skill == SkillType.VISION)
        {
            info = new VisionInfo { numBounce = VISION_BOUNCES };
        }
        else if (skill == SkillType.ENDURANCE)
        {
            info = new PointsInfo();
        }
        else
        {
            info = new EnhancedTrainingInfo();
        }
        current = new EnhancedTrainingData { skillType = skill, level = level, rewardType = reward, info = info,
            player = player, team = team, opponentTeam = opponentTeam };
        iteration = 0;
        Debug.Log("ScheduledEnhancedTraining: " + skill + " level " + level);
    }

    public VisionInfo GetVisionTrainingInfo()
    {
        return current != null ? current.info as VisionInfo : null;
    }

    public PointsInfo GetPointsTrainingInfo()
    {
        return current != null ? current.info as PointsInfo : null;
    }

    /// <summary>
    /// Gives up the extra kicks still due (the time is over).
    /// </summary>
    public void CompleteAllExtraKicks()
    {
        if (current != null)
        {
            ((EnhancedTrainingInfo)current.info).ExtraKicksNum = 0;
        }
    }

    /// <summary>
    /// The next shot of the training begins.
    /// </summary>
    public void IncreaseIteration()
    {
        iteration++;
        if (OnIterationIncrease != null)
        {
            OnIterationIncrease(iteration);
        }
    }

    public void Unschedule()
    {
        current = null;
    }
}
