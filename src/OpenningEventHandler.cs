/*
 * On platforms other than Ouya, Awake opens the main menu at once; on Ouya it does nothing, and
 * the two public methods only write log lines.
 */
using UnityEngine;

public class OpenningEventHandler : MonoBehaviour {


    private const string KEY__GAME_IS_PURCHASED = "KEY__GAME_IS_PURCHASED";
    private const string FLAG__GAME_IS_PURCHASED = "FLAG__GAME_IS_PURCHASED";

    bool _hasReceipts = false;
    public GameObject  QuitButton;
    public GameObject  WaitPanel;


    private void Awake()
    {
        if (WW_UIEventListener.Current.ActivePlatform.Equals(WW_UIEventListener.Current.PlatformOuya) == false)
        {
            LevelLoader.Current.OpenMenu();
        }
        else
        {
            
        }
    }

    public void continueWithGame()
    {
        Debug.Log("Continuing with game!");
    }

    public void failReceiptReceive()
    {        
        Debug.Log("FAIL RECEIPT RECEIVE");
    }

}
