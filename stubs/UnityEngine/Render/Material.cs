// Stand-in for Unity's Material: a shader and its named properties (colors, floats, textures), kept in dictionaries.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		// The properties that were set; the Player may fill these as the Inspector does.
		internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
		internal Dictionary<string, float> floats = new Dictionary<string, float>();
		internal Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Shader shaderUsed;

		internal Material() { }

		// A copy of another material: what Unity makes when a renderer's material is first read.
		internal Material(Material source)
		{
			name = source.name + " (Instance)";
			shaderUsed = source.shaderUsed;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Shader shader
		{
			get
			{
				if (shaderUsed == null) shaderUsed = new Shader { name = "Diffuse" };
				return shaderUsed;
			}
			set { shaderUsed = value; }
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { Texture t; return textures.TryGetValue("_MainTex", out t) ? t : null; }
			set { SetTexture("_MainTex", value); }
		}

		// An unset _Color is white, as in Unity's shaders; any other unset color is clear black.
		public Color GetColor(string propertyName)
		{
			Color c;
			if (colors.TryGetValue(propertyName, out c)) return c;
			return propertyName == "_Color" ? Color.white : new Color(0f, 0f, 0f, 0f);
		}

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		public float GetFloat(string propertyName)
		{
			float f;
			return floats.TryGetValue(propertyName, out f) ? f : 0f;
		}

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }

		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

		public bool HasProperty(string propertyName)
		{
			return propertyName == "_Color" || propertyName == "_MainTex" || colors.ContainsKey(propertyName)
				|| floats.ContainsKey(propertyName) || textures.ContainsKey(propertyName);
		}
	}
}
