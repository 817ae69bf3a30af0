using FootballManagement;

namespace ScheduledTraining
{
    /// <summary>
    /// How a training iteration ended.
    /// </summary>
    public enum Status
    {
        Successfull,
        Failed
    }

    /// <summary>
    /// What a training rewards.
    /// </summary>
    public enum RewardType
    {
        Skill
    }

    /// <summary>
    /// A scheduled training: its level, its settings (an EnhancedTrainingInfo for the enhanced
    /// trainings), and for an online one the player and the two teams.
    /// </summary>
    public class ScheduledTrainingData
    {
        public int level;
        public object info;
        public Player player;
        public Team team;
        public Team opponentTeam;
    }

    public class EnhancedTrainingData : ScheduledTrainingData
    {
        public Utils.SkillType skillType;
        public RewardType rewardType;
    }

    public class ChallengeTrainingData : ScheduledTrainingData
    {
        public Utils.ChallengeType challengeType;
    }
}
