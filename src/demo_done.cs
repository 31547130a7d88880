/// <summary>
/// An O-key trigger whose prompt is built from triggerMessage in Start. Activating it locks input
/// and collision and shows the screen object, logging its active state before and after.
/// </summary>
[System.Serializable]
public class demo_done : TriggerBasic
{
	public string triggerMessage;
	public UnityEngine.GameObject screen;

	public demo_done() : base()
	{
		triggerMessage = "tthis door is closed";
	}
	public override void Start()
	{
		myButton = HandlePlayerInput.KEY_O;
		myButtonMsg = ScreenMessages.getFormatedMessageWithColors(triggerMessage, myButton.ToString());
	}
	public override void activateTrigger()
	{
		UnityEngine.Debug.Log("ACT TRIGG GAME OVER!" + screen.activeSelf);

		Player.disableInputAndCollision(true);
		screen.SetActive(true);
		UnityEngine.Debug.Log("ACT TRIGG GAME OVER!" + screen.activeSelf);
	}
}
