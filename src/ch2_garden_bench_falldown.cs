/*
 * Knocks the bench over the first time it is touched. If the sprite's z rotation is above 300
 * degrees, the sprite and glow are tweened to 360 over 0.1 s, the glow is moved, and a "moved"
 * event is saved. 360 reads back as 0, so later touches fail the check and do nothing.
 */
using System;

[System.Serializable]
public class ch2_garden_bench_falldown : WW_Game_Action
{
	public UnityEngine.GameObject spriteLink;
	public UnityEngine.GameObject glowLink;
	
	public override void  perform()
	{
		if (!(spriteLink.transform.localEulerAngles.z <= 300))
		{
			UnityEngine.Debug.Log("First time touched behnch - make it fall down");
			Holoville.HOTween.HOTween.To(spriteLink.transform, 0.1f, "localEulerAngles", new UnityEngine.Vector3(0f, 0f, 360f));
			Holoville.HOTween.HOTween.To(glowLink.transform, 0.1f, "localEulerAngles", new UnityEngine.Vector3(0f, 0f, 360f));
			Holoville.HOTween.HOTween.To(glowLink.transform, 0.1f, "localPosition", new UnityEngine.Vector3(0f, 0f, -0.392227f));
			GetComponent<SavedData>().dispatchEvent("moved");
		}
	}
}
