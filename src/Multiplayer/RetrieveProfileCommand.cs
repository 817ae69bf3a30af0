/*
 * Single profile fetch sent as GET with RetrieveProfile (340), which appends /player, the auth
 * player ID, /profile and the profile ID, so both auth and profile must be non-null.
 */
namespace Multiplayer {
    public class RetrieveProfileCommand : ProfileCommand {
        
        private const string PublicID = "RetrieveProfileCommand";
        
        public RetrieveProfileCommand(SessionAuth auth, Profile profile) :
            base(PublicID, auth, profile, 0, 0, ProfileResourcePresets.RetrieveProfile, RequestMethod.Get) { }

        public static RetrieveProfileCommand Create(SessionAuth auth, Profile profile) {
            return new RetrieveProfileCommand (auth, profile);
        }

    }

}
