// Stand-in for Unity's scene and player loop. Not a Unity API: the host runs the frames itself
// with RunFrame, which does what Unity does each frame for the scripts here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Scene
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wakeAt;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();

		static readonly List<Routine> routines = new List<Routine>();

		static float time;

		/// <summary>The GameObjects in the scene, in the order they were made.</summary>
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }

		/// <summary>
		/// One frame: sets Time.deltaTime, calls Start once and Update on each enabled behaviour of the
		/// active GameObjects (a NavMeshAgent walks in its Update), then resumes the coroutines whose
		/// wait is over.
		/// </summary>
		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component component in go.components.ToArray())
				{
					Behaviour behaviour = component as Behaviour;
					if (behaviour == null || !behaviour.enabled || !go.activeInHierarchy || go.destroyed)
					{
						continue;
					}
					if (!behaviour.started)
					{
						behaviour.started = true;
						Call(behaviour, "Start");
					}
					Call(behaviour, "Update");
				}
			}
			foreach (Routine routine in routines.ToArray())
			{
				if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(routine);
				}
				else if (time >= routine.wakeAt)
				{
					routines.Remove(routine);
					Resume(routine);
				}
			}
		}

		internal static void Resume(Routine routine)
		{
			if (routine.body.MoveNext())
			{
				WaitForSeconds wait = routine.body.Current as WaitForSeconds;
				routine.wakeAt = time + (wait != null ? wait.seconds : 0);
				routines.Add(routine);
			}
		}

		/// <summary>Calls a script's message method (Awake, Start, Update, OnDestroy) if it has one.</summary>
		internal static void Call(Component component, string message)
		{
			for (Type type = component.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null)
				{
					method.Invoke(component, null);
					return;
				}
			}
		}
	}
}
