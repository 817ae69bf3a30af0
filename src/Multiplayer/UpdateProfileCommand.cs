/*
 * Profile update sent as POST with UpdateProfile (852), which appends the player and profile path
 * segments and merges the profile JSON into the body.
 */
namespace Multiplayer {
    public class UpdateProfileCommand : ProfileCommand {
        
        private const string PublicID = "UpdateProfileCommand";
        
        public UpdateProfileCommand(SessionAuth auth, Profile profile) :
            base(PublicID, auth, profile, 0, 0, ProfileResourcePresets.UpdateProfile, RequestMethod.Post) { }

        public static UpdateProfileCommand Create(SessionAuth auth, Profile profile) {
            return new UpdateProfileCommand (auth, profile);
        }

    }

}
