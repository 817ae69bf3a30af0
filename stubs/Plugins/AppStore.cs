// Stand-in for the platform's app store (the Google Play billing / App Store in-app purchase
// plug-in), which can't be had here. It lists the products of its own catalogue with their prices
// (STANDIN_STORE_PRODUCTS, "id=price,...", prices in EUR; by default the game-mode unlocks) and
// answers every purchase unpaid: the payment is declined. Only a test may make purchases go
// through, by setting PurchasesSucceed itself; what was bought is then owned and restored.
using System;
using System.Collections.Generic;

namespace Plugins
{
	public static class AppStore
	{
		public class StoreProduct
		{
			public string productId;
			public string title;
			public string description;
			/// <summary>The price as the store formats it for the app: a plain number.</summary>
			public string price;
			public string currencyCode;
		}

		/// <summary>Test switch: false (the default) declines every payment.</summary>
		public static bool PurchasesSucceed = false;

		/// <summary>False when the device can't pay (billing off, purchases restricted).</summary>
		public static bool CanMakePayments = true;

		private static readonly List<string> owned = new List<string>();

		private static Dictionary<string, string> Catalogue()
		{
			string setting = Environment.GetEnvironmentVariable("STANDIN_STORE_PRODUCTS");
			if (string.IsNullOrEmpty(setting))
			{
				setting = "gamemode_basket=0.99,gamemode_tenpin=0.99,gamemode_crossbar=1.99";
			}
			Dictionary<string, string> prices = new Dictionary<string, string>();
			foreach (string entry in setting.Split(','))
			{
				int eq = entry.IndexOf('=');
				if (eq > 0)
				{
					prices[entry.Substring(0, eq).Trim()] = entry.Substring(eq + 1).Trim();
				}
			}
			return prices;
		}

		/// <summary>
		/// Answers those of the asked products the store sells (an empty list when it sells none of
		/// them).
		/// </summary>
		public static void RequestProducts(string[] productIds, Action<List<StoreProduct>> onProducts, Action<string> onError)
		{
			if (!CanMakePayments)
			{
				onError("billing unavailable");
				return;
			}
			Dictionary<string, string> prices = Catalogue();
			List<StoreProduct> found = new List<StoreProduct>();
			foreach (string id in productIds)
			{
				if (prices.ContainsKey(id))
				{
					found.Add(new StoreProduct { productId = id, title = id, description = string.Empty, price = prices[id], currencyCode = "EUR" });
				}
			}
			onProducts(found);
		}

		/// <summary>
		/// Asks the user to pay for a product: declined unless PurchasesSucceed; an unknown or
		/// already owned product fails too.
		/// </summary>
		public static void Purchase(string productId, Action<string> onPurchased, Action<string> onFailed)
		{
			string error = null;
			if (!CanMakePayments) error = "billing unavailable";
			else if (string.IsNullOrEmpty(productId) || !Catalogue().ContainsKey(productId)) error = "unknown product " + productId;
			else if (owned.Contains(productId)) error = "already owned " + productId;
			else if (!PurchasesSucceed) error = "payment declined";

			if (error != null)
			{
				onFailed(error);
				return;
			}
			owned.Add(productId);
			onPurchased(productId);
		}

		/// <summary>The products bought so far (none until a purchase went through).</summary>
		public static void RestorePurchases(Action<List<string>> onRestored)
		{
			onRestored(new List<string>(owned));
		}
	}
}
