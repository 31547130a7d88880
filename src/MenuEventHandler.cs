/*
 * Runs the main menu by routing named button actions through DoAction. They lead to scene changes
 * through LevelLoader, a quit confirmation popup, a full-profiles error popup and a store offer
 * overlay. On enable, the menu takes focus and the listener's handler slot, and restarts the
 * tagged music source at the saved volume. The click sounds on the initial control are muted for
 * one second after Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuEventHandler : WW_UIEventHandler
{
    public static bool openGameCenter = false;
	public List<WW_StoreItemButton> StoreItemButtons;
	public Pressable				QuitButton;	
	
	public GameObject				TransparentLayer;	
	private GameObject				_chosenItem;
	public				GameObject	YesButton;
	public				GameObject	PopupPanel;
	public				GameObject	PopupOkButton;
	public				GameObject	ErrorPopup;
	
	public static bool				signOutOfGooglePlay = false;

	private void Awake()
	{
		// Sounds on the initial control stay off until the coroutine below turns them back on
		// after one second of scaled game time.
		var sounds = InitialPressable.GetComponents<UIPlaySound>(); 
		foreach (var sound in sounds)
		{
			sound.enabled = false;
		}
		StartCoroutine(EnableSounds());
	}
	
	private void OnEnable()
	{
		UICamera.selectedObject = CurrentPressable.gameObject;
		WW_UIEventListener.Current.WWUIEventHandler = this;
		
        // When an object tagged MusicManager exists, its AudioSource is restarted at the volume
        // GameData loads. Without such an object, music is left alone.
        GameObject musicManager = GameObject.FindWithTag("MusicManager");
        if(musicManager != null){
        	musicManager.GetComponent<AudioSource>().Stop();
			musicManager.GetComponent<AudioSource>().volume = GameData.Current.LoadMusicValue();
			musicManager.GetComponent<AudioSource>().Play();

        }
	}

    IEnumerator EnableSounds(){

    	yield return new WaitForSeconds(1);

		var sounds = InitialPressable.GetComponents<UIPlaySound>(); 
		foreach (var sound in sounds)
		{
			sound.enabled = true;
		}
    }


	public override void DoAction(string buttonName)
	{
		Debug.Log("ACTION:" + buttonName);
		switch (buttonName)
		{
			case "NewGameButton":
				NewGameButtonPushed();
				break;
			case "LoadGameButton":
				LevelLoader.Current.OpenLoadGame();
				break;
			
			case "StoreButton":
				LevelLoader.Current.OpenStore();
				break;
			
			case "DiaryButton":
				LevelLoader.Current.OpenDiary();
				break;

			case "NotesButton":
				LevelLoader.Current.OpenNotes();
				break;

			case "SettingsButton":
				LevelLoader.Current.OpenSettings();
				break;

			case "CreditsButton":
                    PlayCreditsMovie();

				break;
			
			case "NewsfeedButton":
				GameData.Current.NewsfeedPushed();
				break;
			
			case "YesButton":
				YesButtonPushed();
				break;
			
			case "NoButton":
				NoButtonPushed();
				break;
	
			case "YesButtonCancel":
			case "NoButtonCancel":
				ClosePopup();
				break;

			case "OkButton":
			case "OkButtonCancel":
				CloseErrorPopup();
				break;

			// These two cases only set static flags; this class never reads them.
			case "GameCenterAndGP":
				openGameCenter = true;
				break;

			case "GP_SignOut":
				signOutOfGooglePlay = true;
				break;

			// Cancel on any main button falls through to open the quit confirmation, the same as
			// pressing Quit.
			case "NewGameButtonCancel":			
			case "LoadGameButtonCancel":
			case "StoreButtonCancel":
			case "DiaryButtonCancel":
			case "NotesButtonCancel":
			case "SettingsButtonCancel":
			case "CreditsButtonCancel":
			
			case "QuitButton":
			case "QuitButtonCancel":
				QuitButtonPushed();
				break;
		}
	}

	/// <summary>
	/// The index is passed on to OffersButtonPushed, which does not use it.
	/// </summary>
	public override void DoAction(string actionName, float index)
	{      
		switch (actionName)
		{
			case "OffersButton":
				OffersButtonPushed(index);
				break;
		}
	}

	private void OffersButtonPushed(float index)
	{
		// The transparent layer covers the menu and takes focus while a purchase runs. The pressed
		// offer is saved so that the payment callbacks can return focus to it.
		TransparentLayer.SetActive(true);
		_chosenItem = CurrentPressable.gameObject;
		UICamera.selectedObject = TransparentLayer;
	}

	private void PlayCreditsMovie()
	{
		LevelLoader.Current.ExitMenu();
		Application.LoadLevel("Credits");
	}

	private void NoButtonPushed()
	{
		ClosePopup();
	}

	private void YesButtonPushed()
	{
		Application.Quit();
	}

	private void ClosePopup()
	{
		PopupPanel.SetActive(false);
		TransparentLayer.SetActive(false);
	}


	private void QuitButtonPushed()
	{
		PopupPanel.SetActive(true);
		TransparentLayer.SetActive(true);
		UICamera.selectedObject = YesButton;
	}

	#region Payment Methods
	
	#region OUYA

	/// <summary>
	/// The failure and cancel callbacks hide the layer and return focus to the saved offer. Success
	/// refreshes offers and focuses the current pressable instead.
	/// </summary>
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
		
		InitializeOffers();
		
		UICamera.selectedObject = CurrentPressable.gameObject;
		Debug.Log("Store.cs: Payment Successful! Opening success screen!");
	}

	private void GetProductsFailed()
	{		
		InitializeOffers();
	}
	
	private void GetProductsSuccessful()
	{		
		InitializeOffers();
	}

	#endregion

	public void InitializeOffers()
	{
		
	}

	private void EnableOffer(WW_StoreItemButton offerButton)
	{
		offerButton.EnableButton();
		
		// Every UIButton on the offer gets isEnabled set to match, while the component itself is
		// left enabled in both directions.
		var images = offerButton.GetComponents<UIButton>();
		foreach (var image in images)
		{
			image.isEnabled = true;
			image.enabled = true;
		}
	}

	private void DisableOffer(WW_StoreItemButton offerButton)
	{
		offerButton.DisableButton();
		
		var images = offerButton.GetComponents<UIButton>();
		foreach (var image in images)
		{
			image.isEnabled = false;
			image.enabled = true;
		}
	}

	#endregion

	private void NewGameButtonPushed()
	{
		// With ten or more profiles the error popup opens instead of the new game screen.
		if (GameData.Current.PlayerProfileCount >= 10)
		{
			OpenErrorPopup();
		}
		else
		{
			LevelLoader.Current.OpenNewGame();
		}
	}

	public void OpenErrorPopup()
	{
		UICamera.selectedObject = PopupOkButton;
		ErrorPopup.SetActive(true);
	}

	public void CloseErrorPopup()
	{
		ErrorPopup.SetActive(false);
		// Closing the error popup returns focus to the initial control, not to the button that
		// opened the popup.
		UICamera.selectedObject = InitialPressable.gameObject;
	}
}
