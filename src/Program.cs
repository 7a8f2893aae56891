/*
 * Reads table, column, primary key and index metadata from two SQL Server databases and writes a
 * T-SQL script that adds to the second whatever tables, columns and indexes exist only in the
 * first. Main reads both databases with ReadTables and passes the two dictionaries to
 * GenerateScript, which calls Definition for each missing column. Tables are matched by name
 * alone, not schema.
 */
namespace Galralor.SqlUpdateScriptGenerator {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using Dapper;
	using Microsoft.Data.SqlClient;

	internal static class Program {
		private static int Main(string[] args) {
			// Arguments after the third are ignored, but an empty one still fails this check.
			if (args.Length < 3 || args.Any(string.IsNullOrEmpty)) {
				Console.Error.WriteLine("Usage: SqlUpdateScriptGenerator SOURCE TARGET OUTPUT");
				return (int)ExitCode.MissingArguments;
			}
			try {
				File.WriteAllText(args[2], GenerateScript(ReadTables(args[0]), ReadTables(args[1])));
				return (int)ExitCode.Success;
			} catch (Exception exception) {
				Console.Error.WriteLine(exception.Message);
				// Any failure that is not an IO or access error is reported as a SQL connection
				// error.
				return (int)(exception is IOException or UnauthorizedAccessException ? ExitCode.IOError : ExitCode.SqlConnectionError);
			}
		}

		private static Dictionary<string, Table> ReadTables(string connectionString) {
			var tables = new Dictionary<string, Table>();
			using var connection = new SqlConnection(connectionString);
			// Ordering by ordinal position fills each table's Columns in declared order.
			foreach (var column in connection.Query<TableColumn>("SELECT c.* FROM INFORMATION_SCHEMA.COLUMNS c JOIN sys.tables t ON t.name = c.TABLE_NAME ORDER BY ORDINAL_POSITION")) {
				// Tables sharing a name across schemas collapse into one entry, keeping the first
				// schema seen.
				tables.TryAdd(column.TABLE_NAME!, new Table { Name = column.TABLE_NAME, Schema = column.TABLE_SCHEMA });
				tables[column.TABLE_NAME!].Columns.Add(column.COLUMN_NAME!, column);
			}
			// The first pass collects primary key columns and the second collects other index
			// columns, each in key order.
			foreach (var primaryKey in new[] { true, false }) {
				foreach (var index in connection.Query<ColumnIndex>("SELECT OBJECT_NAME(i.object_id) TABLE_NAME, COL_NAME(i.object_id, column_id) COLUMN_NAME, name INDEX_NAME, is_unique IS_UNIQUE, IIF(type = 2, 1, 0) IS_NONCLUSTERED FROM sys.indexes i JOIN sys.index_columns c ON c.object_id = i.object_id AND c.index_id = i.index_id WHERE OBJECTPROPERTY(i.object_id, 'IsUserTable') = 1 AND key_ordinal > 0 AND is_primary_key = @primaryKey ORDER BY key_ordinal", new { primaryKey })) {
					if (primaryKey) {
						tables[index.TABLE_NAME!].PrimaryKeys.Add(index.COLUMN_NAME!);
					} else {
						tables[index.TABLE_NAME!].Indices.Add(index);
					}
				}
			}
			return tables;
		}

		private static string GenerateScript(Dictionary<string, Table> source, Dictionary<string, Table> target) {
			var script = "";
			foreach (var table in source.Values) {
				var name = $"[{table.Schema}].[{table.Name}]";
				target.TryGetValue(table.Name!, out var targetTable);
				// Lazy, so it is re-run by Any and Join; for a new table targetTable is null and
				// every column passes.
				var columns = table.Columns.Values.Where(column => targetTable?.Columns.ContainsKey(column.COLUMN_NAME!) != true).Select(Definition);
				if (targetTable == null) {
					// For keys Id and Code this appends ", PRIMARY KEY ([Id], [Code])".
					script += $"CREATE TABLE {name} ({string.Join(", ", columns)}{(table.PrimaryKeys.Count > 0 ? $", PRIMARY KEY ([{string.Join("], [", table.PrimaryKeys)}])" : "")});\n";
				} else if (columns.Any()) {
					script += $"ALTER TABLE {name} ADD {string.Join(", ", columns)};\n";
				}
				// One row per index column is grouped by index name; an index is emitted only if
				// the target table has no index with that name.
				foreach (var index in table.Indices.GroupBy(column => column.INDEX_NAME).Where(index => targetTable?.Indices.Any(column => column.INDEX_NAME == index.Key) != true)) {
					script += $"CREATE {(index.First().IS_UNIQUE ? "UNIQUE " : "")}{(index.First().IS_NONCLUSTERED ? "NON" : "")}CLUSTERED INDEX [{index.Key}] ON {name} ([{string.Join("], [", index.Select(column => column.COLUMN_NAME))}]);\n";
				}
			}
			return script;
		}

		private static string Definition(TableColumn column) {
			// A length of -1 turns nvarchar into nvarchar(max); decimal with precision 18 and
			// scale 2 becomes decimal(18, 2).
			var size = column.DATA_TYPE is "decimal" or "numeric" ? $"({column.NUMERIC_PRECISION}, {column.NUMERIC_SCALE})"
				: column.DATA_TYPE!.EndsWith("char") || column.DATA_TYPE.EndsWith("binary") ? $"({column.CHARACTER_MAXIMUM_LENGTH})".Replace("-1", "max")
				: "";
			return $"[{column.COLUMN_NAME}] {column.DATA_TYPE}{size} {(column.IS_NULLABLE == "YES" ? "" : "NOT ")}NULL";
		}
	}
}
