// Stand-in for Unity's Standard Assets image effects (BloomAndLensFlares, Vignetting, Fisheye): camera
// post-effects. Nothing is drawn here; they keep the settings the game reads and sets.
using UnityEngine;

public class BloomAndLensFlares : MonoBehaviour
{
	public float bloomThreshhold;
}

public class Vignetting : MonoBehaviour
{
	public float intensity;
	public float blur;
	public float blurSpread;
	public float chromaticAberration;
}

public class Fisheye : MonoBehaviour
{
	public float strengthX;
	public float strengthY;
}
