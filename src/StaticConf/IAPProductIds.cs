using System.Collections.Generic;

namespace StaticConf {

	/// <summary>
	/// The store's product ids of the game: the multiplayer game modes sold, each with the mode it
	/// unlocks. The modes not listed here are free.
	/// </summary>
	public static class IAPProductIds {

		public static readonly Dictionary<string, Multiplayer.MultiplayerMatchType> gameModeType = new Dictionary<string, Multiplayer.MultiplayerMatchType> {
			{ "gamemode_basket", Multiplayer.MultiplayerMatchType.TypeBasket },
			{ "gamemode_tenpin", Multiplayer.MultiplayerMatchType.TypeTenpin },
			{ "gamemode_crossbar", Multiplayer.MultiplayerMatchType.TypeCrossbar }
		};
	}
}
