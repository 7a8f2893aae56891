/*
 * Plain record of one column's place in an index, with uniqueness and nonclustered flags.
 */
namespace Galralor.SqlUpdateScriptGenerator {
	internal class ColumnIndex {
		public string? TABLE_SCHEMA;
		public string? TABLE_NAME;
		public string? COLUMN_NAME;
		public string? INDEX_NAME;
		public bool IS_UNIQUE;
		public bool IS_NONCLUSTERED;
	}
}
