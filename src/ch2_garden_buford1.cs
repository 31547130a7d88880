/*
 * When the dialog ends, hands the scene to the animated Buford. Player input and collision are
 * turned off, the camera follows bufordAnimated, and that object is activated and its animation
 * played, mirrored horizontally when runningToRight is set.
 */
using System;

[System.Serializable]
public class ch2_garden_buford1 : TriggerDialogFinished
{
	public UnityEngine.GameObject bufordAnimated;
	public UnityEngine.GameObject whispObj;
	public UnityEngine.GameObject bufGhostObj;
	public TriggerGhost ghostTrigg;
	public bool runningToRight = false;
	private bool animationStarted;
	public bool buford1Screen2 = false;
	public UnityEngine.GameObject buford2Screen2;
	
	public override void  dialogFinished()
	{
		Player.disableInputAndCollision(true);
		MyCamera.objectToFollow = bufordAnimated;
		bufordAnimated.SetActive(true);
		bufordAnimated.animation.Play();
		if (runningToRight)
		{
			bufordAnimated.GetComponent<tk2dBaseSprite>().FlipX = true;
		}
	}
	
	
	public override void  Start()
	{
	}
}
