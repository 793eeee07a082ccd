// Stand-in for Unity's Resources: DataDir/Resources/PATH with any extension; .txt, .xml and .bytes give a
// TextAsset, anything else a blank object of the asked type with that name (missing art is a blank placeholder).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			string full = Path.Combine(Engine.DataDir, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f).FirstOrDefault();
			if (file == null) return null;
			string name = Path.GetFileNameWithoutExtension(file);
			string ext = Path.GetExtension(file).ToLowerInvariant();
			if ((ext == ".txt" || ext == ".xml" || ext == ".bytes") && type.IsAssignableFrom(typeof(TextAsset)))
				return new TextAsset(name, File.ReadAllText(file));
			Type made = type == typeof(Object) || type.IsAbstract ? typeof(Object) : type;
			if (made == typeof(Object) && ext == ".mat") made = typeof(Material); // an untyped load gives the asset as it is
			if (made == typeof(GameObject)) return null;
			var blank = (Object)Activator.CreateInstance(made, true);
			blank.name = name;
			return blank;
		}

		public static void UnloadUnusedAssets() { }
	}

	public class TextAsset : Object
	{
		readonly string contents;

		internal TextAsset(string name, string text)
		{
			this.name = name;
			contents = text;
		}

		public string text { get { return contents; } }

		// As in Unity: a TextAsset's ToString is its text.
		public override string ToString() { return contents; }
	}
}
