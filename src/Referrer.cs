/*
 * Holds an immutable referrer with an id and description; ToString returns the description for
 * display.
 */
namespace Dalritor
{
	public partial class DialogPatient
	{
		private class Referrer
		{
			public int Id { get; }
			public string Description { get; }

			public Referrer(int id, string description)
			{
				Id = id;
				Description = description;
			}

			public override string ToString()
			{
				return Description;
			}
		}
	}
}
