/*
 * Runs in-app purchases through the native billing binding as one persistent handler. On its first
 * Awake it subscribes to the product-request and transaction events, then requests the products
 * listed in the plugin settings. The transaction handler unlocks products that were purchased or
 * restored, and shows an alert for errors and failures. Unlocking the remove-ads product stores a
 * NoAds flag of 1 in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using VoxelBusters.NativePlugins;

public class InAppPurchasesHandler : MonoBehaviour {


	static InAppPurchasesHandler _sharedInAppPurchaseHandler;
	public static InAppPurchasesHandler sharedInAppPurchaseHandler
	{
		get
		{
			if (_sharedInAppPurchaseHandler == null) 
			{
				_sharedInAppPurchaseHandler = FindObjectOfType<InAppPurchasesHandler> ();
				DontDestroyOnLoad (_sharedInAppPurchaseHandler.gameObject);
			}

			return _sharedInAppPurchaseHandler;
		}
	}

	void Awake()
	{
		if (_sharedInAppPurchaseHandler == null) 
		{
			_sharedInAppPurchaseHandler = this;
			DontDestroyOnLoad (this);

			// Subscribing before the request means both handlers are in place by the time the
			// request's finished event can fire.
			Billing.BillingProductsRequestFinishedEvent += BillingProductsRequestFinishedEvent;
			Billing.TransactionFinishedEvent 			+= TransactionFinishedEvent;

			var _products = NPSettings.Billing.Products;
			NPBinding.Billing.RequestForBillingProducts (_products);
		} 
		else if(this != _sharedInAppPurchaseHandler)
		{
			Destroy (this.gameObject);	
		}

	}

	/// <summary>
	/// Also runs on a copy destroyed in Awake; since the handlers are bound to that copy, removing
	/// them leaves the shared handler's subscriptions intact.
	/// </summary>
	void OnDisable()
	{
		Billing.BillingProductsRequestFinishedEvent -= BillingProductsRequestFinishedEvent;
		Billing.TransactionFinishedEvent 			-= TransactionFinishedEvent;
	}

	#region SPECIFIC OVERRIDES

	void BillingProductsRequestFinishedEvent (IList _regProductsList, string _error)
	{
		// A null or empty error means success, and the logged number is the length of the returned
		// list.
		if (string.IsNullOrEmpty (_error))
		{
			Debug.Log ("Received Billing Products Request Event: " + _regProductsList.Count);
		}
		else
		{
			Debug.LogError ("Billing Products Request Error = " + _error);
		}
	}

	void TransactionFinishedEvent (IList _finishedTransactions)
	{
		Debug.Log ("TransactionFinishedEvent triggered!");
		foreach (BillingTransaction _transactionInfo in _finishedTransactions)
		{
			string _productId				= _transactionInfo.ProductIdentifier;

			eBillingTransactionState _state	= _transactionInfo.TransactionState;
			string _error					= _transactionInfo.Error;
			// An error takes precedence over the state: the user sees the error text and nothing
			// is unlocked for that transaction.
			if (!string.IsNullOrEmpty (_error))
			{
				Debug.Log ("Transaction Error Description = " + _error);

				NPBinding.UI.ShowAlertDialogWithSingleButton( "Notification", "Transaction Error Description = " + _error, "OK", 
					(string _buttonPressed) => {
						Debug.Log ("Alert dialog closed");
						Debug.Log ("ButtonPressed=" + _buttonPressed);
					});
			}
			else
			{

				// PURCHASED and RESTORED both unlock, FAILED shows a generic alert, and any other
				// state is ignored.
				switch (_state)
				{
					case eBillingTransactionState.PURCHASED:

						UnlockProducts(_productId);
						break;

					case eBillingTransactionState.RESTORED:
						// Make your product available to user
						UnlockProducts(_productId);
						break;

					case eBillingTransactionState.FAILED:
						NPBinding.UI.ShowAlertDialogWithSingleButton( "Notification", "Transaction failed", "OK", 
							(string _buttonPressed) => {
								Debug.Log ("Alert dialog closed");
								Debug.Log ("ButtonPressed=" + _buttonPressed);
							});
						break;

					default:
						break;
				}
			}
		}
	}

	// Remove Ads button
	public void BuyRemoveAds()
	{
		// The same product id is what UnlockProducts compares against when the transaction comes
		// back.
		NPBinding.Billing.BuyProduct (GlobalVariables.sharedGlobalVariables.androidRemoveAdsIAP);
	}

	private void UnlockProducts(string productID)
	{
		// Only the remove-ads id is recognised; any other product id does nothing.
		if (productID == GlobalVariables.sharedGlobalVariables.androidRemoveAdsIAP) 
		{
			Debug.Log("Successfully unlocked NoAds DLC");
			PlayerPrefs.SetInt("NoAds", 1);

			NPBinding.UI.ShowAlertDialogWithSingleButton( "Notification", "Successfully unlocked NO ADS DLC", "OK", 
				(string _buttonPressed) => {
					Debug.Log ("Alert dialog closed");
					Debug.Log ("ButtonPressed=" + _buttonPressed);
				});
		}
	}


	#endregion
	
}
