// Stand-in for Unity's Animator: it keeps the integer parameters the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value)
		{
			integers[name] = value;
		}

		public int GetInteger(string name)
		{
			int value;
			integers.TryGetValue(name, out value);
			return value;
		}

		internal override Component Clone()
		{
			Animator clone = (Animator)base.Clone();
			clone.integers = new Dictionary<string, int>(integers);
			return clone;
		}
	}
}
