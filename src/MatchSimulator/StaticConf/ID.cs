/*
 * Fixed integer codes for the outcomes of a simulated action, kept as int constants in nested
 * static classes so they work in switches.
 */
namespace MatchSimulator.StaticConf
{
    public static class ID
    {
        /// <summary>
        /// The outcomes of a simulated action.
        /// </summary>
        public static class Outcome
        {
            /// <summary>
            /// The codes run from 0 to 11 with no gaps or repeats.
            /// </summary>
            public const int no_effect = 0;
            public const int advance_pitch = 1;
            public const int change_possession = 2;
            public const int corner = 3;
            public const int contact = 4;
            public const int yellow_card = 5;
            public const int red_card = 6;
            public const int injury = 7;
            public const int goal = 8;
            public const int assist = 9;
            public const int success = 10;
            public const int failure = 11;
        }
    }
}
