/*
 * Concrete online match mode bound to GameMode.MultiplayerMatch.
 */
namespace GameModes
{
    public class MultiplayerMatchGameMode : MultiplayerMatchBasedGameMode
    {
        public MultiplayerMatchGameMode() : base(GameMode.MultiplayerMatch)
        {
        }

    }
    
}
