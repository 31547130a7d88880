/*
 * Switches scenes through an intermediate "TransitionScene". The static transitiningTo stores the
 * target scene and a message key, shows the localized message on the camera's saving text, and
 * loads the intermediate scene. Because the fields are static, they survive that load.
 * transitionNow then shows the message again and starts a short timer. Update counts the timer
 * down and loads the stored scene.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[System.Serializable]
public class WW_TransitionScene : MonoBehaviour{
	[System.NonSerialized]
	public static string sceneName = null; // scene to transition to and load
	[System.NonSerialized]
	public static string saveOrLoad = null; // scene text to use

	/// <summary>
	/// At 0.01 s the target loads on the first frame after transitionNow.
	/// </summary>
	private float transitionTime = 0.01f; // how long the transition scene is displayed
	
	[System.NonSerialized]
	public static int SHOW_CHAPTER = 0;

	public GameObject txtObj = null;

	public float timer = 0;

	public object callmethodAfterTimerUp = null;

	#region KEYS
	[System.NonSerialized]
	public static string SAVING = "MENU_SCREEN_GAMEISSAVING";

	[System.NonSerialized]
	public static string LOADING = "MENU_SCREEN_GAMEISLOADING";

	[System.NonSerialized]
	public static string HIDE_TRANSITION_IMAGE = "HIDE_TRANSITION_IMAGE";
	#endregion KEYS

	public virtual void Start()
	{
	}

    public virtual void transitionNow()
    {
    	// A pending leaveForEvsatix scene overrides any earlier request, and with no message set
    	// LOADING is used; sceneName can end up null here.
    	if ( NewGameEventHandler.leaveForEvsatix_sceneName != null || saveOrLoad == null )
    	{
	    	saveOrLoad = LOADING;
	    	sceneName = NewGameEventHandler.leaveForEvsatix_sceneName;
	    	NewGameEventHandler.leaveForEvsatix_sceneName = null;
	    	NewGameEventHandler.leaveForEvsatix_chapter1Text = false;
    	}
        Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(":GAME Transitioning in ", (object) transitionTime), 
			"secs.. to:"), (object) sceneName), ", "), 
				(object) saveOrLoad), ", "), (object) SHOW_CHAPTER));

		tk2dTextMesh savErMess = MyCamera.savingMessage.GetComponent<tk2dTextMesh>();
		// The HIDE_TRANSITION_IMAGE key blanks the text instead of being looked up.
		if(saveOrLoad != HIDE_TRANSITION_IMAGE)  savErMess.text = GameLocalizer.GetText(saveOrLoad);
		else savErMess.text = string.Empty;

		// A tk2dTextMesh shows text changes only after Commit.
		savErMess.Commit();
		// With a null or empty sceneName the timer stays 0 and no scene is loaded.
		if (!string.IsNullOrEmpty(sceneName)) timer = transitionTime;
    }

    public virtual void waitTimerAndThenDoThis()
    {
        Debug.Log(RuntimeServices.op_Addition(":GAME transitioning timer done, loading scene:", sceneName));

		GC.Collect();
        Application.LoadLevel(sceneName);
		GC.Collect();
		// The text is this transition's: the next one (a Load Game) starts from none.
		saveOrLoad = null;
    }

	public void Update()
	{
		if (timer > 0)
		{
			timer -= Time.deltaTime;
			// With timer 0.01 and deltaTime 0.016 it reaches -0.006. It is clamped to 0, so the
			// load fires exactly once.
			if (timer <= 0)
			{
				timer = 0;
				waitTimerAndThenDoThis();
			}
		}
	}

    public static void transitiningTo(string sName, string sOrL)
    {
        sceneName = sName;
        saveOrLoad = sOrL;

		tk2dTextMesh savErMess = MyCamera.savingMessage.GetComponent<tk2dTextMesh>();

		if(saveOrLoad != HIDE_TRANSITION_IMAGE)  savErMess.text = GameLocalizer.GetText(saveOrLoad);
		else savErMess.text = string.Empty;

		savErMess.Commit();
		// Clears held input so it does not carry into the next scene.
		UnityEngine.Input.ResetInputAxes();
        Application.LoadLevel("TransitionScene");
		
		GC.Collect();
    }
}
