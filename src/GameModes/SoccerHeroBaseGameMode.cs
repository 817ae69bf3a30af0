/*
 * Base for game modes that move the FSM between a loading-game state and a loading-menu state.
 * OnBegin subscribes to state entries and switches to the game-loading state. On entering it, the
 * handler unsubscribes and runs OnPreloadingGame and then OnLoadingGame. OnEnd does the same
 * toward the menu-loading state, running OnPreloadingMenu and then OnLoadingMenu. The
 * transitedInGame flag makes game and menu loading alternate. The class also keeps the mode's data
 * object and forwards SetupSequence and CreateMatchData to abstract hooks.
 */
using UnityEngine;
using StaticConf;
using FootballManagement;

using System;
using LifeEvents;
using FSMEvents;
using MatchDataConverter;

namespace GameModes
{
    public abstract class SoccerHeroBaseGameMode : ConfigurableGameMode<LanveDorModeConf>
    {
        public const string DEFAULT_LOADING_GAME_STATE = "loading_game_mode";

        public const string DEFAULT_LOADING_MENU_STATE = "loading_game_menu";

        /// <summary>
        /// True after game loading and false after menu loading. It starts false, so menu loading
        /// is skipped until game loading has happened once.
        /// </summary>
        bool transitedInGame = false;
        FSMEventsNotifier fsmNotifier;

        string loadingGameStateId;
        string loadingMenuStateId;

        /// <summary>
        /// Compared with the hash the notifier passes on each state entry; computed once in the
        /// constructor.
        /// </summary>
        int loadingGameStateHash;
        int loadingMenuStateHash;

        protected LanveDorModeData gameModeData;

        public SoccerHeroBaseGameMode(GameMode gameMode, GameModeGroup group):
            this(gameMode, group, new LanveDorModeData(), DEFAULT_LOADING_GAME_STATE, DEFAULT_LOADING_MENU_STATE)
        {
        }

        public SoccerHeroBaseGameMode(GameMode gameMode, GameModeGroup group, string loadingGameState, string loadingMenuState):
            this(gameMode, group, new LanveDorModeData(), loadingGameState, loadingMenuState)
        {
        }

        /// <summary>
        /// Both state ids are hashed at once, so a null id throws here.
        /// </summary>
        public SoccerHeroBaseGameMode(GameMode gameMode, GameModeGroup group, LanveDorModeData data, string loadingGameState, string loadingMenuState) :
            base(gameMode, group)
        {
            loadingGameStateId = loadingGameState;
            loadingMenuStateId = loadingMenuState;

            loadingGameStateHash = loadingGameStateId.GetHashCode();
            loadingMenuStateHash = loadingMenuStateId.GetHashCode();

            gameModeData = data;

            fsmNotifier = new FSMEventsNotifier();
            // Created and initialized now, but handlers attach only in OnBegin and OnEnd.
            fsmNotifier.Init();
        }

        void HandleOnEnteringState(int stateHash)
        {
            if (stateHash == loadingGameStateHash)
            {
                // Unsubscribing first ties one subscription to one transition. If an unrelated
                // state is entered first, the handler stays attached and keeps waiting.
                fsmNotifier.OnEnteringState -= HandleOnEnteringState;
                LoadingGame();
            }
            else if (stateHash == loadingMenuStateHash)
            {
                fsmNotifier.OnEnteringState -= HandleOnEnteringState;
                LoadingMenu();
            }
        }

        void LoadingGame()
        {
            if (!transitedInGame)
            {
                // Preload always runs before load, which the online modes rely on to switch to
                // online data early.
                OnPreloadingGame();
                OnLoadingGame();

                transitedInGame = true;
            }
        }

        void LoadingMenu()
        {
            if (transitedInGame)
            {
                OnPreloadingMenu();
                OnLoadingMenu();
                 
                transitedInGame = false;
            }
        }

        protected abstract void OnLoadingGame();
        protected abstract void OnLoadingMenu();

        protected override bool OnBegin()
        {
            // Subscribed before ChangeState, so an entry raised during that call is still caught.
            fsmNotifier.OnEnteringState += HandleOnEnteringState;

            FSM.Instance.ChangeState(loadingGameStateId);

            return true;
        }

        protected override bool OnEnd()
        {
            fsmNotifier.OnEnteringState += HandleOnEnteringState;

            FSM.Instance.ChangeState(loadingMenuStateId);

            return true;
        }

        protected abstract string OnGetSetupSequence();

        protected abstract void OnCreateMatchData(ref FootballMatchData matchData);

        protected virtual void OnPreloadingGame()
        {
        }

        protected virtual void OnPreloadingMenu()
        {
        }

        public TGameModeData GetData<TGameModeData>() where TGameModeData : LanveDorModeData
        {
            // Returns null when the stored data is not a TGameModeData.
            return gameModeData as TGameModeData;
        }

        public void SetData<TGameModeData>(TGameModeData data) where TGameModeData : LanveDorModeData
        {
            // Replaces the stored data; derived accessors that cast it with "as" then return null
            // if the new object is of another type.
            gameModeData = data;
        }

        public string SetupSequence
        {
            get
            {
                return OnGetSetupSequence();
            }
        }

        public void CreateMatchData(ref FootballMatchData matchData)
        {
            OnCreateMatchData(ref matchData);
        }
    }
}
