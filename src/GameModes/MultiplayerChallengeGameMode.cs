/*
 * Concrete online challenge mode that ties the challenge-based behaviour to
 * GameMode.MultiplayerChallenge.
 */
using UnityEngine;
using StaticConf;
using Utils;
using FSMEvents;
using FootballManagement;

namespace GameModes
{
    public class MultiplayerChallengeGameMode : MultiplayerChallengeBasedGameMode
    {
        public MultiplayerChallengeGameMode() :
            base(GameMode.MultiplayerChallenge)
        {
        }
    }
}
