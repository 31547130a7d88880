using System;
using UnityEngine;

/*
	LEVEL 2 : CHAPTER 3
*/
[Serializable]
public class mansion_3_leftwing_letterpuzzle_door : MonoBehaviour
{
	public TriggerFloorSwitch floorSwitch;
	private TriggerDoor triggDoor;
	// For specific time open door
	public float startTime;
	
	public virtual void Start()
	{
		triggDoor = GetComponent<TriggerDoor>();
		startTime = Time.time;
		
	}
	
	public virtual void Update()
	{
		// Once the floor switch is inactive the door is no longer driven from here.
		if( floorSwitch.isActive == true) // if we havent activated before
		{
			if( floorSwitch.isBeingPushed() )// And once it is finnaly pushed then close the door and disable the trigger
			{			
				// For the first second after Start the door opens with true, and after that with
				// false.
				if( startTime + 1 <= Time.time )
				{
					triggDoor.openDoor(false);
				}
				else
				{	
					triggDoor.openDoor(true);
				}
				
			}
			else
			{
				// Stepping off the switch closes the door again.
				triggDoor.closeDoor();
			}
		}
	}

	public virtual void Main()
	{
		
	}
}
