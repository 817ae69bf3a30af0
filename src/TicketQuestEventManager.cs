/*
 * Counts completed matches down to the point where a ticket quest can be offered, picks a quest
 * suited to the main player's level, and grants event tickets when the quest succeeds. One shared
 * instance comes from GetInstance. Initialize hooks the match and player-change events, and each
 * completed match lowers the counter. Callers check CanGenerateTicketQuest, call GetTicketQuest,
 * then call AddReward, which clears the current quest. DoLoad and DoSave keep the counter in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class TicketQuestEventManager : SmLoader, SmSaver, LoaderAndSaver
{
    public enum QUEST_DIFFICULTY
    {
        EASY,
        MEDIUM,
        HARD,
        VERY_HARD
    }

    public TicketQuestEventManager()
    {
        CreateQuests(out quests);
    }

    private static TicketQuestEventManager        ticketEvent                 = null;
    
    /// <summary>
    /// Matches left before a quest can be offered. At 0 a quest can be offered now, and once the
    /// count drops below 0 it is rolled again.
    /// </summary>
    private int                                   ticketEventMatchFrequency;
    /// <summary>
    /// Random.Range with ints excludes its upper bound, so these two bounds roll the counter
    /// between 5 and 14.
    /// </summary>
    private int                                   minMatchToPlay              = 5;
    private int                                   maxMatchToPlay              = 15;
    private bool                                  isInitialize                = false;
    
    private Dictionary<QUEST_DIFFICULTY, List<ITicketQuest>> quests;
    private ITicketQuest                          currentQuest;

        /// <summary>
        /// Subscribes the new main player's match event and starts a fresh countdown for that
        /// player.
        /// </summary>
        private void HandleOnMainPlayerChange()
    {
        FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;

        ResetTicketEventCounter();
    }

        /// <summary>
        /// Example: with the counter at 1, one match brings it to 0 and CanGenerateTicketQuest
        /// turns true. The next match takes it to -1 and rolls it again, so the chance to offer a
        /// quest lasts only until that next completed match.
        /// </summary>
        private void HandleOnCompletedMatch(FootballManagement.MatchSimulationType simulationType, FootballManagement.Match match)
    {
        if (--ticketEventMatchFrequency == -1)
        {
            ResetTicketEventCounter();
        }
    }

        public void ResetTicketEventCounter()
    {
        ticketEventMatchFrequency = Random.Range(minMatchToPlay, maxMatchToPlay);
    }

        /// <summary>
        /// Expects currentQuest to have been set by GetTicketQuest. Tickets are added only on
        /// success, but the quest is cleared either way, so HasGenerateTicketQuest turns false
        /// afterwards.
        /// </summary>
        public void AddReward()
    {
        if (currentQuest.CheckQuestResult())
        {
            // The consumable is looked up by the hash code of its key string.
            FootballManagement.ConsumableData consumableData = GameLogic.GameInfo.GetConsumable("eventTicket".GetHashCode());
            GameLogic.GameInfo.AddConsumable(consumableData, currentQuest.GetTicketReward());
        }

        currentQuest = null;
    }

    public static TicketQuestEventManager GetInstance()
    {
        if (ticketEvent == null)
        {
            ticketEvent = new TicketQuestEventManager();
        }

        return ticketEvent;
    }

        /// <summary>
        /// The flag keeps Register from running twice, which would add the handlers again and count
        /// each match twice.
        /// </summary>
        public void Initialize()
    {
        if (!isInitialize)
        {
            isInitialize = true;
            Register();
        }
    }

    public bool CanGenerateTicketQuest()
    {
        return ticketEventMatchFrequency == 0;
    }

    public bool HasGenerateTicketQuest()
    {
        return currentQuest != null;
    }

    public bool QuestSuccess()
    {
        if (currentQuest == null)
        {
            return false;
        }

        return currentQuest.CheckQuestResult();
    }

    public ITicketQuest GetTicketQuest()
    {
        // Each call picks again and replaces currentQuest, even when a quest is already pending.
        ChooseQuest(ref quests, out currentQuest);

        return currentQuest;
    }

        private void Register()
    {
        if (FootballManagement.ManagementDataManager.GetInstance().MainPlayer != null)
        {
            FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;
        }

        FootballManagement.ManagementDataManager.GetInstance().OnMainPlayerChange += HandleOnMainPlayerChange;
    }

    /*
     * SmLoader implementation
     */
    public void DoLoad()
    {
        // With no saved value, a fresh count is rolled over the same range as
        // ResetTicketEventCounter.
        if (!PlayerPrefs.HasKey("saveMatchTicketOfferRemain"))
        {
            ticketEventMatchFrequency = Random.Range(minMatchToPlay, maxMatchToPlay);
        }
        else
        {
            ticketEventMatchFrequency = PlayerPrefs.GetInt("saveMatchTicketOfferRemain");
        }
    }

    /*
     * SmSaver implementation
     */
    public void DoSave(string s)
    {
        PlayerPrefs.SetInt("saveMatchTicketOfferRemain", ticketEventMatchFrequency);
    }
  
  //----------------------------------QUEST-------------------------------------------//
    private void CreateQuests(out Dictionary<QUEST_DIFFICULTY, List<ITicketQuest>> quests)
    {
        // Builds four fixed lists of four quests each, once per instance. ChooseQuest hands out
        // these same objects rather than new ones.
        quests = new Dictionary<QUEST_DIFFICULTY, List<ITicketQuest>>();
        quests[QUEST_DIFFICULTY.EASY] = new List<ITicketQuest>();
        quests[QUEST_DIFFICULTY.MEDIUM] = new List<ITicketQuest>();
        quests[QUEST_DIFFICULTY.HARD] = new List<ITicketQuest>();
        quests[QUEST_DIFFICULTY.VERY_HARD] = new List<ITicketQuest>();
        
        List<ITicketQuest> eQuest = quests[QUEST_DIFFICULTY.EASY];
        List<ITicketQuest> mQuest = quests[QUEST_DIFFICULTY.MEDIUM];
        List<ITicketQuest> hQuest = quests[QUEST_DIFFICULTY.HARD];
        List<ITicketQuest> vhQuest = quests[QUEST_DIFFICULTY.VERY_HARD];

        eQuest.Add(new QuestAssist(2,1));
        eQuest.Add(new QuestAssisDistance(20.0f,1,1));
        eQuest.Add(new QuestGoal(2,1));
        eQuest.Add(new QuestPass(2,1));

        mQuest.Add(new QuestAssist(3,2));
        mQuest.Add(new QuestAssisDistance(15.0f,2,1));
        mQuest.Add(new QuestGoal(3,2));
        mQuest.Add(new QuestPass(3,2));

        hQuest.Add(new QuestAssist(4,4));
        hQuest.Add(new QuestAssisDistance(20.0f,2,3));
        hQuest.Add(new QuestGoal(4,4));
        hQuest.Add(new QuestPass(4,4));

        vhQuest.Add(new QuestAssist(6,10));
        vhQuest.Add(new QuestAssisDistance(30.0f,1,4));
        vhQuest.Add(new QuestGoal(5,10));
        vhQuest.Add(new QuestPass(6,10));
    }

    private void ChooseQuest(ref Dictionary<QUEST_DIFFICULTY, List<ITicketQuest>> iquests, out ITicketQuest iquest)
    {
        QUEST_DIFFICULTY    difficulty      = GetCurrentDifficulty();
        List<ITicketQuest>  quests          = iquests[difficulty];

        // The upper bound is exclusive, so the index runs from 0 to Count - 1, which is 0 to 3 for
        // these lists.
        int tIndex = UnityEngine.Random.Range(0, quests.Count);

        iquest  = quests[tIndex];
    }

    private QUEST_DIFFICULTY GetCurrentDifficulty()
    {
        // Example: level 30 gives HARD. Level 40 and above, and any negative level, fall through
        // to VERY_HARD.
        int lvl = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.Stats.Level;

        if (lvl >= 0 && lvl < 15)           return QUEST_DIFFICULTY.EASY;
        if (lvl >= 15 && lvl < 25)          return QUEST_DIFFICULTY.MEDIUM;
        if (lvl >= 25 && lvl < 40)          return QUEST_DIFFICULTY.HARD;

        return QUEST_DIFFICULTY.VERY_HARD;
    }

    ~TicketQuestEventManager()
    {
        quests.Clear();
        quests = null;
    }
}
