namespace Utils
{
    /// <summary>
    /// The player's skills (what a training trains), and the feat versions items grant.
    /// </summary>
    public enum SkillType
    {
        UNDEFINED,
        POWER,
        CONTROL,
        TECHNIQUE,
        ENDURANCE,
        VISION,
        POWER_FEAT,
        CONTROL_FEAT,
        TECHNIQUE_FEAT
    }

    public enum ChallengeType
    {
        BASKETCHALLENGE,
        CROSSBARCHALLENGE,
        FREEKICKCHALLENGE,
        TENPINCHALLENGE
    }
}
