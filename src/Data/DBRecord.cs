/*
 * A stored record exposes its integer ID and can save or delete itself.
 */
namespace Dalritor.Data {
	public interface DBRecord {
		int ID { get; }
		void Save();
		void Delete();
	}
}
