/*
 * Match query built from a match ID, profile ID, match type, match and profile status filters and
 * paging, all passed unchanged to MatchCommand under this class's own command ID.
 */
namespace Multiplayer {
    public class QueryMatchesCommand : MatchCommand {

        private const string PublicID = "QueryMatchesCommand";


        public QueryMatchesCommand(string matchId, string profileId, string matchType, ServerMatchStatus[] statuses, ServerMatchStatus[] profileStatuses, int page, int row) :
            base(PublicID, matchId, profileId, matchType, statuses, profileStatuses, page, row) { }


        public static QueryMatchesCommand Create(string matchId, string profileId, string matchType, ServerMatchStatus[] statuses, ServerMatchStatus[] profileStatuses, int page, int row) {
            return new QueryMatchesCommand (matchId, profileId, matchType, statuses, profileStatuses, page, row);
        }
        
    }

}
