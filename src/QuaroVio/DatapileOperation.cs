/*
 * The same operation kinds and transaction contract as the Common connection namespace, declared
 * again under the QuaroVio namespace with identical members.
 */
using System.Collections.Generic;

namespace QuaroVio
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
