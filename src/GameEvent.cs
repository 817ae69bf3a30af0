/// <summary>
/// What happens in a game action, as FootballGameEvents delivers it. Each event is one bit, so
/// subscribers filter with masks (GameEventsUtils); Unknown is never delivered.
/// </summary>
public enum GameEvent {
	Unknown = 0,
	Interrupt = 1 << 0,
	Timeout = 1 << 1,
	Receive = 1 << 2,
	ReceiveStop = 1 << 3,
	Intercept = 1 << 4,
	InterceptStop = 1 << 5,
	Save = 1 << 6,
	Block = 1 << 7,
	Corner = 1 << 8,
	OffSide = 1 << 9,
	OutOfPlay = 1 << 10,
	Foul = 1 << 11,
	Goal = 1 << 12,
	Assist = 1 << 13,
	Dribbling = 1 << 14,
	Tackle = 1 << 15,
	Kick = 1 << 16,
	YellowCard = 1 << 17,
	RedCard = 1 << 18,
	Injury = 1 << 19,
	Hit = 1 << 20,
	Success = 1 << 21,
	Failure = 1 << 22
}
