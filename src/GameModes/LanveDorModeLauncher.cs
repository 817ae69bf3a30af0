/*
 * Holds a single shared launcher that registers seven game modes and forwards per-mode requests to
 * them. Each public method looks up a registered mode as a SoccerHeroBaseGameMode and passes the
 * setup sequence, match data or typed mode data to or from it. The overloads without a mode
 * argument act on RunningGameMode. Data-carrying start methods hand the data to the mode before
 * starting it. The multiplayer entry points turn a match into data by its match type, then pick
 * the multiplayer mode from the data's runtime type.
 */
using UnityEngine;

namespace GameModes
{
    // ------------------------------------------------------
    public class LanveDorModeLauncher : GameModeLauncher
    {
        /// <summary>
        /// Private, so the only instance is the one the Instance getter creates.
        /// </summary>
        private LanveDorModeLauncher()
        {
        }
        //another instance pointer
        private static LanveDorModeLauncher instance = null;
        // singleton accssor
        public static LanveDorModeLauncher Instance
        {
            get
            {
                // Created lazily on first access and reused on every later call.
                if (instance == null)
                {
                    instance = new LanveDorModeLauncher();
                }
                return instance;
            }
        }

        // --------------------------------------------------
        protected override void OnInit()
        {
            // Each GameMode key is paired with a new mode object; the lookups below find modes
            // only by these keys.
            AddGameMode(GameMode.SingleplayerMatch, new SingleplayerMatchGameMode());
            AddGameMode(GameMode.EnhancedTraining, new EnhancedTrainingGameMode());
            AddGameMode(GameMode.ChallengeTraining, new ChallengeTrainingGameMode());
            AddGameMode(GameMode.Tutorial, new TutorialGameMode());
            AddGameMode(GameMode.MultiplayerTrain, new MultiplayerTrainGameMode());
            AddGameMode(GameMode.MultiplayerMatch, new MultiplayerMatchGameMode());
            AddGameMode(GameMode.MultiplayerChallenge, new MultiplayerChallengeGameMode());
        }


        // --------------------------------------------------
        public string GetSetupSequence()
        {
            return GetSetupSequence(RunningGameMode);
        }

        // --------------------------------------------------
        public string GetSetupSequence(GameMode gameMode)
        {
            // A mode that is missing or not a SoccerHeroBaseGameMode yields null here, so the
            // caller gets string.Empty instead of a sequence.
            SoccerHeroBaseGameMode gm = GetGameMode<SoccerHeroBaseGameMode>(gameMode);
            if (gm != null)
            {
                return gm.SetupSequence;
            }
            return string.Empty;
        }

        // --------------------------------------------------
        public void CreateMatchData(ref MatchDataConverter.FootballMatchData matchData)
        {
            CreateMatchData(RunningGameMode, ref matchData);
        }

        // --------------------------------------------------
        public void CreateMatchData(GameMode gameMode, ref MatchDataConverter.FootballMatchData matchData)
        {
            // When no matching mode is found, matchData is returned exactly as the caller passed
            // it in.
            SoccerHeroBaseGameMode gm = GetGameMode<SoccerHeroBaseGameMode>(gameMode);
            if (gm != null)
            {
                gm.CreateMatchData(ref matchData);
            }
        }

        // --------------------------------------------------
        public void BeginMode(GameMode gameMode, LanveDorModeConf conf)
        {
            BeginMode<LanveDorModeConf>(gameMode, conf);
        }

        // --------------------------------------------------
        public void BeginMode<TConf, TData>(GameMode gameMode, TConf conf, TData data)
            where TConf : LanveDorModeConf
            where TData : LanveDorModeData
        {
            // The data is stored on the mode first so it is already in place when BeginMode starts
            // that mode with conf.
            GetGameMode<SoccerHeroBaseGameMode>(gameMode).SetData<TData>(data);
            BeginMode<TConf>(gameMode, conf);
        }

        // --------------------------------------------------
        public void BeginModeWithData<TData>(GameMode gameMode, TData data)
            where TData : LanveDorModeData
        {
            // Same order as the two-argument-type overload: data first, then the base BeginMode
            // without a configuration object.
            GetGameMode<SoccerHeroBaseGameMode>(gameMode).SetData<TData>(data);
            BeginMode(gameMode);
        }

        // --------------------------------------------------
        public bool ConfigureMode(GameMode gameMode, LanveDorModeConf conf)
        {
            return ConfigureMode<LanveDorModeConf>(gameMode, conf);
        }

        // --------------------------------------------------
        public TGameModeData GetData<TGameModeData>(GameMode gameMode)
             where TGameModeData : LanveDorModeData
        {
            return GetGameMode<SoccerHeroBaseGameMode>(gameMode).GetData<TGameModeData>();
        }

        // --------------------------------------------------
        public void SetData<T>(GameMode gameMode, T data) where T : LanveDorModeData
        {
            GetGameMode<SoccerHeroBaseGameMode>(gameMode).SetData<T>(data);
        }

        // --------------------------------------------------
        public void BeginMultiplayerModeWithData<TData>(TData data) where TData : LanveDorModeData
        {
            // Data that is not multiplayer data falls through and no mode is started.
            MultiplayerGameModeData mgd = data as MultiplayerGameModeData;
            if (mgd != null)
            {
                MultiplayerTrainBasedGameModeData mtgmd = data as MultiplayerTrainBasedGameModeData;
                MultiplayerChallengeBasedGameModeData mcgmd = data as MultiplayerChallengeBasedGameModeData;
                MultiplayerMatchBasedGameModeData mmgmd = data as MultiplayerMatchBasedGameModeData;

                // Checked in the order train, challenge, match; the first type that matches
                // decides the mode, and multiplayer data of none of these types starts nothing.
                if (mtgmd != null)
                {
                    BeginModeWithData<TData>(GameMode.MultiplayerTrain, data);
                }
                else if (mcgmd != null)
                {
                    BeginModeWithData<TData>(GameMode.MultiplayerChallenge, data);
                }
                else if (mmgmd != null)
                {
                    BeginModeWithData<TData>(GameMode.MultiplayerMatch, data);
                }
            }
        }

        // --------------------------------------------------
        public void BeginMultiplayerModeWithMatch(Multiplayer.Match match)
        {
            MultiplayerGameModeData mgmd = null;

            // Every type except TypeMatch builds its data with the same arguments 1, 10, 0;
            // TypeMatch takes only the match.
            switch (match.MatchType)
            {
                case Multiplayer.MultiplayerMatchType.TypeBasket:
                    mgmd = new MultiplayerBasketGameModeData(match, 1, 10, 0);
                    break;
                case Multiplayer.MultiplayerMatchType.TypeCrossbar:
                    mgmd = new MultiplayerCrossbarGameModeData(match, 1, 10, 0);
                    break;
                case Multiplayer.MultiplayerMatchType.TypeFreekick:
                    mgmd = new MultiplayerFreekickGameModeData(match, 1, 10, 0);
                    break;
                case Multiplayer.MultiplayerMatchType.TypeMatch:
                    mgmd = new MultiplayerMatchGameModeData(match);
                    break;
                case Multiplayer.MultiplayerMatchType.TypePoints:
                    mgmd = new MultiplayerPointsGameModeData(match, 1, 10, 0);
                    break;
                case Multiplayer.MultiplayerMatchType.TypeTenpin:
                    mgmd = new MultiplayerTenpinsGameModeData(match, 1, 10, 0);
                    break;
                // An unlisted match type leaves mgmd null; the null fails the cast in
                // BeginMultiplayerModeWithData, so nothing begins.
                default:
                    break;
            }
            // Goes through Instance, which is this same object because the constructor is private.
            Instance.BeginMultiplayerModeWithData<MultiplayerGameModeData>(mgmd);
        }
    }
}
