using UnityEngine;

namespace StaticConf {

	public static class Game {

		/// <summary>
		/// The menu configurations: each one's set of contents is listed under its name in
		/// Resources/Menu/MenuConfigurations.
		/// </summary>
		public enum MenuConfiguratorId {
			ConfMatchSelector,
			ConfBar,
			ConfCredits,
			ConfShop,
			ConfInGameShopInventoryItems,
			ConfGame,
			ConfInGameTraining,
			ConfInGameMatch
		}

		public static class UIColorPreset {
			public static readonly Color stampGoldColor = new Color(1f, 0.78f, 0.2f);
			public static readonly Color buttonGreenColor = new Color(0.36f, 0.74f, 0.22f);
		}
	}
}
