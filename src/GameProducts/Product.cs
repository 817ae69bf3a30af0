/*
 * Serializable catalog entry for one purchasable product. Id, type, sprite, atlas, language key,
 * bonus, euro price and purchasing type are serialized fields exposed read-only. Title,
 * description, price and currency are not serialized and have setters, so they start empty on a
 * deserialized instance and must be set from code.
 */
using System;

namespace GameProducts
{
	[Serializable]
	public class Product 
	{
		[UnityEngine.SerializeField]
		private string id;
		
		/// <summary>
		/// Private without SerializeField, so Unity's serializer leaves these four at null.
		/// </summary>
		private string title;
		private string description;
		private string price;
		private string currency;
		
		[UnityEngine.SerializeField]
		private ProductType type;
		
		[UnityEngine.SerializeField]
		private string spriteName;
		[UnityEngine.SerializeField]
		private string atlasName;
		[UnityEngine.SerializeField]
		private string langKey;
		[UnityEngine.SerializeField]
		private int bonus;
		[UnityEngine.SerializeField]
		private float euroPrice;
		
		[UnityEngine.SerializeField]
		private PurchasingType purchasingType;
		
		/// <summary>
		/// Leaves every field at its default; serialized values come from Unity's deserialization.
		/// </summary>
		public Product(){}
		
		
		public string ID 
		{
			get 
			{
				return this.id;
			}
		}
		
		
		public string Title 
		{
			get 
			{
				return this.title;
			}
			set 
			{
				this.title = value;
			}
		}
		
		
		public string Description 
		{
			get 
			{
				return this.description;
			}
			set 
			{
				this.description = value;
			}
		}
		
		
		public string Price 
		{
			get 
			{
				return this.price;
			}
			set 
			{
				this.price = value;
			}
		}
		
		
		public string Currency 
		{
			get 
			{
				return this.currency;
			}
			set 
			{
				this.currency = value;
			}
		}
		
		
		public string LangKey 
		{
			get 
			{
				return this.langKey;
			}
		}
		
		
		public ProductType Type 
		{
			get 
			{
				return this.type;
			}
		}
		
		
		public string SpriteName
		{
			get 
			{
				return this.spriteName;
			}
		}
		
		
		public string AtlasName 
		{
			get 
			{
				return atlasName;
			}
		}
		
		public int Bonus 
		{
			get 
			{
				return bonus;
			}
		}
		
		
		public float EuroPrice 
		{
			get 
			{
				return euroPrice;
			}
		}

		public PurchasingType PurchasingType
		{
			get 
			{
				return purchasingType;
			}
		}
	}
}
