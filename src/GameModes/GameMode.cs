namespace GameModes
{
    /// <summary>
    /// The modes LanveDorModeLauncher registers (not Multiplayer.GameMode, a class of the older
    /// multiplayer code).
    /// </summary>
    public enum GameMode
    {
        SingleplayerMatch,
        EnhancedTraining,
        ChallengeTraining,
        Tutorial,
        MultiplayerTrain,
        MultiplayerMatch,
        MultiplayerChallenge
    }

    /// <summary>
    /// Local modes are played alone; Online ones are multiplayer matches.
    /// </summary>
    public enum GameModeGroup
    {
        Local,
        Online
    }
}
