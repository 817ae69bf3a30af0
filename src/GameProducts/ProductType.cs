namespace GameProducts
{
	/// <summary>
	/// What buying a product gives: a non-consumable is owned once and for all (a game-mode unlock).
	/// </summary>
	public enum ProductType
	{
		NonConsumable
	}

	/// <summary>
	/// How a product is paid: with real money, through the platform's store.
	/// </summary>
	public enum PurchasingType
	{
		RealMoney
	}
}
