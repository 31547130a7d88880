/// <summary>
/// When saved state loads, sets its fog element's alpha to the visited value, 0.7 by default,
/// leaving that area partly see-through.
/// </summary>
[System.Serializable]
public class fog_of_war_save : SavedData
{
	public override void dispatchEvent (string evt) {
		base.dispatchEvent(evt);
	}
	
	public override void loadMyState(string[] arr)
	{
		FogOfWar_element fow_ = (FogOfWar_element) GetComponent(typeof(FogOfWar_element));
		fow_.hideFogVolume = fow_.hideFogVolumeAfterVisited;
		UnityEngine.Color col = fow_.slcdSprite.color;
		col.a = fow_.hideFogVolume;
		fow_.slcdSprite.color = col;
	}
}
