using UnityEngine;
using System.Collections;

public static class GameObjectHelper
{
	//faz o papel do antigo SetActiveRecursively: liga ou desliga o objeto e todos os filhos
	public static void SetActiveRecursively(GameObject go, bool state)
	{
		go.SetActive(state);
		foreach(Transform child in go.transform)
		{
			SetActiveRecursively(child.gameObject, state);
		}
	}
}
