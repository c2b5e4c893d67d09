/*
 * Holds an immutable insurer record with an id, Uzovi value and name; ToString returns the name
 * for display.
 */
namespace Dalritor
{
	public partial class DialogPatient
	{
		private class Insurer
		{
			public int Id { get; }
			public int Uzovi { get; }
			public string Name { get; }

			public Insurer(int id, int uzovi, string name)
			{
				Id = id;
				Uzovi = uzovi;
				Name = name;
			}

			public override string ToString()
			{
				return Name;
			}
		}
	}
}
