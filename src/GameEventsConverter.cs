/*
 * Translates game events into outcome ids from MatchSimulator.StaticConf.ID.Outcome, with one
 * table for matches and a stricter one for training. It also turns an event's name back into a
 * GameEvent. The match table spreads events over outcomes such as advance_pitch,
 * change_possession, corner, cards, injury and goal. The training table reduces every event to
 * success or failure. All three lookups are static switches with no state.
 */
using System.Collections.Generic;

public class GameEventsConverter {

	private static Dictionary<string, int> ov;

	/// <summary>
	/// Events not listed, Unknown included, fall to no_effect, the same as Timeout, Interrupt and
	/// Kick. Failure yields change_possession, not a failure id, and Success is the only event that
	/// yields success. Receive, ReceiveStop and Dribbling all give advance_pitch, while Intercept,
	/// InterceptStop, Save, Block, OffSide, OutOfPlay, Tackle and Hit give change_possession.
	/// </summary>
	public static int GetMatchOutcomeByGameEvent (GameEvent gameEvent) {
		switch (gameEvent) {
			case GameEvent.Timeout:
			case GameEvent.Interrupt:	return MatchSimulator.StaticConf.ID.Outcome.no_effect;
			case GameEvent.Receive: 	return MatchSimulator.StaticConf.ID.Outcome.advance_pitch;
			case GameEvent.ReceiveStop:	return MatchSimulator.StaticConf.ID.Outcome.advance_pitch;
			case GameEvent.Intercept:	return MatchSimulator.StaticConf.ID.Outcome.change_possession;
			case GameEvent.InterceptStop: return MatchSimulator.StaticConf.ID.Outcome.change_possession;
			case GameEvent.Save:		return MatchSimulator.StaticConf.ID.Outcome.change_possession;
			case GameEvent.Block:		return MatchSimulator.StaticConf.ID.Outcome.change_possession;
			case GameEvent.Corner:		return MatchSimulator.StaticConf.ID.Outcome.corner;
			case GameEvent.OffSide:		return MatchSimulator.StaticConf.ID.Outcome.change_possession;
			case GameEvent.OutOfPlay:	return MatchSimulator.StaticConf.ID.Outcome.change_possession;
			case GameEvent.Foul:		return MatchSimulator.StaticConf.ID.Outcome.contact;
			case GameEvent.Tackle: 		return MatchSimulator.StaticConf.ID.Outcome.change_possession;
			case GameEvent.Kick: 		return MatchSimulator.StaticConf.ID.Outcome.no_effect;
			case GameEvent.YellowCard: 	return MatchSimulator.StaticConf.ID.Outcome.yellow_card;
			case GameEvent.RedCard: 	return MatchSimulator.StaticConf.ID.Outcome.red_card;
			case GameEvent.Injury: 		return MatchSimulator.StaticConf.ID.Outcome.injury;
			case GameEvent.Goal:		return MatchSimulator.StaticConf.ID.Outcome.goal;
			case GameEvent.Assist:		return MatchSimulator.StaticConf.ID.Outcome.assist;
			case GameEvent.Dribbling:	return MatchSimulator.StaticConf.ID.Outcome.advance_pitch;
			case GameEvent.Hit:			return MatchSimulator.StaticConf.ID.Outcome.change_possession;
			case GameEvent.Success: 	return MatchSimulator.StaticConf.ID.Outcome.success;
			case GameEvent.Failure: 	return MatchSimulator.StaticConf.ID.Outcome.change_possession;
			default:					return MatchSimulator.StaticConf.ID.Outcome.no_effect;
		}
	}

	/// <summary>
	/// Only Receive, ReceiveStop, Goal, Assist, Dribbling and Success give success; every other
	/// event, unlisted ones included, gives failure. Example: Kick is no_effect in a match but
	/// failure here, and Corner is corner in a match but failure here.
	/// </summary>
	public static int GetTrainingOutcomeByGameEvent (GameEvent gameEvent) {
		switch (gameEvent) {
			case GameEvent.Timeout:
			case GameEvent.Interrupt:		return MatchSimulator.StaticConf.ID.Outcome.failure; // Porque es el default
			case GameEvent.Receive: 		return MatchSimulator.StaticConf.ID.Outcome.success;
			case GameEvent.ReceiveStop:		return MatchSimulator.StaticConf.ID.Outcome.success;
			case GameEvent.Intercept:		return MatchSimulator.StaticConf.ID.Outcome.failure;
			case GameEvent.InterceptStop: 	return MatchSimulator.StaticConf.ID.Outcome.failure;
			case GameEvent.Save:			return MatchSimulator.StaticConf.ID.Outcome.failure; // Porque es el default
			case GameEvent.Block:			return MatchSimulator.StaticConf.ID.Outcome.failure;
			case GameEvent.Corner:			return MatchSimulator.StaticConf.ID.Outcome.failure;
			case GameEvent.OffSide:			return MatchSimulator.StaticConf.ID.Outcome.failure;
			case GameEvent.OutOfPlay:		return MatchSimulator.StaticConf.ID.Outcome.failure;
			case GameEvent.Foul:			return MatchSimulator.StaticConf.ID.Outcome.failure;
			case GameEvent.Tackle: 			return MatchSimulator.StaticConf.ID.Outcome.failure;
			case GameEvent.Kick: 			return MatchSimulator.StaticConf.ID.Outcome.failure;
			case GameEvent.YellowCard:		return MatchSimulator.StaticConf.ID.Outcome.failure;
			case GameEvent.RedCard:			return MatchSimulator.StaticConf.ID.Outcome.failure;
			case GameEvent.Injury:			return MatchSimulator.StaticConf.ID.Outcome.failure;
			case GameEvent.Goal:			return MatchSimulator.StaticConf.ID.Outcome.success;
			case GameEvent.Assist:			return MatchSimulator.StaticConf.ID.Outcome.success;
			case GameEvent.Dribbling:		return MatchSimulator.StaticConf.ID.Outcome.success;
			case GameEvent.Hit:				return MatchSimulator.StaticConf.ID.Outcome.failure;
			case GameEvent.Success: 		return MatchSimulator.StaticConf.ID.Outcome.success;
			case GameEvent.Failure: 		return MatchSimulator.StaticConf.ID.Outcome.failure; // Por las dudas si llega a pasar
			default:						return MatchSimulator.StaticConf.ID.Outcome.failure; // Porque es el default
		}
	}

	/// <summary>
	/// Matching is exact and case-sensitive, so "goal" or a name with spaces yields Unknown. A null
	/// string also yields Unknown, because a switch on null matches no case.
	/// </summary>
	public static GameEvent GetEventByName (string eventName) {
		switch(eventName) {
			case "Interrupt":		return GameEvent.Interrupt;
			case "Timeout":			return GameEvent.Timeout;
			case "Receive":			return GameEvent.Receive;
			case "ReceiveStop":		return GameEvent.ReceiveStop;
			case "Intercept":		return GameEvent.Intercept;
			case "InterceptStop":	return GameEvent.InterceptStop;
			case "Save":			return GameEvent.Save;
			case "Block":			return GameEvent.Block;
			case "Corner":			return GameEvent.Corner;
			case "OffSide":			return GameEvent.OffSide;
			case "OutOfPlay":		return GameEvent.OutOfPlay;
			case "Foul":			return GameEvent.Foul;
			case "Goal":			return GameEvent.Goal;
			case "Assist":			return GameEvent.Assist;
			case "Dribbling":		return GameEvent.Dribbling;
			case "Tackle":			return GameEvent.Tackle;
			case "Kick":			return GameEvent.Kick;
			case "YellowCard":		return GameEvent.YellowCard;
			case "RedCard":			return GameEvent.RedCard;
			case "Injury": 			return GameEvent.Injury;
			case "Hit":				return GameEvent.Hit;
			case "Success":			return GameEvent.Success;
			case "Failure":			return GameEvent.Failure;
		}
		// Reached for any unmatched name, including "Unknown" itself.
		return GameEvent.Unknown;
	}
}
