/*
 * On wake, shows the UnityNvidia object and hides the UnityLogo object.
 */
using UnityEngine;

[System.Serializable]
public class MadeWithUnity : MonoBehaviour
{

	public GameObject UnityLogo;
	public GameObject UnityNvidia;
	public virtual void  Awake (){
		UnityNvidia.SetActive(true);
		UnityLogo.SetActive(false);
	}
}
