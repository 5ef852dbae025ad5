// Stand-in for Unity's Transform: a world position, a facing, a parent and children.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();

		Transform parentTransform;

		public Vector3 position;

		/// <summary>
		/// Settable in Unity; here only LookAt changes it.
		/// </summary>
		public Vector3 forward { get; private set; } = new Vector3(0, 0, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.magnitude > 0)
			{
				forward = direction.normalized;
			}
		}
	}
}
