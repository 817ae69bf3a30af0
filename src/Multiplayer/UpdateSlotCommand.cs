/*
 * Turn update for a match slot, sent as POST with the UpdateTurn preset, which can also close the
 * turn or the whole match through extra query bits.
 */
namespace Multiplayer {
    public class UpdateSlotCommand : MatchCommand {

        private const string PublicID = "UpdateSlotCommand";

        public UpdateSlotCommand(SessionAuth auth, Match match, Profile profile) :
            this (auth, match, profile, false, false) { }

        public UpdateSlotCommand(SessionAuth auth, Match match, Profile profile, bool closeTurn, bool closeMatch) :
            base(PublicID, auth, match, profile, 0, 0, MatchResourcePresets.UpdateTurn, RequestMethod.Post) {

            // Closing the match also closes the turn: closeTurn false with closeMatch true sets
            // both bits.
            if (closeTurn || closeMatch) {
                // ORed in after the base constructor has set the preset, so the preset bits are
                // kept.
                _encMask |= (int) MatchResourceFields.query_close_turn;
            }

            if (closeMatch) {
                _encMask |= (int) MatchResourceFields.query_close_match;
            }
            
        }


        public static UpdateSlotCommand Create(SessionAuth auth, Match match, Profile profile) {
            // The short form closes neither the turn nor the match.
            return Create (auth, match, profile, false, false);
        }

        public static UpdateSlotCommand Create(SessionAuth auth, Match match, Profile profile, bool closeTurn, bool closeMatch) {
            return new UpdateSlotCommand (auth, match, profile, closeTurn, closeMatch);
        }

    }

}
