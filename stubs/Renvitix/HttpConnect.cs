// Stand-in for the SDK's native connection library (HttpConnect64 / HttpConnect32): the same
// handle-based calls, done over managed sockets, with TLS (SslStream) when the configured
// connection type is HTTPS. Post returns the gateway's whole reply, status line and headers
// included; OpenSSLHttpRequest keeps what follows "response_code".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace Renvitix
{
	internal class HttpConnect : IHttpConnect
	{
		private class Connection
		{
			public TcpClient Client;
			public Stream Stream;
			public string Server;
			public IntPtr Reply = IntPtr.Zero;
			public IntPtr Error = IntPtr.Zero;
		}

		private static readonly Dictionary<long, Connection> connections = new Dictionary<long, Connection>();
		private static long lastHandle;

		private static Connection Get(IntPtr handle)
		{
			lock (connections)
			{
				return connections[handle.ToInt64()];
			}
		}

		// Keeps the error text on the handle, for GetErrorString.
		private static bool Fail(Connection c, Exception e)
		{
			if (c.Error != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(c.Error);
			}
			c.Error = Marshal.StringToHGlobalAnsi(e.Message);
			return false;
		}

		public IntPtr CreateRequest()
		{
			lock (connections)
			{
				connections[++lastHandle] = new Connection();
				return new IntPtr(lastHandle);
			}
		}

		public bool Connect(IntPtr handle, string server, int port, int timeout)
		{
			Connection c = Get(handle);
			try
			{
				c.Client = new TcpClient();
				c.Client.ReceiveTimeout = timeout;
				c.Client.SendTimeout = timeout;
				if (!c.Client.ConnectAsync(server, port).Wait(timeout))
				{
					throw new TimeoutException("Connection to " + server + ":" + port + " timed out.");
				}
				return Open(c, c.Client.GetStream(), server);
			}
			catch (Exception e)
			{
				return Fail(c, e.GetBaseException());
			}
		}

		public bool ConnectOnSocket(IntPtr handle, IntPtr socket, string server, int timeout)
		{
			Connection c = Get(handle);
			try
			{
				// The tunnel's socket stays owned by the stream it came from.
				return Open(c, new FileStream(new SafeFileHandle(socket, false), FileAccess.ReadWrite), server);
			}
			catch (Exception e)
			{
				return Fail(c, e);
			}
		}

		private static bool Open(Connection c, Stream stream, string server)
		{
			c.Server = server;
			if (Configuration.ConnectionType == ConnectionType.HTTPS)
			{
				SslStream ssl = new SslStream(stream);
				ssl.AuthenticateAsClient(server);
				stream = ssl;
			}
			c.Stream = stream;
			return true;
		}

		public IntPtr Post(IntPtr handle, string path, string content)
		{
			Connection c = Get(handle);
			try
			{
				byte[] body = Encoding.UTF8.GetBytes(content);
				byte[] head = Encoding.ASCII.GetBytes("POST " + path + " HTTP/1.0\r\nHost: " + c.Server +
					"\r\nContent-Type: application/x-www-form-urlencoded\r\nContent-Length: " + body.Length + "\r\n\r\n");
				c.Stream.Write(head, 0, head.Length);
				c.Stream.Write(body, 0, body.Length);
				c.Stream.Flush();
				MemoryStream reply = new MemoryStream();
				c.Stream.CopyTo(reply);
				c.Reply = Marshal.StringToHGlobalAnsi(Encoding.UTF8.GetString(reply.ToArray()));
				return c.Reply;
			}
			catch (Exception e)
			{
				Fail(c, e);
				return IntPtr.Zero;
			}
		}

		public bool Disconnect(IntPtr handle)
		{
			Connection c = Get(handle);
			try
			{
				c.Stream.Close();
				if (c.Client != null)
				{
					c.Client.Close();
				}
				return true;
			}
			catch (Exception e)
			{
				return Fail(c, e);
			}
		}

		public IntPtr GetErrorString(IntPtr handle)
		{
			return Get(handle).Error;
		}

		public void FreeRequest(IntPtr handle)
		{
			Connection c;
			lock (connections)
			{
				c = connections[handle.ToInt64()];
				connections.Remove(handle.ToInt64());
			}
			if (c.Stream != null)
			{
				c.Stream.Dispose();
			}
			if (c.Client != null)
			{
				c.Client.Close();
			}
			// The strings are freed here, so the caller copies them out before freeing the handle.
			Marshal.FreeHGlobal(c.Reply);
			Marshal.FreeHGlobal(c.Error);
		}
	}

	internal class HttpConnect64 : HttpConnect
	{
	}

	internal class HttpConnect32 : HttpConnect
	{
	}
}
