/*
 * Draws an axis-aligned rectangle as four debug lines in the z = 0 plane, with overloads that take
 * a Bounds, a Rect or explicit edges. Each overload reduces its input to min/max x and y and
 * forwards to the five-argument form, which draws the lines.
 */
using UnityEngine;


[System.Serializable]
public class WW_Debug : MonoBehaviour{ 
	public virtual void  Start (){
	}
	public virtual void  Update (){
	}
	public static void  drawRect ( Bounds bounds ,   Color col  ){
		drawRect ( bounds.min.x ,  bounds.max.x ,  bounds.min.y ,  bounds.max.y ,  col );
	}
	public static void  drawRect ( Bounds bounds ,   Color col ,   bool border   ){
		drawRect ( bounds.min.x ,  bounds.max.x ,  bounds.min.y ,  bounds.max.y ,  col ,  border );
	}
	public static void  drawRect ( Rect rect ,   Color col  ){
		drawRect ( rect.xMin ,  rect.xMax ,  rect.yMin ,  rect.yMax ,  col );
	}
	public static void  drawRect ( float x1 ,   float x2 ,   float y1 ,   float y2 ,   Color col  ){
		drawRect ( x1 ,  x2 ,  y1 ,  y2 ,  col ,  false );
	}
	/// <summary>
	/// The four calls draw the bottom, top, left and right edges in turn. Debug.DrawLine with no
	/// duration lasts one frame, so callers redraw from Update to keep the rectangle visible.
	/// </summary>
	public static void  drawRect ( float x1 ,   float x2 ,   float y1 ,   float y2 ,   Color col ,   bool border    ){
		Debug . DrawLine ( new Vector3( x1 ,  y1 ,  0 ), new Vector3( x2 ,  y1 ,  0 ), col ) ;
		Debug . DrawLine ( new Vector3( x1 ,  y2 ,  0 ), new Vector3( x2 ,  y2 ,  0 ), col ) ;
		Debug . DrawLine ( new Vector3( x1 ,  y1 ,  0 ), new Vector3( x1 ,  y2 ,  0 ), col ) ;
		Debug . DrawLine ( new Vector3( x2 ,  y1 ,  0 ), new Vector3( x2 ,  y2 ,  0 ), col ) ;
	}
}
