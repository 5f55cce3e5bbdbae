using System;

namespace log4net
{
	/// <summary>
	/// Build informational constants
	/// </summary>
	public sealed class AssemblyInfo
	{
		/// <summary>
		/// The version of the log4net assembly.
		/// </summary>
		public const string Version = "1.2.13";

		/// <summary>
		/// The targeted framework of the log4net assembly.
		/// </summary>
		public const string TargetFramework = ".NET Framework";

		/// <summary>
		/// The version information of the target framework for the log4net assembly.
		/// </summary>
		public static readonly decimal TargetFrameworkVersion = 4.0m;


		/// <summary>
		/// Flag indicating at compile time whether to use the ClientProfile 
		/// subset of the .NET framework.
		/// </summary>
		public const bool ClientProfile = false;

		/// <summary>
		/// Gets the version and build information of this log4net assembly.
		/// </summary>
		public static string Info
		{
			get
			{
				return string.Format(
				"Apache log4net version {0} compiled for {1}{2} {3}", Version, TargetFramework, "", TargetFrameworkVersion);
			}
		}
	}
}
