using UnityEngine;
using System.Collections;

public class RescaleKeepingAspect : MonoBehaviour {

	public float finalScaleZ;
	public float scaleTime = 1f;
	public AnimationCurve scaleCurve;

	// lidos pelo ChainControler e pelo BalancaController para acompanharem a escala
	public bool isScaling;
	public float currPercentage;
	public string direction;

	private float startScaleZ;
	private float startTime;

	// Update is called once per frame
	void Update () {
		if(isScaling)
		{
			// so para no frame seguinte ao 100%, para quem acompanha tambem chegar ao fim
			if(currPercentage >= 1f)
			{
				isScaling = false;
			}
			else
			{
				currPercentage = (Time.time - startTime) / scaleTime;
				if(currPercentage > 1f)
					currPercentage = 1f;

				float curve = scaleCurve.Evaluate(currPercentage);
				transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, startScaleZ + (finalScaleZ - startScaleZ) * curve);
			}
		}
	}

	// muda so o z da escala, de onde esta ate finalScaleZ, em scaleTime segundos, pela scaleCurve
	void M_ScaleZ()
	{
		startScaleZ = transform.localScale.z;
		if(finalScaleZ == startScaleZ)
			return;

		if(finalScaleZ > startScaleZ)
			direction = "up";
		else
			direction = "down";

		startTime = Time.time;
		currPercentage = 0f;
		isScaling = true;
	}
}
