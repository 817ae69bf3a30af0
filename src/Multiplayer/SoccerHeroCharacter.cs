/*
 * Multiplayer character whose two constructors and ServerPlayer import and export overrides all
 * pass straight through to MultiplayerCharacter. It adds no behaviour of its own.
 */
using UnityEngine;
using Multiplayer;
using Multiplayer.OneVsOne;

namespace Multiplayer
{
    /// <summary>
    /// Player character.
    /// </summary>
    public class SoccerHeroCharacter : MultiplayerCharacter
    {		
        public SoccerHeroCharacter( AccountCredentials credentials) : base(credentials)
        {
            
        }

        public SoccerHeroCharacter( ServerPlayer serverPlayer):base(serverPlayer)
        {
        }

        protected override void ImportPlayer(ServerPlayer player)
        {
            base.ImportPlayer(player);
        }

        /// <summary>
        /// The ref parameter lets the base implementation assign or replace the caller's
        /// ServerPlayer.
        /// </summary>
        protected override void ExportPlayer(ref ServerPlayer player)
        {
            base.ExportPlayer(ref player);
        }
        
    }

}
