/*
 * Random profile query built on the profile query constructor. The excluded profile ID travels in
 * the profile_id slot, and disableAlreadyInvited true becomes "1" while false becomes null.
 */
namespace Multiplayer {
    public class QueryRandomProfilesCommand : ProfileCommand {
        
        private const string PublicID = "QueryRandomProfilesCommand";

        public QueryRandomProfilesCommand(string excludeProfileId, string level, bool disableAlreadyInvited, int page, int rows) :
            base(PublicID, null, excludeProfileId, null, null, level, disableAlreadyInvited ? "1" : null, page, rows) { }

        protected override ConverterError OnCommunicationEncoding(MultiplayerRequest request) {
            ConverterError error = base.OnCommunicationEncoding(request);
            if (error == ConverterError.NoError) {
                // Prepended only after the base encoding succeeds, so this segment ends up before
                // the /profiles segment.
                request.PrependPath("/zenmelor");
            }
            return error;
        }



        public static QueryRandomProfilesCommand Create(string excludeProfileId, string level, bool disableAlreadyInvited, int page, int rows) {
            return new QueryRandomProfilesCommand (excludeProfileId, level, disableAlreadyInvited, page, rows);
        }
        
    }

}
