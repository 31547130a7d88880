/*
 * Picks a payment backend for the active platform and gives callers one set of events for purchase
 * and product-list outcomes. Initialize returns an OUYAPayment when the listener's active platform
 * equals PlatformOuya and an EditorPayment otherwise. Subclasses implement PurchaseItem,
 * PurchaseGame and GetProducts, and report results through the protected Fire methods.
 */
using System;
using System.Collections.Generic;

public abstract class PaymentBase
{
    public List<int> ProductIds = new List<int>();
	
    public static PaymentBase Initialize()
    {
        if (WW_UIEventListener.Current.ActivePlatform.Equals(WW_UIEventListener.Current.PlatformOuya))
        {
            UnityEngine.Debug.Log("OUYAPayment");
            return new OUYAPayment();
        }
		
		UnityEngine.Debug.Log("editor payment");
        return new EditorPayment();
    }

    protected void FirePaymentSuccessful()
    {
        // Checking for null first lets a result be reported when no handler is subscribed, without
        // throwing.
        if (PaymentSuccessful != null)
            PaymentSuccessful();
    }

    protected void FirePaymentCancelled()
    {
        if (PaymentCancelled != null)
            PaymentCancelled();
    }

    protected void FirePaymentFailed()
    {
        if (PaymentFailed != null)
            PaymentFailed();
    }

    public abstract void PurchaseItem(int itemId);
    public abstract void PurchaseGame();
    public abstract void GetProducts();

    public event Action PaymentSuccessful;
    public event Action PaymentCancelled;
    public event Action PaymentFailed;
	
	public event Action GetProductsSuccessful;
    public event Action GetProductsFailed;
	
	 protected void FireGetProductsSuccessful()
    {
        if (GetProductsSuccessful != null)
            GetProductsSuccessful();
    }

    protected void FireGetProductsFailed()
    {
        if (GetProductsFailed != null)
            GetProductsFailed();
    }
}
