/*
 * Plain record of one column's definition: data type, nullability as a string, and optional
 * length, precision and scale.
 */
namespace Galralor.SqlUpdateScriptGenerator {
	internal class TableColumn {
		public string? TABLE_NAME;
		public string? TABLE_SCHEMA;
		public string? COLUMN_NAME;
		public string? DATA_TYPE;
		public string? IS_NULLABLE;
		public int? CHARACTER_MAXIMUM_LENGTH;
		public int? NUMERIC_PRECISION;
		public int? NUMERIC_SCALE;
	}
}
