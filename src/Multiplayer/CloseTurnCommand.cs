namespace Multiplayer {
    /// <summary>
    /// Closes the match's last turn via POST on /match/{id}/turn/{turnId}/close with the profile
    /// id as query; closeMatch adds close_match=1 so the server may close the match as well.
    /// </summary>
    public class CloseTurnCommand : MatchCommand {
        private const string PublicID = "CloseTurnCommand";

        public CloseTurnCommand(SessionAuth auth, Match match, Profile profile, bool closeMatch)
            : base(PublicID, auth, match, profile, 0, 0,
                   MatchCommand.MatchResourcePresets.CloseTurn,
                   RequestMethod.Post) {

            if (closeMatch) {
                _encMask |= (int) MatchResourceFields.query_close_match;
            }
        }

        public static CloseTurnCommand Create(SessionAuth auth, Match match, Profile profile, bool closeMatch) {
            return new CloseTurnCommand(auth, match, profile, closeMatch);
        }
    }
}
