namespace Multiplayer {
    public class SyncProfileCommand : ProfileCommand {
        
        private const string PublicID = "SyncProfileCommand";
        
        /// <summary>
        /// Creates or updates depending on whether the profile is already known to the server.
        /// profile must not be null, since it is read below.
        /// </summary>
        public SyncProfileCommand(SessionAuth auth, Profile profile) :
            base(PublicID, auth, profile, 0, 0, ProfileResourcePresets.UpdateProfile, RequestMethod.Post) {
            
            // We create profiles, we don't update them directly
            // This one HAS to be last part after base() since resets _encMask
            if (!profile.serverCompliant) {
                // Must run after base(), which sets the mask to UpdateProfile first.
                _encMask = (int) ProfileResourcePresets.CreateProfile;
            }

        }

        public static SyncProfileCommand Create(SessionAuth auth, Profile profile) {
            return new SyncProfileCommand (auth, profile);
        }

    }

}
