/*
 * Contract for posting text with a timeout and getting the reply string, plus setting a proxy with
 * credentials.
 */
using System;

namespace Renvitix
{
	internal interface HttpRequest
	{
		void SetProxy(String proxyServer, int proxyPort, String proxyUserName, String proxyPassword);
		String Post(int timeout, String content);
	}
}
