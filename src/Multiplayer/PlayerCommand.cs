using System;

namespace Multiplayer {

    /// <summary>
    /// Player request whose reply is decoded into a list of Player objects and handed to its
    /// listeners.
    /// </summary>
    public class PlayerCommand : PlayerProfileCommand {

        private MultiplayerResponse<Player> _players;

        protected PlayerCommand(string commandId, SessionAuth auth, Player player, int page, int rows, PlayerResourcePresets encoding, RequestMethod method) :
            base(commandId, auth, player, page, rows, encoding, method) { }

        protected PlayerCommand(string commandId, SessionAuth auth, Player player, string iosToken, string androidToken, string pushLanguage) :
            base(commandId, auth, player, iosToken, androidToken, pushLanguage) { }



        public event Action<MultiplayerResponse<Player>> OnPlayerResponse;



        protected override ConverterError OnCommunicationDecoding(MultiplayerResponse<object> response) {
            // Rows without a facebook_id decode to null and are skipped.
            return Converters.HTTPJSON.ObjectDecoding.DecodeObjectList(response, ref _players, Utils.DecodePlayerObject, Player.Create);
        }

        protected override void OnCommunicationComplete() {
            this.RaiseEvent(OnPlayerResponse, _players);
        }

    }

}
