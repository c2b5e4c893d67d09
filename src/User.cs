/*
 * Holds an immutable user id and name; ToString returns the name for display.
 */
namespace Dalritor
{
	public partial class DialogPatient
	{
		private class User
		{
			public int Id { get; }
			public string Name { get; }

			public User(int id, string name)
			{
				Id = id;
				Name = name;
			}

			public override string ToString()
			{
				return Name;
			}
		}
	}
}
