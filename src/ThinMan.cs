/*
 * Grows the object in X and Z along an animation curve once DoThin is called. The size is the
 * curve value at the elapsed fraction of totalGrowTime times finalSize, and the Y scale is always
 * zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThinMan : MonoBehaviour {

    public AnimationCurve curve;

    public Material thinMan256;
    public Material thinMan512;
    public Material thinMan1024;
    public Material thinMan2048;
    public List<float> intervals;

    public float startSize = 1;
    public float finalSize = 50;
    public float currSize;
    public bool startGrow;
    public float totalGrowTime = 5;
    public float startGrowTime;
    public float currTimePercentage;

    public float cross1, cross2, cross3;

	void Start () 
    {
        // ClampForever holds the last key's value after the fraction passes 1, so the size stays
        // fixed there.
        curve.postWrapMode = WrapMode.ClampForever;
	}
	
	void Update () 
    {
        transform.localScale = new Vector3(currSize, 0, currSize);

        if (startGrow)
        {
            currTimePercentage = (Time.time - startGrowTime) / totalGrowTime;
            currSize = curve.Evaluate(currTimePercentage) * finalSize;
        }
	}

    void DoThin()
    {
        startGrow = true;
        startGrowTime = Time.time;
    }
}
