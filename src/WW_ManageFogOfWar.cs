/*
 * Fades fog-of-war sprites each frame by checking them against the collider bounds of the object
 * the camera follows. Elements join through registerElement, reached via the static linkToInstance
 * that Awake sets. An element whose bounds overlap the followed object is marked visited and fades
 * out, then is deactivated. An element elsewhere is reactivated and fades back in up to its
 * hideFogVolume alpha. Inactive elements are simply switched off.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq; 

[System.Serializable]
public class WW_ManageFogOfWar : MonoBehaviour{ 
	bool debugShowBounds = false;
	
	[System.NonSerialized]
	public static WW_ManageFogOfWar linkToInstance = null;
	List<FogOfWar_element> fogOfWarElementsHolder = new List<FogOfWar_element>();
	
	float fadeInSpeed = 0.8f;
	float fadeOutSpeed = 2.5f;
	
	
	
	public virtual void  Awake (){
		linkToInstance = this;
	}
	
	
	public virtual void  registerElement ( FogOfWar_element el  ){
		fogOfWarElementsHolder.Add ( el );
	}
	
	public virtual void  Update (){
		if ( ! MyCamera.objectToFollow )
		{
			return ;
		}
		if ( ! MyCamera.objectToFollow.collider )
		{
			return ;
		}
		var bounds = MyCamera.objectToFollow.collider.bounds;
		// Moving the centre to z = 0 puts the box in the same depth plane before the 3D Intersects
		// test.
		bounds.center = new Vector3(bounds.center.x,bounds.center.y,0);
		
		if ( debugShowBounds )
		WW_Debug.drawRect ( bounds ,  Color.blue );
		
		for(int i=0; i<fogOfWarElementsHolder.Count(); i++ )
		{
			var fw = fogOfWarElementsHolder[i];
		if ( ! fw.isActive )
		{
			fw.gameObject.SetActive (  false );
		}
		else if ( fw.myBounds.Intersects ( bounds ) )
		{
			if ( debugShowBounds )
			WW_Debug.drawRect ( fw.myBounds ,  Color.green );
			
			// Visiting lowers the fade-in ceiling to the after-visit value, and the "visited"
			// string is what the element's save object stores.
			fw.hideFogVolume = fw.hideFogVolumeAfterVisited;
			fw.savedDataObj.stringToSave = "visited";
			
			if ( fw.slcdSprite.color.a > 0 )
			{
				// Fading from alpha 1 at 2.5 per second takes 0.4 s. At 60 fps each frame removes
				// about 0.042.
				float alpha = fw.slcdSprite.color.a - Time.deltaTime * fadeOutSpeed;
				
				Color col = fw.slcdSprite.color;
				col.a = alpha;
				fw.slcdSprite.color = col;
			}
			else
			{
				fw.gameObject.SetActive (  false );
			}
		}
		else
		{
			fw.gameObject.SetActive (  true );
			if ( debugShowBounds )
			WW_Debug.drawRect ( fw.myBounds ,  Color.grey ,  true );
			// Fade-in runs at 0.8 per second, so 0 to 1 takes 1.25 s. Alpha can overshoot
			// hideFogVolume by up to one frame's step.
			if ( fw.slcdSprite.color.a < fw.hideFogVolume )
			{
				var alpha = fw.slcdSprite.color.a + Time.deltaTime * fadeInSpeed;
				
				Color col = fw.slcdSprite.color;
				col.a = alpha;
				fw.slcdSprite.color = col;
			}
		}
		}
	}
		
	public virtual void  OnDestroy (){
		fogOfWarElementsHolder.Clear ();
				linkToInstance = null;
		}
}
