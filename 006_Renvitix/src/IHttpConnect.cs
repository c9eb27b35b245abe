/*
 * Drives an HTTP connection through opaque IntPtr handles: CreateRequest yields the handle that
 * every other method takes, and Post and GetErrorString return pointers, not managed strings.
 */
using System;

namespace Renvitix
{
	public interface IHttpConnect
	{
		IntPtr CreateRequest();
		bool Connect(IntPtr handle, string server, int port, int timeout);
		bool ConnectOnSocket(IntPtr handle, IntPtr socket, string server, int timeout);
		IntPtr Post(IntPtr handle, string path, string content);
		bool Disconnect(IntPtr handle);
		IntPtr GetErrorString(IntPtr handle);
		void FreeRequest(IntPtr handle);
	}
}
