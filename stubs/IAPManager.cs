// Stand-in for the billing service: not a store. Nothing is ever paid or restored, and no setting
// changes that.
using UnityEngine;

public class IAPManager
{
    public static readonly IAPManager instance = new IAPManager();
    public readonly string[] nonConsumableProduct = { "no_ads" };

    public void BuyThisProduct(string productId) => Debug.Log("Billing: " + productId + " unpaid, nothing unlocked");
    public void RestorePurchases() => Debug.Log("Billing: no purchases to restore");
}
