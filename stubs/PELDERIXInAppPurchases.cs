// Stand-in for the billing service (in-app purchases): nothing is ever paid here, so every purchase
// is answered through the listener's PurchaseCanceled.
using UnityEngine;

public class PELDERIXInAppPurchases {
	public static void PurchaseItem (string id, IGSSInAppPurchases listener) {
		Debug.Log ("[billing] " + id + " not paid");
		listener.PurchaseCanceled (id);
	}
}
