using System;
using System.Collections.Generic;
using Plugins;

namespace GameProducts
{
	/// <summary>
	/// The in-app store of the game: started once (Init asks the store for the catalogue's
	/// products), then buys and restores through the platform's shop.
	/// </summary>
	public class InAppPurchase
	{
		private static InAppPurchase instance;

		private InAppShop shop = new InAppShop();
		private bool initialized;

		public event Action<InAppShop.ProductsResult> OnInitFinished;

		public static InAppPurchase Instance
		{
			get
			{
				if (instance == null)
					instance = new InAppPurchase();
				return instance;
			}
		}

		public bool Initialized
		{
			get { return initialized; }
		}

		/// <summary>
		/// The result reaches both the callback and OnInitFinished; the store counts as initialised
		/// only when it has products to sell.
		/// </summary>
		public IAPError Init(Action<InAppShop.ProductsResult> onInitFinished)
		{
			if (!shop.CanMakePayments)
				return IAPError.BILLING_UNAVAILABLE;

			shop.RequestProducts(PurchaseDispatcher.Instance.Products.ProductIds, delegate(InAppShop.ProductsResult result)
			{
				initialized = result == InAppShop.ProductsResult.PRODUCTS_AVAILABLES;
				if (onInitFinished != null)
					onInitFinished(result);
				if (OnInitFinished != null)
					OnInitFinished(result);
			});
			return IAPError.NONE;
		}

		public List<AppStore.StoreProduct> GetProducts()
		{
			return shop.Products;
		}

		public void BuyProduct(string productId, Action<string> onPurchased, Action<string> onFailed)
		{
			shop.Buy(productId, onPurchased, onFailed);
		}

		public void RestorePurchases(Action<List<string>> onRestored)
		{
			shop.Restore(onRestored);
		}
	}
}
