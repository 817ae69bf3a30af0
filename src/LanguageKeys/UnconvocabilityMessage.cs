/*
 * Two message keys, one for low energy and one for injury, whose values differ from their field
 * names.
 */
namespace LanguageKeys {
	public static class UnconvocabilityMessage {
		public const string lowEnergy = "LowEnergyUnconvocability";
		public const string injury = "injuriedEvent";
	}
}
