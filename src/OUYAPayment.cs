using System.Linq;
using UnityEngine;

/// <summary>
/// Asks the OUYA store for the products it offers and for purchases. The store item ids are the
/// store's product identifiers.
/// </summary>
public class OUYAPayment : PaymentBase
{
    private const string KEY__GAME_IS_PURCHASED = "KEY__GAME_IS_PURCHASED";
    private const string FLAG__GAME_IS_PURCHASED = "FLAG__GAME_IS_PURCHASED";

    public override void GetProducts()
    {
        ProductIds = OuyaSDK.requestProductList().Select(id => int.Parse(id)).ToList();
        Debug.Log("Products: " + ProductIds.Count);
        FireGetProductsSuccessful();
    }

    public override void PurchaseItem(int itemId)
    {
        if (OuyaSDK.requestPurchase(itemId.ToString()))
            FirePaymentSuccessful();
        else
            FirePaymentFailed();
    }

    /// <summary>
    /// A bought game is remembered in the OUYA game data, where BuyGameButton reads it.
    /// </summary>
    public override void PurchaseGame()
    {
        if (OuyaSDK.requestPurchase(KEY__GAME_IS_PURCHASED))
        {
            OuyaSDK.putGameData(KEY__GAME_IS_PURCHASED, FLAG__GAME_IS_PURCHASED);
            FirePaymentSuccessful();
        }
        else
            FirePaymentFailed();
    }
}
