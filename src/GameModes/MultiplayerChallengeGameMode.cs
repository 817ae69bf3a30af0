using UnityEngine;
using StaticConf;
using Com.Tellevia.Tabletop.Model;
using Utils;
using TutorialHints;
using FSMEvents;
using FootballManagement;

namespace GameModes
{
    /// <summary>
    /// Concrete online challenge mode bound to GameMode.MultiplayerChallenge.
    /// </summary>
    public class MultiplayerChallengeGameMode : MultiplayerChallengeBasedGameMode
    {
        public MultiplayerChallengeGameMode() :
            base(GameMode.MultiplayerChallenge)
        {
        }
    }
}
