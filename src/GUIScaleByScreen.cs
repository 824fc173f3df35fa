using System;
using UnityEngine;

/// <summary>
/// Scales this GUITexture's inset by screen width relative to a 480-pixel reference layout.
/// </summary>
[Serializable()]
public class GUIScaleByScreen : MonoBehaviour {

	public float screenWidth;
	private float ratio;
	private float xx;
	private float yy;
	private float ww;
	private float hh;
	// Use this for initialization
	public  GUIScaleByScreen()
	{
		screenWidth = 480.0f;
	}
	
	public virtual void  Awake () {
		// Height uses the same width ratio so the texture keeps its aspect; e.g. a 960-wide screen
		// doubles every value.
		ratio = Screen.width / screenWidth; //calculate ratio
		xx = guiTexture.pixelInset.x * ratio;	//calculate new x position
		yy = guiTexture.pixelInset.y * ratio;	//calculate new y position
		ww = guiTexture.pixelInset.width * ratio;	//calculate new width
		hh = guiTexture.pixelInset.height * ratio;	//calculate new height
			
		guiTexture.pixelInset = new Rect(xx,yy,ww,hh);	//scale the size of texture according to new value
	}
	// Update is called once per frame
	public virtual void  Update () {
		
	}
}
