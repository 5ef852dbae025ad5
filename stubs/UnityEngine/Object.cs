// Stand-in for Unity's UnityEngine.Object: a name, Destroy, Instantiate and the "alive" test.
namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		internal virtual bool IsDestroyed { get { return destroyed; } }

		/// <summary>Not null and not destroyed, as Unity's objects test.</summary>
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.IsDestroyed;
		}

		/// <summary>A GameObject and its children leave the scene; OnDestroy of their behaviours is called.</summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null || go.destroyed)
			{
				return;
			}
			go.destroyed = true;
			Scene.objects.Remove(go);
			go.transform.parent = null;
			foreach (Transform child in go.transform.children.ToArray())
			{
				Destroy(child.gameObject);
			}
			foreach (Component component in go.components)
			{
				Scene.Call(component, "OnDestroy");
			}
		}

		/// <summary>A copy of the GameObject, its components and its children, put into the scene.</summary>
		public static GameObject Instantiate(GameObject original)
		{
			return Clone(original, null);
		}

		static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.SetActive(original.activeSelf);
			copy.transform.position = original.transform.position;
			copy.transform.parent = parent;
			foreach (Component component in original.components)
			{
				if (!(component is Transform))
				{
					Component clone = component.Clone();
					clone.gameObject = copy;
					copy.components.Add(clone);
				}
			}
			foreach (Transform child in original.transform.children)
			{
				Clone(child.gameObject, copy.transform);
			}
			return copy;
		}
	}
}
