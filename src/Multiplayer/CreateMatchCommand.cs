/*
 * Creates a match with a POST match command. The CreateMatch preset sends the /match path and a
 * profile_id query, with the match's join list, invite list, data and type as JSON body fields.
 */
namespace Multiplayer {
    public class CreateMatchCommand : MatchCommand {
        private const string PublicID = "CreateMatchCommand";

        public CreateMatchCommand(SessionAuth auth, Match match, Profile profile)
            : base("CreateMatchCommand", auth, match, profile, 0, 0, 
                   MatchCommand.MatchResourcePresets.CreateMatch,
                   RequestMethod.Post) { }

        public static CreateMatchCommand Create(SessionAuth auth, Match match, Profile profile) {
            return new CreateMatchCommand(auth, match, profile);
        }
    }
}
