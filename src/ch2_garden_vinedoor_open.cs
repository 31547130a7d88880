using UnityEngine;
public class ch2_garden_vinedoor_open : TriggerDoorUse {

	public GameObject changeSceneVineDoor;
	
	private bool usedDoor = false;
	private bool started = false;
	

   
	
	/// <summary>
	/// Runs its body once, on the first frame, instead of in Start.
	/// </summary>
	public override void Update(){
		if(started == false){
			started = true;
			//see if were needing to set this door switch off. If this event wasn't done before, we can say it not used door.
			if(usedDoor == false) changeSceneVineDoor.SetActive(false);
		}	
	}

	
	public override void useDoor(){
		usedDoor = true;
		// Shows the scene-change door behind the vines once this door is used.
		changeSceneVineDoor.SetActive(true);
	}
}
