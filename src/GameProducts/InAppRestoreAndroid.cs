using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameProducts
{
	/// <summary>
	/// Purchases for a screen: Init starts the store, gives back what the player already bought and
	/// then raises OnProductReady; IAPBuyProduct buys one product and reports through the two
	/// callbacks given at construction.
	/// </summary>
	public class InAppRestoreAndroid
	{
		private Action onProductPurchased;
		private Action onProductFailed;

		public event Action OnProductReady;

		public InAppRestoreAndroid(Action iOnProductPurchased, Action iOnProductFailed)
		{
			onProductPurchased = iOnProductPurchased;
			onProductFailed = iOnProductFailed;
		}

		public void Init()
		{
			InAppPurchaseInitializer.Init(OnProductsAvailable, OnProductsNotAvailable);
		}

		public void IAPBuyProduct(string productId)
		{
			InAppPurchase.Instance.BuyProduct(productId, OnPurchased, OnPurchaseFailed);
		}

		private void OnProductsAvailable()
		{
			InAppPurchase.Instance.RestorePurchases(OnPurchasesRestored);
		}

		private void OnProductsNotAvailable()
		{
			Debug.Log("In-app products not available");
		}

		private void OnPurchasesRestored(List<string> productIds)
		{
			foreach (string productId in productIds)
				PurchaseDispatcher.Instance.Dispatch(productId);
			if (OnProductReady != null)
				OnProductReady();
		}

		private void OnPurchased(string productId)
		{
			PurchaseDispatcher.Instance.Dispatch(productId);
			if (onProductPurchased != null)
				onProductPurchased();
		}

		private void OnPurchaseFailed(string error)
		{
			Debug.Log("In-app purchase failed: " + error);
			if (onProductFailed != null)
				onProductFailed();
		}
	}
}
