/*
 * Holds one process-wide record of the challenge scheduled to play: Schedule replaces it with a
 * new ChallengeTrainingData, Unschedule clears it, and the properties read that same object as
 * both general and challenge data.
 */
using UnityEngine;
using FootballManagement;
using ScheduledTraining;
using Utils;

/// <summary>
/// The challenge about to be played (or being played): its type at a level.
/// </summary>
public class ScheduledChallengeTraining
{
    static ScheduledChallengeTraining instance;

    ChallengeTrainingData current;

    public static ScheduledChallengeTraining Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ScheduledChallengeTraining();
            }
            return instance;
        }
    }

    /// <summary>
    /// IsScheduled is false until the first Schedule and after Unschedule; a second Schedule
    /// overwrites the first record.
    /// </summary>
    public bool IsScheduled { get { return current != null; } }

    public ScheduledTrainingData CurrentData { get { return current; } }

    public ChallengeTrainingData CurrentChallengeData { get { return current; } }

    public void Schedule(ChallengeType challenge, int level)
    {
        // Schedules with no player, team or opposing team, so all three stay null.
        Schedule(challenge, level, null, null, null);
    }

    public void Schedule(ChallengeType challenge, int level, Player player, Team team, Team opponentTeam)
    {
        current = new ChallengeTrainingData { challengeType = challenge, level = level, player = player, team = team, opponentTeam = opponentTeam };
        Debug.Log("ScheduledChallengeTraining: " + challenge + " level " + level);
    }

    public void Unschedule()
    {
        current = null;
    }
}
