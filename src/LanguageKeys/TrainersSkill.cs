/*
 * Three trainer skill keys; FeatsKey's value is a tutorial title key, not a lower-case skill name
 * like the other two.
 */
namespace LanguageKeys {
	public static class TrainersSkill {
		public const string PrecisionKey = "precision";
		public const string CardioKey = "cardio";
		public const string FeatsKey = "eventTutorialTrainingsFeatsTitle";
	}
}
