/*
 * Switches the main menu to its bought-game layout on every platform except Ouya, where Awake only
 * logs the stored purchase value and keeps the demo layout. The switch hides the demo overlays and
 * this button's first child. It then links the buttons above and below this one to each other, so
 * controller navigation skips it, and selects the button below.
 */
using UnityEngine;
public class BuyGameButton : MonoBehaviour
{
    #region GameProperties
    
	private const string KEY__GAME_IS_PURCHASED = "KEY__GAME_IS_PURCHASED";
	private const string FLAG__GAME_IS_PURCHASED = "FLAG__GAME_IS_PURCHASED";
	
    #endregion

    #region Properties
    private bool _hasReceipts;
	public GameObject TransparentLayer;
	public GameObject Demo;
	private GameObject _chosenItem;
    public GameObject ouyaPurchasedVid;
    #endregion
	
	#region Unity Methods
    private void Awake()
    {
        Debug.Log (":DEMO Current key is set ." + OuyaSDK.getGameData(KEY__GAME_IS_PURCHASED) + ".");
		
		if (WW_UIEventListener.Current.ActivePlatform.Equals(WW_UIEventListener.Current.PlatformOuya))
		{
			return;
		}
		setupMenuForBoughtGame();
    }
	#endregion
	
	public void setupMenuForBoughtGame()
	{
		Debug.Log(":DEMO MAINMENU Setting up for bought game state()");
		
		TransparentLayer.SetActive(false);
		Demo.SetActive(false);
		
		transform.GetChild(0).gameObject.SetActive(false);
		var button = GetComponent<WW_Button>();
		button.PressableOnUp.GetComponent<WW_Button>().PressableOnDown = button.PressableOnDown;
		button.PressableOnDown.GetComponent<WW_Button>().PressableOnUp = button.PressableOnUp;
		UICamera.selectedObject = button.PressableOnDown.gameObject;
	}
}
