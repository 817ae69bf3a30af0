/*
 * Concrete profile command that decodes replies into Profile objects and announces completion
 * through events. The public constructors pass a fixed command ID, while the protected ones let
 * subclasses supply their own. Once decoding has filled _profiles, completion raises the instance
 * response event, the static response event, the instance complete event and the static complete
 * event, in that order.
 */
using System;

namespace Multiplayer {

    public class ProfileCommand : PlayerProfileCommand {

        private const string PublicID = "ProfileCommand";

        /// <summary>
        /// Null until OnCommunicationDecoding assigns it.
        /// </summary>
        private MultiplayerResponse<Profile> _profiles;

        public ProfileCommand(string playerId, string profileId, string[] profileIds, string facebookId, string level, string disableAlreadyInvited, int page, int rows) :
            this(PublicID, playerId, profileId, profileIds, facebookId, level, disableAlreadyInvited, page, rows) { }

        protected ProfileCommand(string commandId, string playerId, string profileId, string[] profileIds, string facebookId, string level, string disableAlreadyInvited, int page, int rows) :
            base(commandId, playerId, profileId, profileIds, facebookId, level, disableAlreadyInvited, page, rows) { }



        public ProfileCommand(SessionAuth auth, Profile profile, int page, int rows, ProfileResourcePresets encoding, RequestMethod method) : 
            this(PublicID, auth, profile, page, rows, encoding, method) { }

        protected ProfileCommand(string commandId, SessionAuth auth, Profile profile, int page, int rows, ProfileResourcePresets encoding, RequestMethod method) : 
            base(commandId, auth, profile, page, rows, encoding, method) { }



        /// <summary>
        /// Static events are shared across all instances, so a subscriber hears from every
        /// ProfileCommand, subclasses included.
        /// </summary>
        public static event Action<ProfileCommand> OnProfileCommandCompleteBroadcast;

        public static event Action<MultiplayerResponse<Profile>> OnProfileResponseBroadcast;

        public event Action<MultiplayerResponse<Profile>> OnProfileResponse;

        public event Action<ProfileCommand> OnProfileCommandComplete;



        public static ProfileCommand Create(SessionAuth auth, Profile profile, int page, int rows, ProfileResourcePresets encoding, RequestMethod method) {
            return new ProfileCommand (auth, profile, page, rows, encoding, method);
        }



        protected override ConverterError OnCommunicationDecoding(MultiplayerResponse<object> response) {
            // Each record goes through Utils.DecodeProfileObject and then Profile.Create;
            // _profiles is replaced rather than appended to.
            return Converters.HTTPJSON.ObjectDecoding.DecodeObjectList(response, ref _profiles, Utils.DecodeProfileObject, Profile.Create);
        }

        protected override void OnCommunicationComplete() {
            this.RaiseEvent(OnProfileResponse, _profiles);
            this.RaiseEvent(OnProfileResponseBroadcast, _profiles);
            this.RaiseEvent(OnProfileCommandComplete, this);
            this.RaiseEvent(OnProfileCommandCompleteBroadcast, this);
        }
         
    }

}
