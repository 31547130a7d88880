/*
 * An empty component with no fields or methods to configure.
 */
using UnityEngine;

[System.Serializable]
public class BackgroundTiles : MonoBehaviour
{
	
}
