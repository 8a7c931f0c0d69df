/// <summary>
/// Listener of an in-app purchase: the billing service answers with one of these for the item's id.
/// </summary>
public interface IGSSInAppPurchases
{
	void PurchaseSuccessful (string id);

	void PurchaseCanceled (string id);
}
