using UnityEngine;
using System.Collections.Generic;

public class IllusionObject : MonoBehaviour {

	// um objeto encantado: os materiais dele, cada um com o alpha que tinha no inicio
	[System.Serializable]
	public class EnchantedObject {
		public List<EnchantedMaterial> enchantedMaterialList = new List<EnchantedMaterial>();

		[System.Serializable]
		public class EnchantedMaterial {
			public Material material;
			public float startAlpha;

			public EnchantedMaterial(Material m) {
				material = m;
				startAlpha = m.color.a;
			}

			public void setAlpha(float alpha) {
				material.color = new Color(material.color.r, material.color.g, material.color.b, alpha);
			}
		}
	}
}
