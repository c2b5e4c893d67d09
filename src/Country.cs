/*
 * Holds an immutable country record with an id, display name and default flag; ToString returns
 * the name so the object displays as text.
 */
namespace Dalritor
{
	public partial class DialogPatient
	{
		private class Country
		{
			public int Id { get; }
			public string Name { get; }
			public bool Default { get; }

			public Country(int id, string name, bool isDefault)
			{
				Id = id;
				Name = name;
				Default = isDefault;
			}

			public override string ToString()
			{
				return Name;
			}
		}
	}
}
