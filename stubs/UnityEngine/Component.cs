// Stand-in for Unity's Component, Behaviour, MonoBehaviour and WaitForSeconds.
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		internal override bool IsDestroyed { get { return destroyed || gameObject.destroyed; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		internal virtual Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		internal bool started;

		public virtual bool enabled { get; set; } = true;

		internal override Component Clone()
		{
			Behaviour clone = (Behaviour)base.Clone();
			clone.started = false;
			return clone;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine to its first yield; the frames resume it when its wait is over.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			// Unity returns a Coroutine handle from StartCoroutine; this stub returns nothing.
			Scene.Resume(new Scene.Routine { owner = this, body = routine });
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
