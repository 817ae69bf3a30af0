/*
 * Creates a profile by passing the session, the profile, zero page and rows, the CreateProfile
 * preset and POST to the profile command base; the factory only wraps the constructor.
 */
namespace Multiplayer {
    public class CreateProfileCommand : ProfileCommand {
        private const string PublicID = "CreateProfileCommand";

        public CreateProfileCommand(SessionAuth auth, Profile profile)
            : base("CreateProfileCommand", auth, profile, 0, 0,
                   PlayerProfileCommand.ProfileResourcePresets.CreateProfile,
                   RequestMethod.Post) { }

        public static CreateProfileCommand Create(SessionAuth auth, Profile profile) {
            return new CreateProfileCommand(auth, profile);
        }
    }
}
