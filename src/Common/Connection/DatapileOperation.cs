/*
 * Declares the datapile operation kinds and the contract for opening a transaction that looks up,
 * inserts or ensures rows by schema, table and column dictionary, then commits.
 */
using System.Collections.Generic;

namespace Common.Connection
{
	public enum DatapileOperation {
		INSERT, LOOKUP, ENSURE
	}
	
	public interface IDatapile {
		IDatapileTransaction transaction();
	}
	
	public interface IDatapileTransaction {
		DatapileIdRef lookup( string schema, string table, Dictionary<string, object> dictionary );
		DatapileIdRef insert( string schema, string table, Dictionary<string, object> dictionary );
		DatapileIdRef ensure( string schema, string table, Dictionary<string, object> dictionary );
		void commit();
	}
}
