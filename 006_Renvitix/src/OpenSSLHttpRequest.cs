using System;
using System.Runtime.InteropServices;
using System.Net;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Web;

namespace Renvitix
{
	/// <summary>
	/// This class implements an SSL connection to execute a transaction request using
	/// OpenSSL library.
	/// 
	/// It is implemented in terms of IHttpConnect interface, which is a wrapper
	/// around various OpenSSL functions.
	/// </summary>
	class OpenSSLHttpRequest : HttpRequest
	{
        private const BindingFlags NON_PUBLIC_INSTANCE_BINDING = BindingFlags.NonPublic |
                                                                 BindingFlags.Instance;

		// Whether the current architecture is 64-bit or 32-bit.
		private static bool Is64Bit()
		{
			// IntPtr is 8 bytes in a 64-bit process and 4 in a 32-bit one, so this reports the
			// process bitness, not the machine's.
			return (IntPtr.Size == 8);
		}

		// Wrapper around OpenSSL functions.  The wrapper class
		// is different in 64-bit version and 32-bit version.
		static private IHttpConnect _httpConnect;

		// Statically initialize wrapper class.
		static OpenSSLHttpRequest()
		{
			// The wrapper must match the process bitness; it is chosen once, and every instance
			// shares it.
			if (Is64Bit())
			{
				_httpConnect = new HttpConnect64();
			}
			else
			{
				_httpConnect = new HttpConnect32();
			}
		}


		// Connection type, http or https.
		private ConnectionType connectionType;

		// The gateway URL the request is executing against.
		private string host;
		private int    port;
		private string path;
		
		// Proxy info.  The proxy is used when proxyServer is neither null nor empty;
		// proxyUserName and proxyPassword are passed as credentials to the proxy.
		private bool   useProxy;
		private string proxyServer;
		private int    proxyPort;
		private string proxyUserName;
		private string proxyPassword;

		/// <summary>
		/// Construct so that we'll be sending a request to the gateway.
		/// </summary>
		/// <param name="connectionType">secure or not</param>
		/// <param name="host">web server name</param>
		/// <param name="port">web server port</param>
		/// <param name="path">path part of the URL</param>
		public OpenSSLHttpRequest(ConnectionType connectionType, string host, int port, string path)
		{			
			this.connectionType = connectionType;
			this.host = host;
			this.port = port;
			this.path = path;
		}

		/// <summary>
		/// Set proxy so that we can use proxy to go to the gateway.
		/// </summary>
		public void SetProxy(string proxyServer, int proxyPort, string proxyUserName, string proxyPassword)
		{
			this.proxyServer    = proxyServer;
			this.proxyPort      = proxyPort;
			this.proxyUserName  = proxyUserName;
			this.proxyPassword  = proxyPassword;
			// Once set, useProxy is never cleared here, so a later call with a null or empty
			// server still leaves the proxy in use, with the new values.
			if (!string.Equals(proxyServer, null) && !string.Equals(proxyServer, String.Empty))
			{
				useProxy = true;
			}
		}

        /// <summary>
        /// Send the request.  If the request fails for any reason, a WebException will be thrown.
        /// </summary>
		/// <param name="timeout">connection timeout in milliseconds</param>
		/// <param name="content">content of the request</param>
		/// <returns>response content</returns>
		public string Post(int timeout, string content)
		{
			string proxyUrl;
			// A configured proxy takes precedence; the system proxy is consulted only when none
			// was set.
			if (useProxy)
			{
				// User has specified proxy, use it.
				proxyUrl = TransactionClient.GetUrl(ConnectionType.HTTP, proxyServer, proxyPort, "");
                // The proxy URL is always built as plain HTTP, whatever the gateway connection
                // type.
                return PostThroughProxy(proxyUrl, timeout, content);
			}
			else
			{
				// No proxy specified. Ask System whether there is any proxy.
				proxyUrl = GetSystemProxyUrl();
				if (proxyUrl == null)
				{
					// No proxy available at all.  Try to connect directly.
					return PostDirectly(timeout, content);
				}
				else
				{
                    return PostThroughProxy(proxyUrl, timeout, content);
				}
			}
		}

		/// <summary>
		/// Ask the current .NET environment what the system proxy is.  Return null
		/// if there is no system proxy.
		/// </summary>
        private string GetSystemProxyUrl()
        {
			string serverUrl = TransactionClient.GetUrl(connectionType, host, port, path);
            WebRequest wr         = WebRequest.Create(serverUrl);
            IWebProxy systemProxy = wr.Proxy;
            Uri       requestUri  = new Uri(serverUrl);
            // GetProxy returns the request URI itself when the system would bypass the proxy for
            // this destination.
            Uri       proxyUri    = systemProxy.GetProxy(requestUri);

            if (Configuration.Debug)
            {
                Console.WriteLine("System proxy URI:" + proxyUri);
            }
            
            // An equal URI means a direct connection, signalled to Post by null.
            if (proxyUri.Equals(requestUri))
            {
                return null;
            }
            else
            {
                return proxyUri.ToString();
            }
        }

		/// <summary>
		/// Connect proxy (either config proxy or system proxy) and do the request.
		/// Return the response string if successful, otherwise throw WebException.
		/// </summary>
		private string PostThroughProxy(string proxyUrl, int timeout, string content)
        {
			Stream stream = ConnectProxy(proxyUrl);
			return PostToStream(timeout, content, stream);
        }

		/// <summary>
		/// Connect the gateway directly and do the request.
		/// Return the response string if successful, otherwise throw WebException.
		/// </summary>
		private string PostDirectly(int timeout, string content)
		{
			IntPtr handle = _httpConnect.CreateRequest();
			// On failure throwErrorMessage frees the handle and throws, so no code below runs with
			// a freed handle.
			if (!_httpConnect.Connect(handle, host, port, timeout))
			{
				throwErrorMessage(handle);
			}
			return DoPost(handle, content);
		}

        /// <summary>
		/// Given an established socket connection represented by "stream",
		/// generate a SSL connection on top of it and do the post transaction
		/// request.
		/// 
		/// This method first uses reflection to get the raw socket fd inside
		/// the given stream, then use it to generate a SSL connection.
		/// 
		/// The socket is reached through non-public members as follows:
		/// 
		/// conn = stream.Connection;
		/// netStream = conn.NetworkStream (or a field of NetworkStream type);
		/// socket = netStream.Socket;
		/// handle = socket.Handle;
		/// </summary>
		private string PostToStream(int timeout, string content, Stream stream)
		{
			// Get the socket fd contained in the stream.
			IntPtr socketFd = GetSocketFd(stream);

			// Create an ssl structure on top of the socket. 
			IntPtr handle = _httpConnect.CreateRequest();
			// The host name is passed with the socket, while the port is already fixed by the
			// tunnel through the proxy.
			if (!_httpConnect.ConnectOnSocket(handle, socketFd, host, timeout))
			{
				throwErrorMessage(handle);
			}
			
			return DoPost(handle, content);
		}

        /// <summary>
		/// Do the request on the given ssl structure using the given content.
		/// Return response string if successful, throw WebException if anything
		/// goes wrong.
		/// </summary>
		private string DoPost(IntPtr handle, string content)
		{
			// A zero pointer means the native post failed and its error text is held on the
			// handle.
			IntPtr resPtr = _httpConnect.Post(handle, path, content);
			if (resPtr == IntPtr.Zero)
			{
				throwErrorMessage(handle);
			}
			// The response is copied into a managed string before the handle is freed, because the
			// native buffer may belong to it.
			string res = Marshal.PtrToStringAnsi(resPtr);

			// A failed disconnect throws even though a response was already read, so that response
			// is discarded.
			if (!_httpConnect.Disconnect(handle))
			{
				throwErrorMessage(handle);
			}

			// Reached only on success; every failure path frees the handle in throwErrorMessage
			// instead.
			_httpConnect.FreeRequest(handle);

			return ProcessResponse(res);
		}

		/// <summary>
		/// Connect the particular proxy specified by proxyUrl.
		/// Return a stream representing the established socket connection.
		/// </summary>
		private Stream ConnectProxy(string proxyUrl)
		{
			// The CONNECT request opens a tunnel through the proxy; the SSL session is later built
			// on its raw socket.
			WebRequest wr = CreateProxyWebRequest();
            wr.Proxy      = CreateWebProxy(proxyUrl);
			WebResponse response = wr.GetResponse();
			return response.GetResponseStream();
		}

		/// <summary>
		/// Create a WebRequest object that only makes connect to remote server (it doesn't
		/// send request and go into request/response dialog).
		/// </summary>
		private WebRequest CreateProxyWebRequest()
		{
			// Built as HTTP because the WebRequest carries only the CONNECT; the encryption is
			// added natively afterwards.
			String uri = TransactionClient.GetUrl(ConnectionType.HTTP, host, port, path);
            WebRequest wrq = HttpWebRequest.Create(uri);
            // CONNECT asks the proxy only to open a TCP tunnel to host:port.
            wrq.Method = "CONNECT";
            return wrq;
		}

		/// <summary>
		/// Create WebProxy (the class used by WebRequest to specify a proxy for
		/// the connection) with the proxy credentials.
		/// </summary>
		/// <param name="proxyUrl">URL of the proxy</param>
		/// <returns>A WebProxy object which represents the proxy specified by the URL.</returns>
		private WebProxy CreateWebProxy(string proxyUrl)
		{
			WebProxy wp = new WebProxy(proxyUrl);
			NetworkCredential cr = 
				new NetworkCredential(proxyUserName, proxyPassword);
			wp.Credentials = cr;
			return wp;
		}

		/// <summary>
		/// Get the raw socket fd contained in the given net stream object.
		/// </summary>
		private IntPtr GetSocketFd(Stream stream)
		{
			Object connection = GetConnectionFromStream(stream);
			// If no NetworkStream is found this is null and the next line throws.
			NetworkStream networkStream = GetNetworkStreamFromConnection(connection);

			// Get socket member property
            Type type = networkStream.GetType();
            // Socket is a non-public property of NetworkStream, reached through reflection.
            PropertyInfo pi = type.GetProperty("Socket", 
				NON_PUBLIC_INSTANCE_BINDING);
            Socket socket = (Socket) pi.GetValue(networkStream,null);
            return socket.Handle;
		}

		/// <summary>
		/// Get the Connection object contained in a given net stream object using
		/// reflection.  The property containing the connection is not public, so
		/// we have to use reflection.
		/// </summary>
		private static Object GetConnectionFromStream(Stream stream)
		{
			// The member names read here are non-public framework details and can differ between
			// framework versions.
			Type streamType = stream.GetType();
			
			// Find out property which contains the connection.
			PropertyInfo pi = streamType.GetProperty("Connection",
				NON_PUBLIC_INSTANCE_BINDING);

			// Descend into the connection object.
			return pi.GetValue(stream, null);
		}

		/// <summary>
		/// Get the Net Stream object contained in a given Connection object.
		/// 
		/// Note:
		/// We first try a simple method to find the net stream property by
		/// matching its name (NetworkStream).  If this fails, we search the
		/// fields of the connection type and its base types for one whose type
		/// is the NetworkStream class.
		/// </summary>
		private static NetworkStream GetNetworkStreamFromConnection(Object connection)
		{
			Type connType = connection.GetType();

			// Simple method to find net stream property.
			PropertyInfo pi = GetNetworkStreamPropertySimple(connType);
			// A named property is tried first; a field of NetworkStream type is the fallback.
			if (pi != null)
			{
				if (Configuration.Debug)
                {
                    Console.WriteLine("Found NetworkStream in properties.");
                }
				// Most likely case in current .NET framework.
				return (NetworkStream) pi.GetValue(connection, null);
			}
			
			// Search the fields for the net stream.
			FieldInfo fi = GetNetworkStreamField(connType);
			if (fi != null)
			{
				if (Configuration.Debug)
                {
                    Console.WriteLine("Found NetworkStream in fields.");
                }
				return (NetworkStream) fi.GetValue(connection);
			}
			
			// Null means neither lookup matched; GetSocketFd does not check for it.
			return null;
		}

		/// <summary>
		/// Simple method to find net stream property in a Connection object
		/// (cf. GetNetworkStreamFromConnection).
		/// </summary>
		private static PropertyInfo GetNetworkStreamPropertySimple(Type connType)
		{
			return connType.GetProperty("NetworkStream", NON_PUBLIC_INSTANCE_BINDING);
		}

		/// <summary>
		/// Find a non-public property of NetworkStream type in a Connection
		/// object type.
		/// </summary>
		private static PropertyInfo GetNetworkStreamProperty(Type connType)
		{
			PropertyInfo[] props = connType.GetProperties(NON_PUBLIC_INSTANCE_BINDING);
			foreach (PropertyInfo prop in props)
			{
				if (prop.PropertyType.Equals(typeof(NetworkStream)))
				{
					return prop;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Find a non-public field of NetworkStream type in a Connection object
		/// type or its base types (cf. GetNetworkStreamFromConnection).
		/// </summary>
		private static FieldInfo GetNetworkStreamField(Type type)
		{
			// Loop up inheritance hierarchy.
			while (!type.Equals(typeof(Object)))
			{
				FieldInfo fi = GetNetworkStreamFieldFromType(type);
				if (fi != null)
				{
					return fi;
				}

				// Move to the base type.
				type = type.BaseType;
			}

			return null;
		}
		
		/// <summary>
		/// Given a class type, search for net stream field inside it, return it
		/// if it is found, otherwise return null.
		/// </summary>
		private static FieldInfo GetNetworkStreamFieldFromType(Type type)
		{
			FieldInfo[] fields = type.GetFields(NON_PUBLIC_INSTANCE_BINDING);
			foreach (FieldInfo field in fields)
			{
				// Matches the exact type only; a field declared as a subclass of NetworkStream is
				// not found.
				if (field.FieldType.Equals(typeof(NetworkStream)))
				{
					return field;
				}
			}
			return null;
		}

		/// <summary>
		/// Generate a WebException containing error string indicated by the given
		/// sslHandle.
		/// </summary>
		private static void throwErrorMessage(IntPtr handle)
		{
			IntPtr errPtr = _httpConnect.GetErrorString(handle);
			// The error text is read before FreeRequest, since it comes from the handle being
			// freed.
			string err = Marshal.PtrToStringAnsi(errPtr);
			_httpConnect.FreeRequest(handle);
			throw new WebException(err);
		}

        /// <summary>
        /// Remove any leading garbage in the response content, so that it won't
        /// influence following processing.
        /// </summary>
        private static string ProcessResponse(string response)
        {
            // Everything before the first "response_code" is dropped. For example
            // "xx\r\nresponse_code=1" becomes "response_code=1".
            int pos = response.IndexOf("response_code");
            if (pos < 0)
            {
                // A response without "response_code" is treated as a failure.
                throw new WebException("Invalid response");
            }
            else
            {
                return response.Substring(pos);
            }
        }
	}
}
