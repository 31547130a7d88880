/*
 * Ends the chapter: perform hides the chapter 3 elements and ch4Obj, stops and mutes each listed
 * sound, and locks player input and collision. Update then counts timeBeforeDialog down and starts
 * firstEndDialog when it reaches zero.
 */
using System;
using UnityEngine;

/*
 *  This class dispatches the END SCENE
 */
[Serializable]
public class mansion3_gameEnd_start : WW_Game_Action
{
	// 1.
	public GameObject ch4Obj;
	public mansion3_chapter4_wortham ch3Objs;
	public bool startTimer;
	public float timeBeforeDialog = 2.5f;
	
	// 1.1
	public TriggerDialog firstEndDialog;
	
	// 2.
	public AudioSource[] disableSnds;

	public override void perform()
	{
		// 1.
		ch3Objs.Start();
		ch4Obj.SetActive(false);

		// 2.0.1
		foreach(AudioSource sound in disableSnds)
		{
			sound.Stop();
			sound.mute = true;
		}
		
		// Make Elena move controlledy
		Player.disableInputAndCollision(true);
		startTimer = true;
	}
	
	public override void Start ()
	{
		
	}
	

	public override void Update ()
	{
		if(startTimer)
		{
			timeBeforeDialog -= Time.deltaTime;
			// With the default 2.5, the dialog starts on the first frame at least 2.5 seconds
			// after perform, and timeBeforeDialog is not reset, so clearing startTimer makes it
			// fire once.
			if(timeBeforeDialog <= 0)
			{
				startTimer = false;
				
				firstEndDialog.activateTrigger();
			}
		}
	}
}
