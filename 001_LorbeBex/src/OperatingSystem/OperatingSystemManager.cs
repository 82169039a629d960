/*
 * Maps the running system's platform and version numbers to a friendly Windows name. Non-NT
 * platforms and older NT versions count as unsupported.
 */
using System;

namespace LorbeBex.OperatingSystem
{
	public static class OperatingSystemManager
	{
		/// <summary>
		/// Gets the friendly operating system name for the operating system currently running.
		/// </summary>
		/// <returns><see cref="FriendlyOperatingSystemName"/> The friendly operating system name</returns>
		public static FriendlyOperatingSystemName GetFriendlyOperatingSystemName( this global::System.OperatingSystem operatingSystem )
		{
			switch( operatingSystem.Platform )
			{
				case PlatformID.Win32NT:
					Version version = operatingSystem.Version;
					int major;
					switch( major = version.Major )
					{
						case 6:
							int minor;
							// Within major version 6, minor 1 is Windows 7, and minors 2 and 3
							// both map to Windows 8. For example, 6.3 yields Windows8, while 6.0
							// falls through to Unsupported.
							switch( minor = version.Minor )
							{
								case 1 :
									return FriendlyOperatingSystemName.Windows7;
								case 2:
								case 3:
									return FriendlyOperatingSystemName.Windows8;
								default:
									return FriendlyOperatingSystemName.Unsupported;
							}
						case 10:
							return FriendlyOperatingSystemName.Windows10;
						default:
							// A major version above 6 other than 10 is treated as newer but
							// unknown, so it yields Unrecognized rather than Unsupported. For
							// example, 7 gives Unrecognized and 5 gives Unsupported.
							return major > 6 ? FriendlyOperatingSystemName.Unrecognized : FriendlyOperatingSystemName.Unsupported;
					}
				case PlatformID.Win32S:
				case PlatformID.Win32Windows:
				case PlatformID.WinCE:
				case PlatformID.Xbox:
				case PlatformID.MacOSX:
				default :
					return FriendlyOperatingSystemName.Unsupported;
			}
		}
	}
}
