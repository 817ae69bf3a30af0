/// <summary>
/// A ticket quest: a goal to reach in the matches, worth event tickets. A quest may hold several
/// (GetCount, GetQuest); a simple one holds itself.
/// </summary>
public interface ITicketQuest
{
	int GetCount();
	ITicketQuest GetQuest(int index);
	string GetShortQuestTitle();
	TicketQuestGoal GetQuestGoal();
	bool CheckQuestResult();
	int GetTicketReward();
}

/// <summary>
/// How far a quest is: Count of Target actions done.
/// </summary>
public class TicketQuestGoal
{
	public int Target;
	public int Count;

	public override string ToString()
	{
		return Count + "/" + Target;
	}
}

/// <summary>
/// A simple quest: each action the quest counts (CheckEventReceived) brings it one nearer to its
/// target; reaching the target completes it.
/// </summary>
public abstract class TicketQuestBase : ITicketQuest
{
	readonly string titleKey;
	readonly int ticketReward;
	protected readonly TicketQuestGoal goal;

	protected TicketQuestBase(string titleKey, int count, int ticketReward)
	{
		this.titleKey = titleKey;
		this.ticketReward = ticketReward;
		goal = new TicketQuestGoal { Target = count };
	}

	public int GetCount() { return 1; }

	public ITicketQuest GetQuest(int index) { return this; }

	public string GetShortQuestTitle()
	{
		return LanguageLabelManager.Instance().GetText(titleKey).Replace("<count>", goal.Target.ToString());
	}

	public TicketQuestGoal GetQuestGoal() { return goal; }

	public bool CheckQuestResult() { return goal.Count >= goal.Target; }

	public int GetTicketReward() { return ticketReward; }

	/// <summary>
	/// True when the action counted for the quest (which then moved on).
	/// </summary>
	public bool CheckEventReceived(ActionMonitor.EventStats eventInfo)
	{
		if (CheckQuestResult() || !Counts(eventInfo)) return false;
		goal.Count++;
		return true;
	}

	protected abstract bool Counts(ActionMonitor.EventStats eventInfo);
}

public class QuestAssist : TicketQuestBase
{
	public QuestAssist(int count, int ticketReward) : base(LanguageKeys.TicketQuest.TicketQuestAssistShortTitle, count, ticketReward) { }

	protected override bool Counts(ActionMonitor.EventStats eventInfo) { return eventInfo.type == ActionMonitor.EventType.Assist; }
}

/// <summary>
/// Assists made from at least distance metres.
/// </summary>
public class QuestAssisDistance : TicketQuestBase
{
	readonly float distance;

	public QuestAssisDistance(float distance, int count, int ticketReward) : base(LanguageKeys.TicketQuest.TicketQuestAssistDistanceShortTitle, count, ticketReward)
	{
		this.distance = distance;
	}

	protected override bool Counts(ActionMonitor.EventStats eventInfo)
	{
		return eventInfo.type == ActionMonitor.EventType.Assist && eventInfo.distance >= distance;
	}
}

public class QuestGoal : TicketQuestBase
{
	public QuestGoal(int count, int ticketReward) : base(LanguageKeys.TicketQuest.TicketQuestGoalShortTitle, count, ticketReward) { }

	protected override bool Counts(ActionMonitor.EventStats eventInfo) { return eventInfo.type == ActionMonitor.EventType.Goal; }
}

public class QuestPass : TicketQuestBase
{
	public QuestPass(int count, int ticketReward) : base(LanguageKeys.TicketQuest.TicketQuestPassesShortTitle, count, ticketReward) { }

	protected override bool Counts(ActionMonitor.EventStats eventInfo) { return eventInfo.type == ActionMonitor.EventType.Pass; }
}
