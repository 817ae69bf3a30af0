/*
 * Gathers static configuration for the match and game flow: speeds, atlas paths, audio ids and
 * saved-preference keys, sound set keys, batch and command ids and names, state machine names, and
 * assorted names and values. Everything is either const or an enum, so values are fixed at compile
 * time and copied into the code that reads them. The nested static classes only group names; they
 * hold no state and need no setup. Enums without explicit numbers count from zero in the order
 * listed, which matters wherever their numbers are stored or compared.
 */
namespace StaticConf {

	/// <summary>
	/// Speed bounds as floats; MinSpeed must stay below MaxSpeed for the span to be positive, here
	/// 14 minus 4, which gives 10.
	/// </summary>
	public static class AnimationTimingAndConstant {
		public const float MaxSpeed = 14.0f;
		public const float MinSpeed = 4.0f;
	}

	/// <summary>
	/// Pieces for building atlas texture paths: a Resources-relative folder that already ends in a
	/// slash, and three name suffixes. With a base name of grass, joining folder, name and the low
	/// suffix gives AtlasTextures/grass_low; adding another slash would double it.
	/// </summary>
	public static class AtlasPath {
        public const string pathForResources = "AtlasTextures/";
        public const string suffixRef = "_ref";
        public const string suffixLow = "_low";
        public const string suffixHigh = "_high";
	}

    /// <summary>
    /// Audio settings grouped by use: mixer group ids, a notification file, saved-preference keys
    /// with their defaults, source ids, and reaction thresholds.
    /// </summary>
    public static class Audio {  
	       
        public static class AudioGroupsIds {
            public const string Music = "Music";
            public const string Ambience = "Ambience";
            public const string GameFx = "GameFx";
        }

        public static class NotificationFileNames {
            /// <summary>
            /// Unlike the other audio values, Generic is a file name with its extension, not a bare
            /// id.
            /// </summary>
            public const string Generic = "reward_2-v1.wav";
        }
        
        /// <summary>
        /// Keys for saved audio settings, each paired with its default; every channel has both a
        /// Muted key and a Volume key.
        /// </summary>
        public static class PlayerPref {
            public const string MainMuted = "MainMuted";
            public const string MainVolume = "MainVolume";
            public const string MusicMuted = "MusicMuted";
            public const string MusicVolume = "MusicVolume";
            public const string StadiumMuted = "StadiumMuted";
            public const string StadiumVolume = "StadiumVolume";
			public const string GameFxMuted = "GameFxMuted";
			public const string GameFxVolume = "GameFxVolume";
            /// <summary>
            /// Both volume defaults are 0.5, so main and music volume start at the same level until
            /// one of them is changed.
            /// </summary>
            public const float DefaultVolume = 0.5f;
            public const float MusicDefaultVolume = 0.5f;
            /// <summary>
            /// The default mute state is the int 1, not a bool; readers must compare it as a
            /// number, and the code that reads it decides whether 1 means muted.
            /// </summary>
            public const int DefaultMuteState = 1;
        }

        /// <summary>
        /// GameFXSource capitalizes FX, while the group id GameFx does not, so each string must be
        /// used exactly as written.
        /// </summary>
        public static class SourcesIds {
            public const string StandardSource = "StandardSource";
            public const string MusicSource = "MusicSource";
            public const string CrowdAmbienceSource = "CrowdAmbienceSource";
			public const string GameFXSource = "GameFXSource";
        }

        /// <summary>
        /// BooPercentage and CheerPercentage, 0.363 and 0.636, sit near one third and two thirds;
        /// used as cut points, they split a 0 to 1 range into three bands of about equal width.
        /// </summary>
        public static class Thresholds {
            public const float BooPercentage = 0.363f;
            public const float CheerPercentage = 0.636f;
            public const float InitialVolume = 0.5f;
            public const float MinAudibleVelocity = 1.2f;
        }


    }

    // static class for resources keys. Use this class dynamically loaded resources from files. Copy a key here set properly the key value-string.
	public static class AudioSetKeys {		
		/// <summary>
		/// Sound set keys for crowd and on-pitch sounds. The values mix lower case, camelCase,
		/// hyphens and a GK_ prefix, so each must match its resource name exactly.
		/// </summary>
		public static class Ambience {
			public const string Crowd = "crowd";
			public const string PreAction = "pre-action";
			public const string Reaction = "reaction";
			public const string Good = "good";
			public const string Bad = "bad";
			public const string MidGood = "mid-good";
			public const string MidBad = "mid-bad";
            public const string Header = "header";
			public const string Clash = "playerClash";
			public const string BallTap = "ballTap";
			public const string GoalKeeperRepel = "GK_Repel";
			public const string GoalKeeperSave = "GK_Save";
			public const string PlayerStop = "playerStopBall";
			public const string Kick = "kick";
			public const string Fall = "fall";
			public const string Roll = "roll";
			public const string BallGroundEvents = "ballEvents_groundDependent";
			public const string PlayerGroundEvents = "playerEvents_groundDependent";
			public const string GroundCollisions = "groundCollisions";
		}

		/// <summary>
		/// Interface sound keys; MenuEnter_length is the only non-string here, a float of 0.94 kept
		/// beside the MenuEnter key.
		/// </summary>
		public static class HUD {			
			public const string Click = "click";
			public const string StrongClick = "strongClick";
			public const string PlayClick = "playClick";
			public const string BackClick = "backClick";
			public const string StartClick = "startClick";
			public const string NavBarClick = "navBarClick";
			public const string MenuEnter = "menuEnter";
			public const float MenuEnter_length = 0.94f;
			public const string MainMenuEnter = "mainMenuEnter";
			public const string SlideDx = "slideDX";
			public const string SlideSx = "slideSX";
			public const string PopupIn = "popupIn";
			public const string PopupOut = "popupOut";
			public const string MoneyButton = "moneyButton";
			public const string MoneyShop = "moneyShop";
			public const string MoneySpend = "moneySpend";
			public const string MoneyGet = "moneyGet";
			public const string SlideGrid = "slideGrid";
			public const string RemoveCredit = "removeCredit";
			public const string EnergyDrink = "energyDrink";
			public const string IceSpray = "iceSpray";
			public const string Horn = "horn";
			public const string CommSpeed1 = "commSpeed1";
			public const string CommSpeed2 = "commSpeed2";
			public const string CommSpeed3 = "commSpeed3";
			public const string PlayerSpeed1 = "playerSpeed1";
			public const string PlayerSpeed2 = "playerSpeed2";
			public const string PlayerSpeed3 = "playerSpeed3";
			public const string InGameMsg = "inGameMsg";
			public const string MusicWin = "musicWin";
			public const string MusicDraw = "musicDraw";
			public const string MusicLost = "musicLost";
			public const string MusicWinShort = "musicWin_short";
			public const string MusicLostShort = "musicLost_short";
			public const string Reward1 = "reward1";
			public const string Reward2 = "reward2";
			public const string Reward3 = "reward3";
			public const string Reward4 = "reward4";
			public const string Reward5 = "reward5";
			public const string XPFull1 = "xpFull1";
			public const string XPFull2 = "xpFull2";
			public const string XPFull_LevelUp = "xpFull_levelUp";
			public const string LevelUp = "levelUp";
			public const string EnergyBarEmpty = "energyBarEmpty";
			public const string EnergyBarFull1 = "energyBarFull1";
			public const string EnergyBarFull2 = "energyBarFull2";
			public const string EnergyBarFull3 = "energyBarFull3";
			public const string EnergyBarFull4 = "energyBarFull4";
			public const string CameraBroken = "cameraBroken";
		}

        /// <summary>
        /// Slot machine sound keys, each value equal to its field name.
        /// </summary>
        public static class SlotMachine {
            public const string ButtonPress = "ButtonPress";
            public const string FreeGame = "FreeGame";
            public const string LeverPull = "LeverPull";
            public const string Lose = "Lose";
            public const string ResetMachine = "ResetMachine";
            public const string RollStop = "RollStop";
            public const string Win = "Win";
        }
	}
		
    /// <summary>
    /// Batch ids with implicit numbers, from SetupEnvironment at 0 to SetupIterceptQTEBatch at 31.
    /// Later entries are not grouped with their kind, so inserting a member shifts the number of
    /// every member after it, including any stored or compared as ints.
    /// </summary>
    public enum BatchID {
        SetupEnvironment,
        SetupTrainingEnvironment,
        SetupTackleQTEEnvironment,
        SetupRegularShoot,
        SetupTrainingShoot,
        SetupTackleQTE,
        RegularShoot,
        PenaltyShoot,
        TrainingShoot,
        TackleQTE,
        CleanEnvironment,
        CleanTrainingEnvironment,
        CleanTackleQTEEnvironment,
        PostGame,
        Replay,
        SetupChallengeTrainingShoot,
        ChallengeTrainingShoot,
        SetupDribblingQTEEnvironment,
        SetupDribblingQTE,
        DribblingQTE,
        CleanDribblingQTEEnvironment,
        WonChampsCutScene,
        SetupDribblingShotEnvironment,
        SetupChallengeTrainingEnvironment,
        CleanChallengeTrainingEnvironment,
        SetupRegularShootDribbling,
        InitGame,
        DribblingShootBatch,
        CleanInterceptQTEEnvironmentBatch,
        SetupInterceptQTEEnvironmentBatch,
        InterceptQTEBatch,
        SetupIterceptQTEBatch,
    }

	/// <summary>
	/// Challenge settings: a count of 1, five levels, prefab paths for the challenge and slot prize
	/// managers, and the challenge names.
	/// </summary>
	public static class Challenge {

		public const int count = 1;
        public const int MaxLevels = 5;
        /// <summary>
        /// Prefab paths are folder-relative, a folder and a name joined by a slash, with no file
        /// extension.
        /// </summary>
        public const string PrizeManagerPrefab = "ChallengePrizes/ChallengePrizesManager";
        public const string SlotPrizeManagerPrefab = "SlotPrizes/SlotMachinePrizeManager";
		
		/// <summary>
		/// A name for each challenge plus Undefined for none; each value equals its field name
		/// except Undefined, which is lower case.
		/// </summary>
		public static class Name {
			public const string Undefined = "undefined";
			public const string TenPinChallenge = "TenPinChallenge";
			public const string BasketChallenge = "BasketChallenge";
			public const string CrossbarChallenge = "CrossbarChallenge";
			public const string FreeKickChallenge = "FreeKickChallenge";
		}
	}

	/// <summary>
	/// Batch names as strings, kept apart from the BatchID numbers. Each field ending in Batch
	/// drops that suffix in its value; LoadGameBatch, for example, holds LoadGame.
	/// </summary>
	public static class CommandBatchName {
        public const string LoadGameBatch = "LoadGame";
		public const string CleanupBatch = "Cleanup";
        public const string CornerKickBatch = "CornerKick";
        public const string FreeKickBatch = "FreeKick";
        public const string GoalBatch = "Goal";
        public const string OutOfGameBatch = "OutOfGame";
        public const string SimulationBegin = "SimulationBegin";
        public const string SimulationRun = "SimulationRun";
        public const string SimulationEnd = "SimulationEnd";
        public const string LoadSchema = "LoadSchema";
        /// <summary>
        /// NOOP holds Noop, the same value as CommandsNames.Noop and CommandsParamNames.Noop.
        /// </summary>
        public const string NOOP = "Noop";
    }

    /// <summary>
    /// Command parameter ids from SetupEnvironment at 0 to DribblingQTE at 6.
    /// </summary>
    public enum CommandParamID{
        SetupEnvironment,
        Shoot,
        TackleQTE,
        Training,
        Minigame,
        ShootTouchInput,
        DribblingQTE,
    }

    /// <summary>
    /// Numbered from 0 in the order listed, up to StartDribblingQTEAnimation at 42; only
    /// ResetActionMonitor is pinned, at 43.
    /// </summary>
    public enum CommandsID{
        SetupStadium,
        SetupSchema,
        SetCameraMode,
        EnableTimeout,
        ShootDirectionInput,
        BallEntrance,
        /// <summary>
        /// ShootTouchInput is 6 here but 5 in CommandParamID, so the two enums cannot be cast into
        /// each other by matching names.
        /// </summary>
        ShootTouchInput,
        ShootBall,
        WaitComponents,
        CleanSchema,
        CleanTackleQTE,
        StopBall,                   //!< from script "StopBallComponent"
        StopAI,
        SetupGameAction,
        ShootGaugeInput,
        StartActionMonitor,			//!< Start analyze action from previous command(s)
        StopActionMonitor,			//!< Stop analyze action 
        SetupShootParams,			//!< This command calculate params for normal shoot physics and set some of them on BallController(for the moment are all params on the command...refactoring is needed)
        SetupTrainingShootParams,	//!< This command calculate stuff (for the moment are all params on the command...refactoring is needed)
        SetupTackleQTEParams,		//!< This command calculate stuff (for the moment are all params on the command...refactoring is needed)
        InitialSituationAICommand,	// AiActorBehaviour commands ->  "responder" on Ai ///////////////////////////////////////
        StopAIAnimationsTimeline,	//!< This command stop the animation timeline that drives all the Ai animations
        StartAIAnimationTimeline,	//!< This command start the animation timeline that drives all the Ai animations
        ActionBeforeKickAICommand,	//!< Perform some action before kick event in Ai timeline
        AnalizeReplay,				//!< Save stuff for recalculate phisics code
        SetupTrainingStart,			//!< This command is for prepare the scene for training
        ResetManagedObject,
        ResetTrainSetup,            //!< This command reset scene for training 
        SetTrainingCameraActionView,//!< This command set camera for training
        WaitForTrainingInput,       //!< This command wait the training input
        StopBallController,			//!< This command stops the ball controller. 
								   // Should be used at the end of the goal, but waiting for the new leaks has better to use it in game to keep the ball
        SetCameraKickView,			//!< This command set the kick camera
        BallHighlighterActivate,	//!< This command activate the ball highlighter
        BallHighlighterDeactivate,	//!< This command deactivate the ball highlighter
        CleanStuffForRetry,			//!< This command reset the stuff that should be reset if you want to do another shoot
        SetTackleQTECamera,			//!< Set the Camera Settings for the Tackle QTE
        StartTackleQTEAnimation,	//!< Start the TackleQTE Animation Timeline
        SetupTrainingReplayableObjects,//!< Store training setup
        BeginEvent,					//!< Request event popup activation
        CleanDribblingQTE,			//!< Clean DribblingQTE Tech
        SetupDribblingQTEParams,	//!< Setup DribblingQTE Tech
        SetDribblingQTECamera,		//!< Set the Camera Settings for the Dribbling QTE
        StartDribblingQTEAnimation,	//!< Start the Dribbling Animation Timeline
        /// <summary>
        /// The 43 members above take 0 to 42, so 43 is the value this member would get anyway. A
        /// member added above would take 43 as well, and two names would then share one value.
        /// </summary>
        ResetActionMonitor = 43		//!< Reset action monitor
    }

	/// <summary>
	/// Callback and command names as strings, each value equal to its field name.
	/// </summary>
	public static class CommandsNames {
		//CallbackMgr callbacks in Mini Games
		public const string SelectDirection = "SelectDirection";
		public const string StartMinigame = "StartMinigame";
		public const string DetectTouch = "DetectTouch";
		public const string CalculateShoot = "CalculateShoot";
		public const string ApplyForces = "ApplyForces";

		//CallbackMgr Names
		public const string SchemaLoaderCommand = "SchemaLoaderCommand";
		public const string SchemaInstantiateCommand = "SchemaInstantiateCommand";
		public const string EndGame = "EndGame";
		public const string SchemaClearCommand = "SchemaClearCommand";
		public const string SelectBallTargetCommand = "SelectBallTargetCommand";
		public const string CheckBallPositionCommand = "CheckBallPositionCommand";
		public const string FlushBufferCommand = "FlushBufferCommand";
		public const string SimulationLoadCommand = "SimulationLoadCommand";
		public const string SimulationInitCommand = "SimulationInitCommand";
		public const string SimulationBeginCommand = "SimulationBeginCommand";
		public const string SimulationRunCommand = "SimulationRunCommand";
		public const string SimulationEndCommand = "SimulationEndCommand";
		public const string StartSchema = "StartSchema";
		//Noop
		public const string Noop = "Noop";
	}

	/// <summary>
	/// Parameter class names; Shoot and Schema repeat words used elsewhere but are separate
	/// constants.
	/// </summary>
	public static class CommandsParamNames {
		//ParamClass Names
		public const string Shoot = "Shoot";
		public const string Simulation = "Simulation";
		public const string Schema = "Schema";
		//Noop
		public const string Noop = "Noop";
	}

	/// <summary>
	/// A fixed daily event prize of 500, held as an int.
	/// </summary>
	public static class DailyEventPrize {
		public const int money = 500;
	}

	/// <summary>
	/// MinResultForMatchMan is a float threshold of 8.0.
	/// </summary>
	public static class EventRequirements {
		public const float MinResultForMatchMan = 8.0f;
	}

	/// <summary>
	/// Conf gives the state machine's file path, relative and without an extension, and the name of
	/// its first state; States lists the state names as strings.
	/// </summary>
	public static class FSM {
		public static class Conf {
			public const string fileName = "Conf/FSM/football_fsm_v2";
			/// <summary>
			/// initialState holds intro, the same value as States.Intro, but as a separate
			/// constant; changing one does not change the other.
			/// </summary>
			public const string initialState = "intro";
		}

		public static class States {
			public const string Intro = "intro";
			public const string Commentary = "commentary";
			public const string Action = "action";
			public const string MatchStart = "match_start";
			public const string CheckCompetitionWon = "check_competition_won";
			public const string MatchEnd = "match_end";
			public const string MatchReward = "match_reward";
			public const string MatchPause = "match_pause";
			public const string MatchBreak = "match_break";
			public const string LoadingMainMenu = "loading_main_menu";
			public const string PreMainMenu = "pre_main_menu";
			public const string LoadingGameMenu = "loading_game_menu";
			public const string MultiplayerGameMenuInit = "multiplayer_game_menu_init";
			public const string LoadingGameMode = "loading_game_mode";
			public const string TrainStart = "train_start";
			public const string TrainRunning = "train_running";
			public const string TrainEnd = "train_end";
			public const string TutorialStart = "tutorial_start";
			public const string TutorialRunning = "tutorial_running";
			public const string TutorialPause = "tutorial_pause";
			public const string TutorialEnd = "tutorial_end";
			public const string MainMenu = "main_menu";
			public const string GameMenu = "game_menu";
			public const string GameMenuInit = "game_menu_init";
			public const string NewGameMenuInit = "new_game_menu_init";
			public const string EventMenuInit = "event_menu_init";
			public const string OffersMenuInit = "offers_menu_init";
			public const string TrainMenuInit = "train_menu_init";
			public const string StatusMenuInit = "status_menu_init";
			public const string TrainCoachMenuInit = "train_coach_menu_init";
			public const string NewGameMenu = "new_game_menu";
			public const string ContinueMenu = "continue_menu";
			public const string AchievementsMenu = "achievements_menu";
			public const string OptionsMenu = "options_menu";
			public const string OtherGamesMenu = "other_games_menu";
			/// <summary>
			/// EmptyScene's value is upper case with underscores, unlike the lower-case names of
			/// the other states, and must be matched as written.
			/// </summary>
			public const string EmptyScene = "EMPTY_STATE_DEBUG_MEM";
			/// <summary>
			/// The challenge and multiplayer states use camelCase before the underscore, as in
			/// challengeTraining_start, so their values are not simply the field names in lower
			/// case.
			/// </summary>
			public const string ChallengeTrainingStart = "challengeTraining_start";
			public const string ChallengeTrainingRunning = "challengeTraining_running";
			public const string ChallengeTrainingEnd = "challengeTraining_end";
			public const string MultiplayerTrainingStart = "multiplayerTraining_start";
			public const string MultiplayerTrainingEnd = "multiplayerTraining_end";
			public const string MultiplayerChallengeStart = "multiplayerChallenge_start";
			public const string MultiplayerChallengeEnd = "multiplayerChallenge_end";
			public const string MultiplayerMatchStart = "multiplayerMatch_start";
			public const string MultiplayerMatchEnd = "multiplayerMatch_end";
			public const string MultiplayerMatchEndRecap = "multiplayerMatch_end_recap";
		}
	}

	/// <summary>
	/// Names of three scene objects, each value equal to its field name.
	/// </summary>
	public static class GameObjectNames {
		public const string ManagementScheduler = "ManagementScheduler";
		public const string GameTimer = "GameTimer";
		public const string GameClock = "GameClock";
	}

	/// <summary>
	/// Two scale factors, 0.1 for the mate selector and 0.3 for the training selector, so the
	/// training selector is three times as large.
	/// </summary>
	public static class GraphicSelector {
		public const float mateSelectorScale = 0.1f;
		public const float trainingSelectorScale = 0.3f;
	}

	/// <summary>
	/// A layer name matches only a layer the project defines with the same spelling; Unity's
	/// name-to-layer lookup returns -1 otherwise.
	/// </summary>
	public static class InputManager {
		public const string BallLayerName = "Ball";
        public const string SlotMachineLeverLayerName = "SlotMachineLever";
        public const string SlotMachineButtonLayerName = "SlotMachineButton";
	}

	/// <summary>
	/// Instance names for the gameplay manager and the command batch.
	/// </summary>
	public static class InstancesNames {
		public const string GameplayManager = "GameplayManager";
		public const string CommandsBatch = "CommandsBatch";
	}

	/// <summary>
	/// Four angle-bracketed tokens in the same &lt;name&gt; form as PopUpMessage.SkillId; the field
	/// names vary in style, but all four values follow that form.
	/// </summary>
	public static class ItemDataValueFromString {
		public const string energyRestoreKey = "<energyRestore>";
		public const string styleKey = "<style>";
        public const string efficacy = "<efficacy>";
        public const string injury = "<injury>";
	}

	/// <summary>
	/// Ignore Raycast is one of Unity's built-in layers; Detect Raycast is not built in, so it
	/// matches only if the project adds a layer by that name.
	/// </summary>
	public static class	Layers{
		public const string ignoreRaycast = "Ignore Raycast";
		public const string detectRaycast = "Detect Raycast";
	}

	/// <summary>
	/// Saved-preference keys. Each value differs from its field name, and stored data is found by
	/// the value, so renaming a value leaves anything saved under the old one unreachable.
	/// </summary>
	public static class PlayerPrefKey {
		public const string SAVE_DATE = "savedDate";
		public const string SAVE_CURRENT_TIME = "savedCurrentTime";
		public const string SAVE_TIMING = "saveTiming";
		/// <summary>
		/// SAVE_MATCH_OFFER_REMAIN stores under saveMatchRemain, without the word Offer.
		/// </summary>
		public const string SAVE_MATCH_OFFER_REMAIN = "saveMatchRemain";
		public const string SAVE_CURRENT_FREEDAILY_TIME = "savedCurrentFreeDailyTime";
		public const string SAVE_CURRENT_CHALLENGE_TIME = "savedCurrentChallengeTime";
		public const string SAVE_MATCH_TICKET_EVENT_REMAIN = "saveMatchTicketOfferRemain";
	}

	/// <summary>
	/// Holds the single schema pivot name.
	/// </summary>
	public static class	SchemaTagHelper{
		public const string SchemaPivot = "SchemaPivot";
	}

}
