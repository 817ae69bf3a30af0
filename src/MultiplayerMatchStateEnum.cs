/// <summary>
/// The displayed state of a multiplayer match. The single-match page indexes an 8-entry table by
/// the base values 0..7; the match lists name the finished, received and resigned states
/// VICTORY/LOSS/DRAW/JOIN/RESIGN, which are the same values.
/// </summary>
public enum MultiplayerMatchStateEnum
{
	IN_PROGRESS = 0,
	WAITING = 1,
	FINISHED_VICTORY = 2,
	FINISHED_LOOSE = 3,
	FINISHED_DRAW = 4,
	REQUESTED_SENT = 5,
	REQUESTED_RECEIVED = 6,
	RESIGNED = 7,

	VICTORY = FINISHED_VICTORY,
	LOSS = FINISHED_LOOSE,
	DRAW = FINISHED_DRAW,
	JOIN = REQUESTED_RECEIVED,
	RESIGN = RESIGNED,
	PLAYIED = 8,
}
