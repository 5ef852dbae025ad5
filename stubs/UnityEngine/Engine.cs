// Stand-in for Unity's Time, Debug and HideInInspector.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		/// <summary>
		/// Unity logs a warning entry; this prints with a prefix.
		/// </summary>
		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
