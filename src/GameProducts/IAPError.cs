namespace GameProducts
{
	/// <summary>
	/// What InAppPurchase.Init answers at once; the products themselves come later through
	/// OnInitFinished.
	/// </summary>
	public enum IAPError
	{
		NONE,
		BILLING_UNAVAILABLE
	}
}
