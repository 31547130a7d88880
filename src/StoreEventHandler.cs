/*
 * Runs the store screen. On enable it subscribes to the three payment events and keeps active only
 * the item buttons whose ids the payment service lists, wiring navigation around them. A purchase
 * press shows a transparent layer that holds selection until a payment event arrives. Selection
 * then returns to the pressed item on failure or cancel, or to the back button on success, after
 * the buttons are rebuilt. OnDisable removes the subscriptions that OnEnable adds.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///     Store: this script subscribes to the payment callbacks and
///     handles store screen buttons pressed events. Store items whose
///     ids are not among the payment product ids are disabled.
/// </summary>
public class StoreEventHandler : WW_UIEventHandler
{
	public Pressable BackButton;
	public List<WW_StoreItemButton> StoreItemButtons;
	public GameObject TransparentLayer;
	/// <summary>
	/// The item pressed for the current purchase; it is selected again if the payment fails or is
	/// cancelled.
	/// </summary>
	private GameObject _chosenItem;

	private void OnEnable()
	{
		InitializeStore();
		UICamera.selectedObject = InitialPressable.gameObject;
		WW_UIEventListener.Current.WWUIEventHandler = this;
	}

	public void OnDisable()
	{
		GameData.Current.Payment.PaymentSuccessful -= PaymentSuccessful;
		GameData.Current.Payment.PaymentCancelled -= PaymentCancelled;
		GameData.Current.Payment.PaymentFailed -= PaymentFailed;
	}

	/// <summary>
	///     Demands attention: Performs different actions determined by
	///     the actionName parameter.
	/// </summary>
	public override void DoAction(string actionName)
	{
		switch (actionName)
		{
			case "StoreButtonCancel":
			case "BackButtonCancel":
			case "BackButton":
				BackButtonPushed();
				break;
		}
	}

	/// <summary>
	///     Demands attention: Performs different actions determined by
	///     the actionName parameter.
	/// </summary>
	public override void DoAction(string actionName, float index)
	{
		switch (actionName)
		{
			case "StoreButton":
				StoreButtonPushed(index);
				break;
		}
	}

	private void StoreButtonPushed(float index)
	{
		TransparentLayer.SetActive(true);
		_chosenItem = CurrentPressable.gameObject;
		UICamera.selectedObject = TransparentLayer;
		// The float index from DoAction is cut to an int and passed to the payment service.
		GameData.Current.Payment.PurchaseItem((int) index);
	}

	private void BackButtonPushed()
	{
		LevelLoader.Current.OpenMenu();
	}

	private void InitializeButtons()
	{
		// Item 0 decides the layout. If it is offered, it becomes the first selection below the
		// back button; otherwise every item is disabled and only the back button stays selectable.
		if (GameData.Current.Payment.ProductIds.Contains(StoreItemButtons[0].StoreItemId))
		{
			BackButton.PressableOnDown = StoreItemButtons[0];
			StoreItemButtons[0].PressableOnDown = null;
			InitialPressable = CurrentPressable = StoreItemButtons[0];
			// Walks items 3 down to 1 and disables the ones not offered. The last offered item
			// visited, which has the lowest index, becomes the item below item 0: with items 1 and
			// 3 offered, the link ends at item 1. At least four buttons are needed.
			for (int i = 3; i > 0; i--)
			{
				if (GameData.Current.Payment.ProductIds.Contains(StoreItemButtons[i].StoreItemId))
				{
					StoreItemButtons[0].PressableOnDown = StoreItemButtons[i];
				}
				else
				{
					StoreItemButtons[i].DisableButton();
				}
			}
		}
		else
		{
			InitialPressable = CurrentPressable = BackButton;
			BackButton.PressableOnDown = null;
			foreach (WW_StoreItemButton item in StoreItemButtons)
			{
				item.DisableButton();
			}
		}
	}

	private void InitializeStore()
	{
		GameData.Current.Payment.PaymentSuccessful += PaymentSuccessful;
		GameData.Current.Payment.PaymentCancelled += PaymentCancelled;
		GameData.Current.Payment.PaymentFailed += PaymentFailed;
		InitializeButtons();
	}

	private void PaymentFailed()
	{
		TransparentLayer.SetActive(false);
		UICamera.selectedObject = _chosenItem;
		Debug.Log("Store.cs: Payment Failed! Opening failure screen!");
	}

	private void PaymentCancelled()
	{
		TransparentLayer.SetActive(false);
		UICamera.selectedObject = _chosenItem;
		Debug.Log("Store.cs: Payment Cancelled!");
	}

	private void PaymentSuccessful()
	{
		TransparentLayer.SetActive(false);
		// Runs the button setup again against the current product ids.
		InitializeButtons();
		UICamera.selectedObject = BackButton.gameObject;
		Debug.Log("Store.cs: Payment Successful! Opening success screen!");
	}
}
