/*
 * Profile query under its own command ID that passes every filter through to the QueryProfiles
 * constructor, always leaving disable_already_invited null.
 */
namespace Multiplayer {
    public class QueryProfilesCommand : ProfileCommand {
        
        private const string PublicID = "QueryProfilesCommand";

        public QueryProfilesCommand(string playerId, string profileId, string[] profileIds, string facebookId, string level, int page, int rows) :
            base(PublicID, playerId, profileId, profileIds, facebookId, level, null, page, rows) { }



        public static QueryProfilesCommand Create(string playerId, string profileId, string[] profileIds, string facebookId, string level, int page, int rows) {
            return new QueryProfilesCommand (playerId, profileId, profileIds, facebookId, level, page, rows);
        }

    }

}
