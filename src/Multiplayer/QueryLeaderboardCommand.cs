/*
 * Leaderboard query sent as GET with the QueryLeaderboard preset, filtered by match type, profile,
 * profile list and rank, with paging. Execute builds the command, subscribes the callback, sets
 * AutoDispose and starts it in one step.
 */
using System;

namespace Multiplayer {
    public class QueryLeaderboardCommand : LeaderboardCommand {
        
        private const string PublicID = "QueryLeaderboardCommand";
        
        public QueryLeaderboardCommand(string matchType, string profileId, string[] profileIds, string rank, int page, int rows) :
            base(PublicID, null, null, matchType, profileId, profileIds, rank, null, page, rows, LeaderboardCommand.LeaderboardResourcePresets.QueryLeaderboard, RequestMethod.Get) { }



        public static QueryLeaderboardCommand Create(string matchType, string profileId, string[] profileIds, string rank, int page, int rows) {
            return new QueryLeaderboardCommand (matchType, profileId, profileIds, rank, page, rows);
        }

        public static QueryLeaderboardCommand Execute(string matchType, string profileId, string[] profileIds, string rank, int page, int rows, System.Action<MultiplayerResponse<LeaderboardRecord>> callback) {
            QueryLeaderboardCommand command = Create (matchType, profileId, profileIds, rank, page, rows);
            // The callback is attached before Execute runs, so it is already in place when the
            // command starts.
            command.OnLeaderboardResponse += callback;
            command.SetOptions(new CommandOpt[] { CommandOpt.AutoDispose });
            command.Execute();
            return command;
        }

    }

}
