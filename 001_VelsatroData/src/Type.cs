/*
 * Enumerations for supported database engines and SQL statement kinds.
 */
using System.Windows.Forms;

namespace Velsatro.Data
{
	public enum DatabaseEngineType
	{
		/// <summary>
		/// Explicit numbers fix each engine's underlying integer value.
		/// </summary>
		FoxPro = 0,
		MSAccess = 1,
		MySQL = 2,
		SQL = 3
	}

	public enum SqlStatementType
	{
		Delete,
		Insert,
		Select,
		Update,
		Other
	}
}
