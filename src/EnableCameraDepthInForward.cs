/*
 * Makes the attached camera produce a depth texture at Start, setting Depth mode only when no
 * depth mode is requested yet.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class EnableCameraDepthInForward : MonoBehaviour 
{
	void Start () 
	{
		Set();	
	}
	
	private void Set()
	{
		if (GetComponent<Camera>().depthTextureMode == DepthTextureMode.None)
		{
			GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
		}
	}
}
