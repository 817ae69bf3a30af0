using System.Collections.Generic;
using UnityEngine;
using Plugins;

namespace GameProducts
{
	/// <summary>
	/// The catalogue asset (Resources/GameProducts/Products): every product the game sells.
	/// CheckProducts takes the store's answer; only the products the store sells are then
	/// contained, with the store's title, description, price and currency.
	/// </summary>
	public class Products : ScriptableObject
	{
		[SerializeField]
		private Product[] products;

		private Dictionary<string, Product> available = new Dictionary<string, Product>();

		public string[] ProductIds
		{
			get
			{
				string[] ids = new string[products.Length];
				for (int i = 0; i < products.Length; ++i)
					ids[i] = products[i].ID;
				return ids;
			}
		}

		public Product this[string productId]
		{
			get
			{
				Product p;
				available.TryGetValue(productId, out p);
				return p;
			}
		}

		public bool ContainsProduct(string productId)
		{
			return available.ContainsKey(productId);
		}

		public void CheckProducts(List<AppStore.StoreProduct> storeProducts)
		{
			available.Clear();
			foreach (AppStore.StoreProduct sp in storeProducts)
			{
				foreach (Product p in products)
				{
					if (p.ID != sp.productId)
						continue;
					p.Title = sp.title;
					p.Description = sp.description;
					p.Price = sp.price;
					p.Currency = sp.currencyCode;
					available[p.ID] = p;
				}
			}
		}
	}
}
