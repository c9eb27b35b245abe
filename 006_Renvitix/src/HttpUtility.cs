using System;
using System.Text;

namespace Renvitix
{
	/// <summary>
	/// URL encoding for the post strings, handed on to System.Web's HttpUtility.
	/// </summary>
	public class HttpUtility
	{
		public static string UrlEncode(string str)
		{
			return System.Web.HttpUtility.UrlEncode(str);
		}

		public static string UrlEncode(string str, Encoding e)
		{
			return System.Web.HttpUtility.UrlEncode(str, e);
		}

		public static string UrlDecode(string str)
		{
			return System.Web.HttpUtility.UrlDecode(str);
		}
	}
}
