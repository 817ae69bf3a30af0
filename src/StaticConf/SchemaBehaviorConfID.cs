using System.Collections.Generic;

namespace StaticConf {

	public static class SchemaBehaviorConfID {

		public static class ManMarkingBehaviour {
			/// <summary>
			/// The teammate areas of a man-marking schema, in the order their teammates are marked:
			/// area name to the tag id of the teammates standing in it (the front mates, then the
			/// back ones, as OpponentPosBehaviour names them).
			/// </summary>
			public static readonly Dictionary<string, string> teamMates = new Dictionary<string, string>() {
				{ "Mate", "Mate" },
				{ "MateBack", "MateBack" },
			};
		}
	}
}
