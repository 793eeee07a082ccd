using UnityEngine;
using System.Collections;

// Luz pontual que o LightsManager cria sobre guardas, chaves, alvos...; fica presa ao transform do setUp.
public class InvestigateLight : MonoBehaviour 
{
	public void setUp (Transform target)
	{
		LightsManager.InstantiatedPointLight pointLightConfig = new LightsManager.InstantiatedPointLight();
		Light pointLight = gameObject.AddComponent<Light>();
		pointLight.type = LightType.Point;
		pointLight.range = pointLightConfig.rangeValue;
		pointLight.intensity = pointLightConfig.intensityValue;
		transform.position = target.position + Vector3.up * pointLightConfig.height;
		transform.parent = target;
	}
}
