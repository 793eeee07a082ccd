using UnityEngine;
using System.Collections;

public static class CoroutineUtil
{
	//espera em tempo real, entao corre mesmo com o Time.timeScale em 0
	public static IEnumerator WaitForRealSeconds(float seconds)
	{
		float start = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup < start + seconds)
		{
			yield return null;
		}
	}
}
