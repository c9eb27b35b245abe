using System;
using System.Reflection;

namespace Renvitix
{
	/// <summary>
	/// The PlugInfo object contains information on the plug-in version, API version, etc.
	/// It can be used to provide information in standardized messages to the Gateway,
	/// or for displaying version information.
	/// </summary>
	public class PlugInfo
	{
		private static string VERSION_TEXT;
		/// <summary>
		/// Reported as ProtocolVersion, fixed for this build.
		/// </summary>
		private static string PROT_VERSION = "14";
		
		// Maximum length of the version text.
		private const int MAX_VERSION_TEXT_LENGTH_IN_METRICS_DB = 64;

		private static bool Is64Bit()
		{
			return (IntPtr.Size == 8);
		}

		/// <summary>
		/// Return CPU architecture (32-bit or 64-bit) as a string.
		/// </summary>
		private static string GetCpuArch()
		{
			return Is64Bit() ? "x64" : "x86";
		}

		static PlugInfo()
		{
			string assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			Version dotNetVersion = System.Environment.Version;

			VERSION_TEXT = ".NET Plug " + assemblyVersion +
						   "(" + GetCpuArch() + 
						   ", .NET " + dotNetVersion.ToString() + ")";
		}

		/// <summary>Returns the version of this api.</summary>
		public static string VersionID
		{
			get { return VERSION_TEXT; }
		}

		/// <summary>Returns the protocol version of this api.</summary>
		public static string ProtocolVersion
		{
			get { return PROT_VERSION; }
		}
	}
}
