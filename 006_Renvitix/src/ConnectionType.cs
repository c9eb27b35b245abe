namespace Renvitix
{
	/// <summary>
	/// ConnectionType used to determine whether a HTTP or a HTTPS connection is needed.
	/// </summary>
	internal enum ConnectionType
	{
		/// <summary>
		/// Selects the scheme used for the connection.
		/// </summary>
		HTTPS,
		HTTP
	}
}
