// Stand-in for Unity's Resources and TextAsset. Text assets are the files under Resources/ beside
// the binaries; the game's art is missing, so a model is a blank placeholder named after its path.
using System;
using System.IO;
using UnityEngine.AI;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(GameObject))
			{
				return PlaceholderModel(path) as T;
			}
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string folder = Path.GetDirectoryName(file);
			string[] found = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(file) + ".*") : new string[0];
			if (found.Length == 0)
			{
				return null;
			}
			return new TextAsset { name = path, text = File.ReadAllText(found[0]) } as T;
		}

		/// <summary>A model with a CapsuleCollider, a NavMeshAgent, an Animator and a skinned mesh child.</summary>
		static GameObject PlaceholderModel(string path)
		{
			GameObject model = new GameObject(path, false);
			model.AddComponent<CapsuleCollider>();
			model.AddComponent<NavMeshAgent>();
			model.AddComponent<Animator>();
			GameObject mesh = new GameObject("Mesh", false);
			mesh.AddComponent<SkinnedMeshRenderer>();
			mesh.transform.parent = model.transform;
			return model;
		}
	}
}
