/*
 * Collects popup text keys as const strings whose values mostly repeat their field names, so
 * callers get the value text, not the field name.
 */
namespace LanguageKeys {
	public static class PopUpMessage {
		public const string PopupItemsShopMessage = "PopupItemsShopMessage";
		public const string PopupMessageBuyMoney = "PopupMessageBuyMoney";
		public const string PopupMessageNewGame = "PopupMessageNewGame";
		public const string NoEnoughtMoney = "NoEnoughtMoney";
		public const string NoEnoughtGold = "NoEnoughtGold";
		public const string PopupEventQuestTitle = "PopupEventQuestTitle";
		public const string ItemsRestored = "ItemsRestored";
		public const string GoToShop = "goToShop";
		public const string PopupContractMessage = "PopupContractMessage";
		public const string PopupContractNegotiationSucces = "PopupContractNegotiationSucces";
		public const string PopupContractNegotiationFail = "PopupContractNegotiationFail";
		public const string PopupContractFail = "PopupContractFail";
		public const string YesMessage = "YesMessage";
		public const string YesMessageShare = "YesMessageShare";
		public const string NoMessage = "NoMessage";
		public const string CancelMessage = "CancelMessage";
		public const string InAppPurchaseFailedInit = "InAppPurchaseFailedInit";
		public const string InAppPurchaseFailedPurchase = "InAppPurchaseFailedPurchase";
		public const string ApplicationQuitKey = "ApplicationQuitKey";

		/// <summary>
		/// Unlike the rest, SkillId holds an angle-bracketed token rather than a key name. It has
		/// the same &lt;name&gt; form as the ItemDataValueFromString tokens in StaticConf.
		/// </summary>
		public const string SkillId = "<skillid>";
	}
}
