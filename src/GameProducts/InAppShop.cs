using System;
using System.Collections.Generic;
using Plugins;

namespace GameProducts
{
	/// <summary>
	/// The platform's store as the game sees it: asks it for the catalogue's products, buys one,
	/// restores the ones already bought. The store's answers are kept as it gives them.
	/// </summary>
	public class InAppShop
	{
		public enum ProductsResult
		{
			PRODUCTS_AVAILABLES,
			PRODUCTS_NOT_AVAILABLES
		}

		private List<AppStore.StoreProduct> products = new List<AppStore.StoreProduct>();

		public bool CanMakePayments
		{
			get { return AppStore.CanMakePayments; }
		}

		public List<AppStore.StoreProduct> Products
		{
			get { return products; }
		}

		/// <summary>
		/// Products are available when the store sells at least one of those asked for.
		/// </summary>
		public void RequestProducts(string[] productIds, Action<ProductsResult> onResult)
		{
			AppStore.RequestProducts(productIds,
				delegate(List<AppStore.StoreProduct> found)
				{
					products = found;
					onResult(found.Count > 0 ? ProductsResult.PRODUCTS_AVAILABLES : ProductsResult.PRODUCTS_NOT_AVAILABLES);
				},
				delegate(string error)
				{
					UnityEngine.Debug.Log("InAppShop: products request failed: " + error);
					onResult(ProductsResult.PRODUCTS_NOT_AVAILABLES);
				});
		}

		public void Buy(string productId, Action<string> onPurchased, Action<string> onFailed)
		{
			AppStore.Purchase(productId, onPurchased, onFailed);
		}

		public void Restore(Action<List<string>> onRestored)
		{
			AppStore.RestorePurchases(onRestored);
		}
	}
}
