/// <summary>
/// This removes the PlayerOnly and text_mid layers from the main light's culling mask by clearing
/// their bits, disables the crawl and shake triggers and enables the tunnel message.
/// </summary>
[System.Serializable]
public class ch1_scr1_pendant_action : WW_Game_Action
{
	public UnityEngine.Light mainLight;
	public TriggerCrawl crawlTrig;
	public TriggerShakeCamera shakeTrig;
	public TriggerDialog tunnelMessage;

	public ch1_scr1_pendant_action() : base()
	{
	}
	public override void perform()
	{
		mainLight.cullingMask &= ~(1 << UnityEngine.LayerMask.NameToLayer("PlayerOnly"));
		mainLight.cullingMask &= ~(1 << UnityEngine.LayerMask.NameToLayer("text_mid"));
		crawlTrig.isActive = false;
		shakeTrig.isActive = false;
		tunnelMessage.isActive = true;
	}
}
