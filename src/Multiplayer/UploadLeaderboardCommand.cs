/*
 * Uploads leaderboard records for a profile in a match as POST with the UploadLeaderboard preset
 * and paging of 0. Create only builds the command, while Execute also subscribes the callback,
 * sets AutoDispose, starts the command and returns it.
 */
using System;
using System.Collections.Generic;

namespace Multiplayer {

    public class UploadLeaderboardCommand : LeaderboardCommand {
        
        private const string PublicID = "UploadLeaderboardCommand";
        

        public UploadLeaderboardCommand(SessionAuth auth, string profileId, string matchId, string matchType, List<LeaderboardRecord> records) :
            base(PublicID, auth, matchId, matchType, profileId, null, null, records, 0, 0, LeaderboardCommand.LeaderboardResourcePresets.UploadLeaderboard, RequestMethod.Post) { }


        #region CreateFacilities
        
        public static UploadLeaderboardCommand Create(SessionAuth auth, string profileId, string matchId, string matchType, List<LeaderboardRecord> records) {
            return new UploadLeaderboardCommand (auth, profileId, matchId, matchType, records);
        }
        
        public static UploadLeaderboardCommand Execute(SessionAuth auth, string profileId, string matchId, string matchType, List<LeaderboardRecord> records, System.Action<MultiplayerResponse<LeaderboardRecord>> callback) {
            UploadLeaderboardCommand command = Create (auth, profileId, matchId, matchType, records);
            // Subscribed before Execute, so the callback is in place when the command starts.
            command.OnLeaderboardResponse += callback;
            command.SetOptions(new CommandOpt[] { CommandOpt.AutoDispose });
            command.Execute();
            return command;
        }
        
        #endregion
        
    }

}
