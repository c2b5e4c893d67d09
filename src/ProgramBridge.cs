/*
 * Holds a name, type and settings string that are set once in the constructor; the private setters
 * block changes from outside the class.
 */
namespace Dalritor
{
	public partial class DialogPatient
	{
		private class ProgramBridge
		{
			public string Name { get; private set; }
			public string Type { get; private set; }
			public string Settings { get; private set; }

			public ProgramBridge(string name, string type, string settings)
			{
				Name = name;
				Type = type;
				Settings = settings;
			}
		}
	}
}
