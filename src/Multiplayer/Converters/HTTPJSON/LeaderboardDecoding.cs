/*
 * Turns a generic reply whose records are JSON dictionaries into a typed leaderboard reply,
 * keeping its response, pagination and error.
 */
using System.Collections.Generic;

namespace Multiplayer.Converters.HTTPJSON {
    
    public static class LeaderboardDecoding {

        public static ConverterError DecodeLeaderboardRecordsList(MultiplayerResponse<object> baseResponse, ref MultiplayerResponse<LeaderboardRecord> response) {
            // The ref target is replaced by a new object, so whatever it held before is dropped.
            response = new MultiplayerResponse<LeaderboardRecord>(baseResponse.response, baseResponse.pagination, baseResponse.error);
            for (int i = 0; i < baseResponse.records.Count; i++) {
                Dictionary<string, object> jsonProfile = baseResponse.records[i] as Dictionary<string, object>;
                ServerLeaderboardRecord serverRecord = Utils.DecodeLeaderboardRecord(jsonProfile);
                // Records that decode to null are skipped, so the result can be shorter than the
                // input; NoError is returned regardless.
                if (serverRecord != null) {
                    LeaderboardRecord record = new LeaderboardRecord(serverRecord);
                    response.records.Add(record);
                }
            }
            return ConverterError.NoError;
        }

    }

}
