/*
 * Holds the slot machine's three text keys, each value equal to its field name.
 */
namespace LanguageKeys {
	public static class SlotMachine {
		public const string DoubleStrikeTitle = "DoubleStrikeTitle";
		public const string DoubleStrike = "DoubleStrike";
		public const string Jackpot = "Jackpot";
	}
}
