using System;

namespace Renvitix
{
	/// <summary>
	/// Makes the transport that TransactionClient posts through. Proxy settings are handed to the
	/// transport afterwards by SetProxy.
	/// </summary>
	internal class HttpRequestFactory
	{
		internal static HttpRequest CreateInstance(ConnectionType connectionType, string host, int port, string path, bool useProxy)
		{
			return new OpenSSLHttpRequest(connectionType, host, port, path);
		}
	}
}
