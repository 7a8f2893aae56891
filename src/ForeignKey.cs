/*
 * Plain record of one foreign-key column link: source and referenced table and column, with update
 * and delete actions as strings.
 */
namespace Galralor.SqlUpdateScriptGenerator {
	internal class ForeignKey {
		public string? FK_NAME;
		public string? SCHEMA_NAME;
		public string? TABLE_NAME;
		public string? COLUMN_NAME;
		public string? REFERENCED_TABLE_NAME;
		public string? REFERENCED_COLUMN_NAME;
		public string? UPDATE_CASCADE_ACTION;
		public string? DELETE_CASCADE_ACTION;
	}
}
