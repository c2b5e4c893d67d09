using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace Dalritor {
	public interface IPlugin {
		string Name { get; }
		string Author { get; }
		string Description { get; }
	}

	public interface IService {
		void Start();
		void Stop();
	}

	public interface ITreatment {
		string Name { get; }
		Image Icon { get; }
		bool ApplicableFor(int patientId,int element);
		bool Perform(int patientId,int? patientTreatmentPlanId,int element,bool historical,out int[] patientProcedureIds);
	}

	public delegate void ModuleButtonAction(ModuleButton button);

	/// <summary>
	/// Returns the same type it receives, so filters can be chained.
	/// </summary>
	public delegate T PluginFilterCallback<T>(T value,params object[] args);

	/// <summary>
	/// Same signature as ITreatment.Perform, so a Perform method fits this delegate.
	/// </summary>
	public delegate bool TreatmentAction(int patientId,int? patientTreatmentPlanId,int element,bool historical,out int[] patientProcedureIds);

	/// <summary>
	/// Base of every plugin, and the process-wide registry of plugins, actions and filters.
	/// </summary>
	public abstract class Plugin : IPlugin {
		private static readonly List<Plugin> plugins = new List<Plugin>();
		private static readonly Dictionary<string, List<Action<object[]>>> actions = new Dictionary<string, List<Action<object[]>>>();
		private static readonly Dictionary<string, List<Delegate>> filters = new Dictionary<string, List<Delegate>>();

		public string Name { get; }
		public string Author { get; }
		public string Description { get; }

		/// <summary>
		/// The registered plugins, in the order they were registered.
		/// </summary>
		public static IList<Plugin> Plugins => plugins.AsReadOnly();

		protected Plugin(string name, string author, string description) {
			Name = name;
			Author = author;
			Description = description;
		}

		/// <summary>
		/// Creates the plugin; a type that is already registered is skipped.
		/// </summary>
		public static void Register(Type type) {
			foreach (Plugin plugin in plugins)
				if (plugin.GetType() == type) return;
			plugins.Add((Plugin)Activator.CreateInstance(type));
		}

		/// <summary>
		/// Registers every public non-abstract Plugin type of every assembly (*.dll) in the folder.
		/// A missing folder or an assembly that fails to load is skipped.
		/// </summary>
		public static void LoadFromDirectory(string directory) {
			if (!Directory.Exists(directory)) return;
			foreach (string file in Directory.GetFiles(directory, "*.dll")) {
				try {
					foreach (Type type in Assembly.LoadFrom(file).GetExportedTypes())
						if (typeof(Plugin).IsAssignableFrom(type) && !type.IsAbstract)
							Register(type);
				}
				catch (Exception) { }
			}
		}

		public static void RegisterAction(string name, Action<object[]> callback) {
			if (!actions.TryGetValue(name, out List<Action<object[]>> list))
				actions[name] = list = new List<Action<object[]>>();
			list.Add(callback);
		}

		public static void DoAction(string name, params object[] args) {
			if (!actions.TryGetValue(name, out List<Action<object[]>> list)) return;
			foreach (Action<object[]> callback in list.ToArray())
				callback(args);
		}

		protected void RegisterFilter<T>(string name, PluginFilterCallback<T> callback) {
			if (!filters.TryGetValue(name, out List<Delegate> list))
				filters[name] = list = new List<Delegate>();
			list.Add(callback);
		}

		/// <summary>
		/// Passes the value through every filter registered under the name, in registration order.
		/// </summary>
		public static T ApplyFilters<T>(string name, T value, params object[] args) {
			if (filters.TryGetValue(name, out List<Delegate> list))
				foreach (Delegate callback in list)
					if (callback is PluginFilterCallback<T> filter)
						value = filter(value, args);
			return value;
		}
	}
}
