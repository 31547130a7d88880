/*
 * Keeps one music player alive across scenes and plays layered stems. Awake hands each Stem its
 * AudioSource and settles a clash with a manager already tagged MusicManager. ChangeArrangement,
 * PlayerDied and PlayerRespawned change stems mostly by setting fade states, and FixedUpdate
 * advances those fades on each physics step. A retired manager destroys itself once no stem is
 * playing.
 */
using UnityEngine;

[System.Serializable]
public class MusicManager : MonoBehaviour
{
	public AudioSource [] stemAudioSources;
	
	public GameArea myGameArea;
	
	public Stem[] stems;
	
	public bool[] respawnArrangement;
	
	private bool destroyOnMute = false;
	
	
	public virtual void  Awake (){
		DontDestroyOnLoad(this.gameObject);
		
		// If a surviving manager has the same myGameArea, it keeps playing and only takes this
		// scene's respawnArrangement, and this copy is destroyed. Otherwise the old manager is
		// retired to fade out.
		GameObject other = GameObject.FindWithTag("MusicManager");
		if (other != null){
			if (((MusicManager)other.GetComponent(typeof(MusicManager))).myGameArea == this.myGameArea){
				((MusicManager)other.GetComponent(typeof(MusicManager))).respawnArrangement = this.respawnArrangement;
				Object.Destroy(this.gameObject);
			}else{
				((MusicManager)other.GetComponent(typeof(MusicManager))).FadeOutAndDie();
			}
		}
		tag = "MusicManager";
		
		// The stems and stemAudioSources arrays pair up by index, so stems needs at least as many
		// entries. Awake runs before Start, which reads these volumes again.
		for(var i = 0; i < stemAudioSources.Length; i++){
			stems[i].audioSource = stemAudioSources[i];
			stems[i].initVolume = stemAudioSources[i].volume;
		}
	}
	
    public virtual void  Start (){
		
		for(int i = 0; i < stemAudioSources.Length; i++){
			stems[i].maximumVolume = stemAudioSources[i].volume;
			stems[i].fadeFactor = stems[i].maximumVolume;	
		}
		
		
		if (!stems[0].audioSource.isPlaying) ChangeArrangement(0, true);
		
		for(int k = 0; k < stems.Length; k++)
		if (stems[k].audioSource.isPlaying) SyncStem(k);
	}
	
	public virtual  void  FadeOutAndDie (){
		tag = "Untagged";
		name = "OldMusicManager";
		EverythingFadeOut();
		destroyOnMute = true;
	}
	
	public virtual  void  SetNewMusicVolume ( float newVolume  ){
		for(int i = 0; i < stemAudioSources.Length; i++){
			stems[i].UpdateVolumeLevel(newVolume);	
		}
	}
	
	
	public virtual void  FixedUpdate (){
		
		for(int k = 0; k < stems.Length; k++)
		{
			if (stems[k].fadeState == Stem.FadeState.FadeUp) stems[k].FadeUp();
			else if (stems[k].fadeState == Stem.FadeState.FadeDown) stems[k].FadeDown();
		}
		
		if (destroyOnMute){
			for(int l = 0; l < stems.Length; l++){
				if (stems[l].isPlaying()) return;
			}
			Object.Destroy(gameObject);
		}
	}
	
	public virtual  void  SyncStem ( int stemIndex  ){
		int firstStemFound = 0;
		
		// Picks the first non-null stem other than stemIndex, whether or not it is playing. For
		// example, index 0 of three stems picks stem 1. If no such stem exists, the stem syncs to
		// itself.
		while(true){
			if (stems[firstStemFound] != null){
				if (firstStemFound != stemIndex) break;
			}
			firstStemFound++;
			if (firstStemFound >= stems.Length){
				firstStemFound = stemIndex;
				break;
			}
		}
		
		stems[stemIndex].SyncTo(stems[firstStemFound]);
	}
	
	public virtual  void  ChangeArrangement ( int stemIndex  ,  bool stopOrStart  ){
		if (stems[stemIndex].audioSource.isPlaying != stopOrStart){
			if (stopOrStart){
				stems[stemIndex].StartFadeUp();
				SyncStem(stemIndex);
			}else{
				stems[stemIndex].StartFadeDown();
			}
		}
	}
	
	public virtual  UnityScript.Lang.Array GetStemStates (){
		UnityScript.Lang.Array stemStates = new UnityScript.Lang.Array();
		
		for(int i = 0; i < stems.Length; i++){
			stemStates[i] = stems[i].isPlaying();
		}
		return stemStates;
	}
	
	public virtual  void  PlayerDied (){
		EverythingFadeOut();
	}
	
	private void  EverythingFadeOut (){
		for(int i = 0; i < stems.Length; i++){
			if (stems[i].isPlaying()){
				// Speeds the fade so a 2.5 second fade down lasts about 0.09 seconds. The
				// multiplier compounds if this runs again before fadeFactor is reset.
				stems[i].fadeFactor = stems[i].fadeFactor*27.5f;
				stems[i].StartFadeDown();
			}
		}	
	}
	
	public virtual  void  PlayerRespawned (){
		for(int i = 0; i < stems.Length; i++){
			stems[i].fadeFactor = stems[i].maximumVolume;				
			if(i<respawnArrangement.Length){
			if (respawnArrangement[i]){
				stems[i].StartInstant();	
				Debug.Log("Attempting to play " + i);
				SyncStem(i);
			}else stems[i].audioSource.Stop();
			}
			
		}
	}
}
