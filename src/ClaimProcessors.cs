/*
 * Keeps one process-wide list of claim processors, with at most one instance per concrete type. It
 * finds a processor by name or by full type name, ignoring case, and returns null when none
 * matches.
 */
using System.Collections.Generic;

namespace Dalritor
{
	public static class ClaimProcessors
	{
		public static List<IClaimProcessor> List { get; } = new List<IClaimProcessor>();

		public static void Register<T>() where T : IClaimProcessor, new()
		{
			// Registration is skipped when an instance of exactly type T is already listed. A
			// subclass counts as a different type.
			foreach (var processor in List)
			{
				if (processor.GetType() == typeof(T)) return;
			}

			List.Add(new T());
		}

		public static IClaimProcessor FindProcessorByName(string name)
		{
			foreach (var processor in List)
			{
				if (processor.Name.Equals(name, System.StringComparison.InvariantCultureIgnoreCase))
				{
					return processor;
				}
			}

			return null;
		}

		public static IClaimProcessor FindProcessorByTypeName(string typeName)
		{
			foreach (var processor in List)
			{
				if (processor.GetType().FullName.Equals(typeName, System.StringComparison.InvariantCultureIgnoreCase))
				{
					return processor;
				}
			}

			return null;
		}
	}
}
