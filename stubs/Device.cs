// Stand-in for the Windows runtime's device information: Windows.System.Profile.AnalyticsInfo,
// Windows.Security.ExchangeActiveSyncProvisioning.EasClientDeviceInformation and
// Windows.Networking.Connectivity.NetworkInformation, answered from this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using Windows.Networking;

namespace Windows.System.Profile
{
	public static class AnalyticsInfo
	{
		public static AnalyticsVersionInfo VersionInfo { get; } = new AnalyticsVersionInfo();
	}

	public sealed class AnalyticsVersionInfo
	{
		public string DeviceFamily => RuntimeInformation.OSDescription;

		/// <summary>
		/// This OS's version, its four 16-bit fields packed from high to low bits into one 64-bit
		/// number, as a decimal string.
		/// </summary>
		public string DeviceFamilyVersion
		{
			get
			{
				var version = Environment.OSVersion.Version;
				ulong packed = 0;
				foreach (var part in new[] { version.Major, version.Minor, version.Build, version.Revision })
				{
					packed = (packed << 16) | (ushort)Math.Max(part, 0);
				}
				return packed.ToString();
			}
		}
	}
}

namespace Windows.Security.ExchangeActiveSyncProvisioning
{
	public sealed class EasClientDeviceInformation
	{
		public string SystemManufacturer { get; } = Read("/sys/class/dmi/id/sys_vendor");
		public string SystemProductName { get; } = Read("/sys/class/dmi/id/product_name");
		public Guid Id { get; } = Guid.TryParse(Read("/etc/machine-id"), out var id) ? id : Guid.Empty;
		public string FriendlyName { get; } = Environment.MachineName;

		static string Read(string path)
		{
			try
			{
				return File.ReadAllText(path).Trim();
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				return "";
			}
		}
	}
}

namespace Windows.Networking
{
	public sealed class HostName
	{
		internal HostName(string displayName)
		{
			DisplayName = displayName;
		}

		public string DisplayName { get; }
	}
}

namespace Windows.Networking.Connectivity
{
	public static class NetworkInformation
	{
		/// <summary>
		/// This machine's host name, then each of its IP addresses.
		/// </summary>
		public static IReadOnlyList<HostName> GetHostNames()
		{
			var addresses = NetworkInterface.GetAllNetworkInterfaces()
				.SelectMany(nic => nic.GetIPProperties().UnicastAddresses)
				.Select(unicast => new HostName(unicast.Address.ToString()));
			return new[] { new HostName(global::System.Net.Dns.GetHostName()) }.Concat(addresses).ToList();
		}
	}
}
