/*
 * Draws one rectangular fog tile as a sliced sprite, both in the editor and in play. refreshDraw
 * sizes the sprite from size and picks an edge variant from the four boundary flags. Start caches
 * the bounds and, only while playing, registers with the fog manager and applies hideFogVolume as
 * alpha. A loaded save later lowers that alpha through fog_of_war_save.
 */
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
[UnityEngine.ExecuteInEditMode]
public class FogOfWar_element : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector3 size;
	float marginSize = 10f;
	[UnityEngine.HideInInspector]
	public tk2dSlicedSprite slcdSprite;
	[UnityEngine.HideInInspector]
	public UnityEngine.Bounds myBounds;
	[UnityEngine.HideInInspector]
	public bool isActive = true;
	[UnityEngine.HideInInspector]
	public float hideFogVolume = 1f;
	[UnityEngine.HideInInspector]
	public float hideFogVolumeAfterVisited = 0.7f;
	public bool leftBoundary = true;
	public bool rightBoundary = true;
	public bool topBoundary = true;
	public bool bottomBoundary = true;
	[UnityEngine.HideInInspector]
	public fog_of_war_save savedDataObj;
	public bool debugThis = false;
	public bool editable = false;
	
	public virtual void Start()
	{
		refreshDraw();
		slcdSprite = (tk2dSlicedSprite) GetComponent(typeof(tk2dSlicedSprite));
		// The bounds are centered on the transform and flattened to z 0.
		myBounds = new UnityEngine.Bounds(new UnityEngine.Vector3(this.transform.position.x, this.transform.position.y, 0f), new UnityEngine.Vector3(this.size.x, this.size.y, 0f));
		WW_Debug.drawRect(this.myBounds, UnityEngine.Color.yellow, true);
		if (UnityEngine.Application.isPlaying)
		{
			savedDataObj = (fog_of_war_save) GetComponent(typeof(fog_of_war_save));
			WW_ManageFogOfWar.linkToInstance.registerElement(this);
			UnityEngine.Color col = this.slcdSprite.color;
			col.a=this.hideFogVolume;
			this.slcdSprite.color = col;
		}
	}
	
	public virtual void refreshDraw()
	{
		if (this.debugThis) UnityEngine.Debug.Log("refresh draw, Scalex:" + this.transform.localScale.x + ">" + this.transform.position.x + ">" + this.transform.root.gameObject.name, this.gameObject);
		// Fetches the sprite here because Start calls this method before it assigns slcdSprite.
		if (!this.slcdSprite) this.slcdSprite = (tk2dSlicedSprite) GetComponent(typeof(tk2dSlicedSprite));
		// World size is scaled by 100, so a size of (3, 2) gives 300 by 200 dimensions.
		this.slcdSprite.dimensions = new UnityEngine.Vector2(100 * this.size.x, 100 * this.size.y);
		// Each enabled edge adds a suffix and sets that border to 1/10 = 0.1. For example, left
		// and top alone give "fog_of_war-l-t".
		string internalSprite = "fog_of_war";
		if (this.leftBoundary)
		{
			internalSprite += "-l";
			this.slcdSprite.borderLeft = 1 / this.marginSize;
		}
		else this.slcdSprite.borderLeft = 0f;
		if (this.rightBoundary)
		{
			internalSprite += "-r";
			this.slcdSprite.borderRight = 1 / this.marginSize;
		}
		else this.slcdSprite.borderRight = 0f;
		if (this.topBoundary)
		{
			internalSprite += "-t";
			this.slcdSprite.borderTop = 1 / this.marginSize;
		}
		else this.slcdSprite.borderTop = 0f;
		if (this.bottomBoundary)
		{
			internalSprite += "-b";
			this.slcdSprite.borderBottom = 1 / this.marginSize;
		}
		else this.slcdSprite.borderBottom = 0f;
		this.slcdSprite.SetSprite(internalSprite);
		this.slcdSprite.Build();
	}
	
	public virtual void OnDestroy()
	{
		if (UnityEngine.Application.isPlaying)
		{
		}
	}
	
	public virtual void OnDrawGizmosSelected()
	{
		UnityEngine.Gizmos.color = UnityEngine.Color.red;
		// A depth of 0.5 is used only so the flat area shows as a box.
		UnityEngine.Gizmos.DrawWireCube(this.transform.position, new UnityEngine.Vector3(this.size.x, this.size.y, 0.5f));
	}
}
