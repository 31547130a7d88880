/*
 * ActivateWisp shows the panel, moves it under this object's parent and places it offset by
 * WispOffsetX and WispOffsetY while keeping its own z; DeActivateWisp hides it unless
 * dontDeactivateWhisp is set.
 */
using UnityEngine;

[AddComponentMenu("WW/Wisp")]
public class WW_Wisp : MonoBehaviour {

    public UIPanel WispPanel;
    public bool dontDeactivateWhisp;

    // --- offset for wisp position
    public float WispOffsetX = 0.4f;
    public float WispOffsetY = 0.05f;

    public void ActivateWisp()
    {

        WispPanel.gameObject.SetActive(true);

        if(WW_UIEventListener.Current.ActivePlatform.Equals(WW_UIEventListener.Current.PlatformPhone) && !WW_UIEventListener.Current.ActiveController) {
            WispPanel.transform.GetChild(1).gameObject.SetActive(false); // remove controller on phones
        }


        // Reparenting comes before positioning, and the position is set in world space, so the
        // offsets are world units.
        WispPanel.transform.parent = transform.parent;
        WispPanel.transform.position = new Vector3( transform.position.x + WispOffsetX, transform.position.y + WispOffsetY, WispPanel.transform.position.z);        
    }

    public void DeActivateWisp()
    {
        if(!dontDeactivateWhisp){
            WispPanel.gameObject.SetActive(false);
        }
    }
}
