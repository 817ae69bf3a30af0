/*
 * Concrete online training mode bound to GameMode.MultiplayerTrain.
 */
namespace GameModes
{
	public class MultiplayerTrainGameMode : MultiplayerTrainBasedGameMode
	{
        public MultiplayerTrainGameMode() : base(GameMode.MultiplayerTrain)
        {
        }

    }
    
}
