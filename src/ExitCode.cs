/*
 * Outcome codes: zero for success and a distinct nonzero value for each failure kind.
 */
namespace Galralor.SqlUpdateScriptGenerator {
	internal enum ExitCode {
		Success = 0,
		MissingArguments = 1,
		SqlConnectionError = 2,
		IOError = 4,
	}
}
