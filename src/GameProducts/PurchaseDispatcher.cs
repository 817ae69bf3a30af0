using UnityEngine;
using FootballManagement;

namespace GameProducts
{
	/// <summary>
	/// Holds the product catalogue and gives the player what a bought product holds.
	/// </summary>
	public class PurchaseDispatcher
	{
		private static PurchaseDispatcher instance;

		private Products products;

		private PurchaseDispatcher()
		{
			products = Resources.Load<Products>("GameProducts/Products");
		}

		public static PurchaseDispatcher Instance
		{
			get
			{
				if (instance == null)
					instance = new PurchaseDispatcher();
				return instance;
			}
		}

		public Products Products
		{
			get { return products; }
		}

		/// <summary>
		/// A bought (or restored) product becomes an owned item of the player, once.
		/// </summary>
		public void Dispatch(string productId)
		{
			PlayerData data = ManagementDataManager.GetInstance().MainPlayer.Data;
			if (!data.HasItem(productId.GetHashCode()))
			{
				data.items.Add(productId);
				Debug.Log("Product dispatched: " + productId);
			}
		}
	}
}
