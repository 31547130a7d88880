using UnityEngine;

[System.Serializable]
public class TriggerMusicChange : TriggerBasic
{
		[System.Serializable]
		public enum MusicTriggerType{
		OneTimeUse,
		Reversable,
		SpecificArrangementReversable	
	}
	
	public MusicTriggerType retriggerBehavior;
	
	// This determines whether the trigger has fired or not.
	private bool hasFired = false;
	
	// This is a little array we use to store the current arrangement when a complex trigger fires.
	private bool[] stemStatesBeforeEnteringTrigger;
	private MusicManager theMusicManager;
	
	// Indices of the stems this trigger changes.
	public int[] stemsToChange;
	
	// Here we store whether or not the stems currently in [stemsToChange] need to turn on or off.
	public bool[] changesToMakeToStems;
	private GameObject mm_go;
	
	public override void  Start (){
		// Music zones show no button prompt and play no inspect animation.
		myButtonMsg = string.Empty;
		
		mm_go = GameObject.FindGameObjectWithTag("MusicManager");
		if (mm_go) theMusicManager = ((MusicManager)mm_go.GetComponent(typeof(MusicManager)));
		playInspectAnimation = false;
		
	}
	
	public override bool  triggerEnter (){
		
		if (base.triggerEnter()){
			if (!hasFired){
				// This will be our first time firing, so we store our current stem states if possible
				if (mm_go){
					// The arrangement is saved before any change is applied.
					stemStatesBeforeEnteringTrigger = theMusicManager.GetStemStates().ToBuiltin(typeof(bool)) as bool[];
					for(int i = 0; i < stemsToChange.Length; i++){
						theMusicManager.ChangeArrangement(stemsToChange[i], changesToMakeToStems[i]);
					}
					hasFired = true;
				}
			}else{
				MusicTriggerType triggerBehaviour = this.retriggerBehavior;
				if (triggerBehaviour == MusicTriggerType.Reversable){
					for(int i = 0; i < stemsToChange.Length; i++){
						// Reverses only the stems this trigger actually altered from the saved
						// state.
						if (stemStatesBeforeEnteringTrigger[stemsToChange[i]] != changesToMakeToStems[i]) theMusicManager.ChangeArrangement(stemsToChange[i], !changesToMakeToStems[i]);
					}
					hasFired = false;
				}else if (triggerBehaviour == MusicTriggerType.SpecificArrangementReversable){
					// Restores every stem to the saved arrangement, including stems changed by
					// other triggers.
					for(int i = 0; i < stemStatesBeforeEnteringTrigger.Length; i++){
						theMusicManager.ChangeArrangement(i, stemStatesBeforeEnteringTrigger[i]);
					}
					hasFired = false;
				}else {}
			}
			// Returns true whenever the base trigger accepts, even if the music did not change.
			return true;
		} else return false;
	}
}
