/*
 * Starts in-app purchases and reports whether products are available through two stored static
 * callbacks. Init saves the callbacks. If the purchase system is not initialized, Init hooks
 * OnInitComplete to OnInitFinished and starts initialization, showing an error popup when that
 * call returns an error. Otherwise it calls OnInitComplete at once as if products were available.
 * Deinit removes the hook and clears both callbacks.
 */
using UnityEngine;
using System;

namespace GameProducts
{
public class InAppPurchaseInitializer{
	private static Action onProductsAvailable = null;
	private static Action onProductsNotAvailable = null;
	
	public InAppPurchaseInitializer(){}
	
	public static void Init(Action iOnProductsAvailable, Action iOnProductsNotAvailable)
	{
		//Inizializzazione InApp Purchase se non ancora fatta.
		onProductsAvailable = iOnProductsAvailable;
		// Stored before initialization starts, so a completion event always finds the current
		// callbacks.
		onProductsNotAvailable = iOnProductsNotAvailable;
		
		if(InAppPurchase.Instance.Initialized == false)
		{
			InAppPurchase.Instance.OnInitFinished += OnInitComplete;
			// The completion callback passed here does nothing; results arrive through the
			// OnInitFinished event hooked on the line above.
			IAPError initError = InAppPurchase.Instance.Init(OnInitCompleteEmpty);
			if(initError != IAPError.NONE)
			{
				UIController.Menu.ShowPopup("PopupContentOk".GetHashCode(), new UIMenu.PopupMessageOkParam{ message = LanguageLabelManager.Instance().GetText("InAppPurchaseFailedInit") });
			}
		}
		else
		{
			OnInitComplete(InAppShop.ProductsResult.PRODUCTS_AVAILABLES);
		}
		
	}
	
	
	public static void Deinit()
	{
		// Removing a handler that was never added leaves a C# event unchanged, so Deinit can run
		// after either branch of Init.
		InAppPurchase.Instance.OnInitFinished -= OnInitComplete;
		onProductsAvailable = null;
		onProductsNotAvailable = null;
	}
	
	
	private static void OnInitCompleteEmpty(InAppShop.ProductsResult res)
	{
	}
	
	
	/// <summary>
	/// Callback eseguita quando il processo di inizializzazione di InAppPurchase termina.
	/// </summary>
	private static void OnInitComplete(InAppShop.ProductsResult res)
	{
		switch(res)
		{
		case InAppShop.ProductsResult.PRODUCTS_AVAILABLES:
			// The catalog is checked against the store's products before the available callback
			// runs, so that callback sees updated products.
			PurchaseDispatcher.Instance.Products.CheckProducts(InAppPurchase.Instance.GetProducts()); //Recupero informazioni sui prodotti da InApp purchase per popolare catalogo.
			
			if(onProductsAvailable != null)
				onProductsAvailable();
			
			break;
		// Any other result value calls neither callback.
		case InAppShop.ProductsResult.PRODUCTS_NOT_AVAILABLES:
			if(onProductsNotAvailable != null)
				onProductsNotAvailable();
			break;
		}
	}
}
}
