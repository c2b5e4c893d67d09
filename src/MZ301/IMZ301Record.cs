namespace Dalritor.MZ301
{
	/// <summary>
	/// One fixed-width MZ301 record; ToString gives its 310-character line.
	/// </summary>
	public interface IMZ301Record
	{
		string ToString();
	}
}
