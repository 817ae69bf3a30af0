using System;

namespace Multiplayer {

    /// <summary>
    /// Player request whose reply is decoded into a list of Player objects and handed to instance
    /// and static listeners.
    /// </summary>
    public class PlayerCommand : PlayerProfileCommand {

        private MultiplayerResponse<Player> _players;

        protected PlayerCommand(string commandId, SessionAuth auth, Player player, int page, int rows, PlayerResourcePresets encoding, RequestMethod method) :
            base(commandId, auth, player, page, rows, encoding, method) { }

        protected PlayerCommand(string commandId, SessionAuth auth, Player player, string iosToken, string androidToken, string pushLanguage) :
            base(commandId, auth, player, iosToken, androidToken, pushLanguage) { }



        /// <summary>
        /// Static events fire for every PlayerCommand, including subclasses, so a subscriber that
        /// is never removed stays alive.
        /// </summary>
        public static event Action<PlayerCommand> OnPlayerCommandCompleteBroadcast;

        public static event Action<MultiplayerResponse<Player>> OnPlayerResponseBroadcast;

        public event Action<MultiplayerResponse<Player>> OnPlayerResponse;

        public event Action<PlayerCommand> OnPlayerCommandComplete;



        protected override ConverterError OnCommunicationDecoding(MultiplayerResponse<object> response) {
            // Rows without a facebook_id decode to null and are skipped.
            return Converters.HTTPJSON.ObjectDecoding.DecodeObjectList(response, ref _players, Utils.DecodePlayerObject, Player.Create);
        }

        /// <summary>
        /// The per-command handler runs before the broadcast one, and the response events before
        /// the completion events.
        /// </summary>
        protected override void OnCommunicationComplete() {
            this.RaiseEvent(OnPlayerResponse, _players);
            this.RaiseEvent(OnPlayerResponseBroadcast, _players);
            this.RaiseEvent(OnPlayerCommandComplete, this);
            this.RaiseEvent(OnPlayerCommandCompleteBroadcast, this);
        }

    }

}
