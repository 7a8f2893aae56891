/*
 * Mutable model of one table: string-keyed columns and foreign keys, a primary-key name set and
 * index entries.
 */
namespace Galralor.SqlUpdateScriptGenerator {
	using System.Collections.Generic;

	internal class Table {
		/// <summary>
		/// Every collection starts empty rather than null.
		/// </summary>
		public Dictionary<string, TableColumn> Columns = new Dictionary<string, TableColumn>();
		public string? Name;
		public string? Schema;
		public HashSet<string> PrimaryKeys = new HashSet<string>();
		public Dictionary<string, ForeignKey> ForeignKeys = new Dictionary<string, ForeignKey>();
		public List<ColumnIndex> Indices = new List<ColumnIndex>();
	}
}
