/*
 * Fakes depth by shifting an object vertically according to its z distance from the object named
 * Krat. Start caches Krat, detects a PackedSprite and records the starting y, then launches
 * CoUpdate. Every 0.1 s, CoUpdate recomputes the offset while the object is within 60 units of
 * Krat in x and 30 in z. With a sprite, the offset goes into the sprite's y offset; otherwise the
 * transform moves to yStartLevel plus the offset. The gizmo marks the point shifted by xOffset and
 * zOffset.
 */
using UnityEngine;
using System.Collections;

public class ZOffsetControl : MonoBehaviour {
    private Transform krat;
	#region fields
	/// <summary>
	/// Divisor that scales the z distance into a y offset.
	/// </summary>
	float maxCamDist = 18;
	public float zOffset = 0;
	public float xOffset = 0;
	[System.NonSerialized]
	public bool hasSprite = false;
	PackedSprite packedSprite;
	[System.NonSerialized]
	public float yStartLevel = 0; //using a different value to start Y level, compared to the sprite
	/// <summary>
	/// With Krat at z 10, the object at z 0 and zOffset 0: (10 − 1.5 − 0) / 18 ≈ 0.47.
	/// </summary>
	float currentYOffset = 0;
	#endregion
	
	#region unity hooks
	// Use this for initialization
	void Start () {
        krat = GameObject.Find("Krat").transform;
		packedSprite = GetComponent<PackedSprite>();
		if(packedSprite != null)
		{	
			hasSprite = true;
		}
		yStartLevel = transform.position.y;
        // Disabling the component does not stop this coroutine; only deactivating or destroying
        // the GameObject does.
        StartCoroutine(CoUpdate());
	}
	
	
    private IEnumerator CoUpdate()
    {
        while (true)
        {
            // Bounds are exclusive; outside them the last applied offset is kept.
            if (transform.position.x < krat.transform.position.x + 60) //optimisation
            {
                if (transform.position.x > krat.transform.position.x - 60)
                {
                    if (transform.position.z < krat.transform.position.z + 30)
                    {
                        if (transform.position.z > krat.transform.position.z - 30)
                        {
                            //calculate offset
                            currentYOffset = (krat.position.z - 1.5f - (transform.position.z + zOffset)) / maxCamDist;
                            
                                //then apply offset to sprite
                            if (hasSprite)
                            {
                                // The sprite path scales the offset by 1.01 and leaves the
                                // transform untouched.
                                packedSprite.offset.y = currentYOffset * 1.01f;
                            }
                            else //offset the model
                            {
                                // Built from yStartLevel rather than the current y, so repeated
                                // ticks do not accumulate.
                                transform.position = new Vector3(transform.position.x, yStartLevel + currentYOffset, transform.position.z);
                            }
                        }
                    }
                }
            }

            yield return new WaitForSeconds(0.1f);
        }
    }
	
	void OnDrawGizmos () 
	{
		if(enabled)
		{
			// Green marks an enabled component and gray a disabled one.
			drawOffsetPoint(Color.green);
		}
		else 
		{
			drawOffsetPoint(Color.gray);
		}
	}
	
	void drawOffsetPoint (Color drawColor)
	{
		Gizmos.color = drawColor;
		Gizmos.DrawSphere(new Vector3(
			transform.position.x + xOffset,
			transform.position.y,
			transform.position.z + zOffset
			), 0.1f);	
	}
	#endregion
}
