/*
 * Gives the match-time states as int constants rather than an enum, so any int can be stored where
 * these are expected.
 */
namespace MatchSimulator.Const
{
    public static class MatchStatus
    {
        //these params are specific for matchTime
        public const int Unknown = 0;
		public const int RegularTime = 1;
		public const int HalfRegularTime = 2;
		public const int FullRegularTime = 3;
		public const int OverTime = 4;
		public const int HalfOverTime = 5;
		public const int MatchEnded = 6; // UI Handling
		/// <summary>
		/// FullOverTime is 7, after MatchEnded at 6, so the numbers do not follow the order of
		/// play. A test such as "less than MatchEnded" does not mean "earlier in the match".
		/// </summary>
		public const int FullOverTime = 7;
        public const int Penalties = 8;
    }
}
