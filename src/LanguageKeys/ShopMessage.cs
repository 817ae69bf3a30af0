/*
 * Holds three shop text keys as const strings; only DrinksQuantity's value adds a Key suffix.
 */
namespace LanguageKeys {
	public static class ShopMessage {
		public const string ShopEquippedMessage = "ShopEquippedMessage";
		public const string ShopEquipMessage = "ShopEquipMessage";
		public const string DrinksQuantity = "DrinksQuantityKey";
	}
}
