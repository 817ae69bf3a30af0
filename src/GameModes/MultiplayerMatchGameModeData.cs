/*
 * Finishes a multiplayer match by recording its result. When the match ends, serverCompliant on
 * the current match selects one of two writers. The online writer copies the local counters. The
 * offline writer recreates the offline match and fills the opponent's slot at random, weighted by
 * the local failure rate.
 */
using UnityEngine;
using System;
using Multiplayer;

namespace GameModes
{
    public class MultiplayerMatchGameModeData : MultiplayerMatchBasedGameModeData
    {
        public MultiplayerMatchGameModeData(Match match) : base(match)
        {
        }

        protected override void OnPreload()
        {
            base.OnPreload();
        }

        protected override void OnStart()
        {
        }

        protected override void OnEnd()
        {
            // Writes a result on every end; the HasMultiplayerMatchInfo-gated OnEnd of
            // MultiplayerGameModeData is hidden by the class in between and is not reached.
            if (MultiplayerController.Instance.CurrentMatchInfo.Match.serverCompliant)
            {
                SetResultForOnlineMatch();
            }
            else
            {
                SetResultForOfflineMatch();
            }

            base.OnEnd();
        }

        protected override void SetResultForOfflineMatch()
        {
            MultiplayerMatchInfo matchInfo = MultiplayerController.Instance.OfflineMatchInfo;

            Profile profile      = MultiplayerController.Instance.profile;
            Profile opponent     = matchInfo.Match.GetOpponentsProfiles(profile.serverId.GetHashCode())[0];

            MultiplayerController.Instance.CreateOfflineMatch(matchInfo.Match.type,
                                                              matchInfo.Match.GetProfileByServerId(profile.serverId),
                                                              opponent,
                                                              ServerMatchStatus.CLOSED,
                                                              ServerTurnStatus.CLOSED,
                                                              ServerSlotStatus.CLOSED,
                                                              MultiplayerMatchStateEnum.IN_PROGRESS);
            matchInfo = MultiplayerController.Instance.OfflineMatchInfo;

            matchInfo.Match.currentTurn.GetSlotByProfileId(profile.serverId).Occasion       = Occasion;
            matchInfo.Match.currentTurn.GetSlotByProfileId(profile.serverId).Success        = Success;
            matchInfo.Match.currentTurn.GetSlotByProfileId(profile.serverId).Failure        = Failure;
            matchInfo.Match.currentTurn.GetSlotByProfileId(profile.serverId).PlayerGoal     = PlayerGoal;
            matchInfo.Match.currentTurn.GetSlotByProfileId(profile.serverId).OpponentGoal   = OpponentGoal;

            float winRateAbs;
            float loseRateAbs;

            int multiplierTreshold = 3;
            // Fewer than 3 occasions count as a failure rate of 1.
            float failureRate   = Occasion < multiplierTreshold ? 1.0f : Failure/(float)Occasion;

            const float MIN_RATE  = 20.0f;
            const float MAX_RATE  = 70.0f;
            winRateAbs  = Mathf.Lerp(MIN_RATE, MAX_RATE, failureRate);
            // Example: 4 failures in 10 occasions give a rate of 0.4, winRateAbs 40 and
            // loseRateAbs 40 + 50 = 90; with fewer than 3 occasions they are 70 and 90.
            loseRateAbs = winRateAbs + Mathf.Lerp(MIN_RATE, MAX_RATE, 1.0f - failureRate); 

            // The integer overload is used, so chanceValue is a whole number from 0 to 99.
            float chanceValue     = UnityEngine.Random.Range(0, 100);

            int failureA, successA, goalsA;

            // Below winRateAbs, at or above loseRateAbs, and in between, three different sets of
            // ranges fill the opponent's counts. Integer Range excludes its maximum, so, for
            // example, goalsA is 0 to 2 in this branch.
            if (chanceValue < winRateAbs)
            {
                goalsA    = UnityEngine.Random.Range(0,3);
                successA  = UnityEngine.Random.Range(goalsA, 6);
                failureA  = UnityEngine.Random.Range(successA, 15);
            }
            else if (chanceValue >= loseRateAbs)
            {
                successA  = UnityEngine.Random.Range(0,3);
                goalsA    = UnityEngine.Random.Range(successA, 6);
                failureA  = UnityEngine.Random.Range(successA, 8);
            }
            else
            {
                goalsA    = UnityEngine.Random.Range(0,5);
                successA  = goalsA;
                failureA  = UnityEngine.Random.Range(successA, 10);
            }

            // successB lies between successA and failureA inclusive, so the Failure written below
            // is never negative.
            int successB            = UnityEngine.Random.Range(successA, failureA+1);
            
            // failureA becomes the opponent's occasion count, successA its PlayerGoal and goalsA
            // its OpponentGoal.
            matchInfo.Match.currentTurn.GetSlotByProfileId(opponent.serverId).Occasion      = failureA;
            matchInfo.Match.currentTurn.GetSlotByProfileId(opponent.serverId).Success       = successB;
            matchInfo.Match.currentTurn.GetSlotByProfileId(opponent.serverId).Failure       = failureA-successB;
            matchInfo.Match.currentTurn.GetSlotByProfileId(opponent.serverId).PlayerGoal    = successA;
            matchInfo.Match.currentTurn.GetSlotByProfileId(opponent.serverId).OpponentGoal  = goalsA;                
        }
    }
}
