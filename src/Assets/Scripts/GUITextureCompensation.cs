/*
 * Sizes this object's GUITexture from the current screen height so it keeps the same share of the
 * screen at any resolution. Start caches the texture and applies the inspector ratios once. Both
 * public overloads read the cached texture, so they must be called after Start has run.
 */
using UnityEngine;

[RequireComponent (typeof(GUITexture))]
public class GUITextureCompensation : MonoBehaviour {

	GUITexture myGuiTexture;

	public bool compesatePosition;

	public float textureAspectRatio = 1f;
	public float screenRatio = 0.1f;
	public float insetXRatio = 0.1f;
	public float insetYRatio = 0.1f;

	void Start () {
		myGuiTexture = gameObject.guiTexture;
		UpdateGUITexture();
	}

	void UpdateGUITexture()
	{
		float theight = Screen.height * screenRatio;
		float twidth = theight * textureAspectRatio;
		// The offset is a fraction of the space left over after the texture is placed: with an
		// 800x600 screen, screenRatio 0.1, aspect 1 and inset ratios 0.1, the size is 60x60 and
		// the offset is (74, 54).
		float tx = (Screen.width - twidth) * insetXRatio;
		float ty = (Screen.height - theight) * insetYRatio;
		
		if(compesatePosition) {
			myGuiTexture.pixelInset = new Rect( tx , ty , twidth , theight );
		}
		else {
			myGuiTexture.pixelInset = new Rect( myGuiTexture.pixelInset.x , myGuiTexture.pixelInset.y , twidth , theight );
		}
	}

	/// <summary>
	/// Resizes only and keeps whatever inset position the texture already has.
	/// </summary>
	public void UpdateGUITexture( float _textureAspectRatio , float _screenRatio )
	{
		float theight = Screen.height * _screenRatio;
		float twidth = theight * _textureAspectRatio;
		
		myGuiTexture.pixelInset = new Rect( myGuiTexture.pixelInset.x , myGuiTexture.pixelInset.y , twidth , theight );
	}

	public void UpdateGUITexture( float _textureAspectRatio , float _screenRatio , float _insetXRatio , float _insetYRatio )
	{
		float theight = Screen.height * _screenRatio;
		float twidth = theight * _textureAspectRatio;
		float tx = (Screen.width - twidth) * _insetXRatio;
		float ty = (Screen.height - theight) * _insetYRatio;

		myGuiTexture.pixelInset = new Rect( tx , ty , twidth , theight );
	}
}
