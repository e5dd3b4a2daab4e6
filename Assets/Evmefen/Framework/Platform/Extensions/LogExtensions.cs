/*
 * Logging helpers that prefix each message with the runtime class name of the object.
 */
using UnityEngine;

namespace Evmefen.Framework.Platform.Extensions
{
	public static class LogExtensions
	{
		public static string GetClassName(this object obj)
		{
			return obj.GetType().Name;
		}

		public static void LogError(this object obj, object message)
		{
			// The prefix is the runtime type, so a subclass logs under its own name, for example
			// "Table: message".
			Debug.LogError(obj.GetClassName() + ": " + message);
		}

		public static void LogErrorFormat(this object obj, string format, params object[] args)
		{
			obj.LogError(string.Format(format, args));
		}

		public static void LogWarn(this object obj, object message)
		{
			Debug.LogWarning(obj.GetClassName() + ": " + message);
		}
	}
}
