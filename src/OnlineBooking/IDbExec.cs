/*
 * Minimal SQL execution contract with named parameters: Insert returns a long, Execute an int,
 * Scalar a single object.
 */
using System.Collections.Generic;

namespace Dalritor.OnlineBooking {
	public interface IDbExec {
		long Insert(string sql,IDictionary<string,object> parameters);
		int Execute(string sql,IDictionary<string,object> parameters);
		object Scalar(string sql,IDictionary<string,object> parameters);
	}
}
