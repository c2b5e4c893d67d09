/*
 * Holds an immutable patient type with an id, description and default flag; ToString returns the
 * description so the object displays as that text.
 */
namespace Dalritor
{
	public partial class DialogPatient
	{
		private class PatientType
		{
			public int Id { get; }
			public string Description { get; }
			public bool Default { get; }

			public PatientType(int id, string description, bool isDefault)
			{
				Id = id;
				Description = description;
				Default = isDefault;
			}

			public override string ToString()
			{
				return Description;
			}
		}
	}
}
