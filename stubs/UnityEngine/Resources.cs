// Stands in for Unity here: Resources and the assets that it loads, with only the members that the
// game's scripts call. Art and fonts are named placeholders; a TextAsset gets its file's text.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		// The file Resources/<path>.<any extension>, or null where there is none.
		public static T Load<T>(string path) where T : Object
		{
			string folder = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(folder)) {
				return null;
			}
			string file = Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal)
				.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
			return file == null ? null : Asset<T>(file);
		}

		// One asset per file of the folder, in name order.
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string folder = Path.Combine(Root, path);
			if (!Directory.Exists(folder)) {
				return new T[0];
			}
			return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal).Select(Asset<T>).ToArray();
		}

		static T Asset<T>(string file) where T : Object
		{
			T asset = (T)Activator.CreateInstance(typeof(T));
			asset.name = Path.GetFileNameWithoutExtension(file);
			if (asset is TextAsset text) {
				text.text = File.ReadAllText(file);
			}
			return asset;
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
	}

	public class Font : Object
	{
		public Material material = new Material();
	}

	public class AudioClip : Object
	{
	}

	public class AnimationClip : Object
	{
		public float length;
	}
}
