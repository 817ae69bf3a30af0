using UnityEngine;
using Multiplayer.OneVsOne;
using Multiplayer;

namespace Multiplayer
{
    /// <summary>
    /// Creates handlers and logic for a player account. This will be what handles the game logic depending on 
    /// the game mode and exposes some methods to the local player.
    /// </summary>
    public class SoccerHeroSession:Session
    {
        private MultiplayerConnector sharedConnector;
        private MultiplayerConnector gameModeOneVsOneConnector;

        /// <summary>
        /// The two null arguments go to the Session base; only the account is supplied here.
        /// </summary>
        public SoccerHeroSession(MultiplayerAccount account):base(account, null, null)
        {
            sharedConnector = new MultiplayerConnector();
            gameModeOneVsOneConnector = new MultiplayerConnector();
            // Only the one-vs-one connector is initialised and added to ControllerBroadcast here;
            // the shared connector is handed to the mode as constructed.
            gameModeOneVsOneConnector.Init();
            ControllerBroadcast.AddController(gameModeOneVsOneConnector);
            // Registered under GameModeType.OneVsOne, the same key OneVsOneGameMode looks up.
            AddGameMode(GameModeType.OneVsOne,new OneVsOneMode(Account, this.Characters, gameModeOneVsOneConnector,sharedConnector));
        }

        /// <summary>
        /// 1 vs 1 game mode.
        /// </summary>
        /// <value>The one vs one game mode.</value>
        public OneVsOneMode OneVsOneGameMode { get { return GameMode<OneVsOneMode>(GameModeType.OneVsOne); } }

        /// <summary>
        /// Gets the shared controller. This is essential to get some utilities such as NTPController, and all the 
        /// message manager on the Server side.
        /// </summary>
        /// <value>The shared controller.</value>
        public MultiplayerConnector SharedController { get { return sharedConnector; } }
    }
}
