// Stand-in for Unity's colliders, renderer bounds and Physics.Raycast. A capsule is taken as an
// upright cylinder of its radius and height around its transform's position.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;

		public float height = 2;

		/// <summary>The distance along the ray to the capsule's side; false when the ray misses it or starts inside it.</summary>
		internal bool Intersect(Ray ray, out float distance)
		{
			distance = 0;
			Vector3 center = transform.position;
			float ox = ray.origin.x - center.x, oz = ray.origin.z - center.z;
			float dx = ray.direction.x, dz = ray.direction.z;
			float a = dx * dx + dz * dz;
			float b = ox * dx + oz * dz;
			float c = ox * ox + oz * oz - radius * radius;
			if (c <= 0 || a == 0 || b * b - a * c < 0)
			{
				return false;
			}
			distance = (-b - (float)Math.Sqrt(b * b - a * c)) / a;
			float y = ray.origin.y + ray.direction.y * distance;
			return distance >= 0 && Math.Abs(y - center.y) <= height / 2;
		}
	}

	public class SkinnedMeshRenderer : Component
	{
		public Bounds bounds = new Bounds { extents = new Vector3(0.5f, 1, 0.5f) };
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>The nearest capsule of an active GameObject that the ray meets, skipping the masked layers.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (GameObject go in Scene.objects)
			{
				CapsuleCollider capsule = go.GetComponent<CapsuleCollider>();
				float distance;
				if (capsule != null && go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0
					&& capsule.Intersect(ray, out distance) && distance <= nearest)
				{
					nearest = distance;
					hitInfo.collider = capsule;
				}
			}
			return hitInfo.collider != null;
		}
	}
}
