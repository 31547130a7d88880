/*
 * Sets the renderer's visibility once at Start from onStartEnabled.
 */
using UnityScript.Lang;

[System.Serializable]
public class startRendererObjectDisable : UnityEngine.MonoBehaviour
{
	public bool onStartEnabled = true;
	
	public virtual void Start()
	{
		this.renderer.enabled = onStartEnabled;
	}
	
	public virtual void Update()
	{
	}
}
