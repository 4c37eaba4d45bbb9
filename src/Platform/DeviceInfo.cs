/*
 * Gathers details about the running device and app into an AboutFacade that the shared code gets
 * through the Xamarin.Forms dependency service. The OS version is unpacked from the packed number
 * that AnalyticsInfo reports. Manufacturer, model, id and friendly name come from
 * EasClientDeviceInformation, and the IP address is picked from the network host names. Program
 * and registration fields come from literals and App statics.
 */
using System;
using AssetDeskMobilePlus.Interfaces;
using System.Collections.Generic;
using Windows.Security.ExchangeActiveSyncProvisioning;
 using Windows.Networking.Connectivity;
using Windows.Networking;
using AssetDeskMobilePlus.Facades;
using System.Net;
using System.Linq;
using Xamarin.Forms;
using AssetDeskMobilePlus.UWP.Platform;
using Windows.System.Profile;

[assembly: Dependency(typeof(DeviceInfo))]

namespace AssetDeskMobilePlus.UWP.Platform
{
	public sealed class DeviceInfo : IDeviceInfo
    {

        public AboutFacade GetDeviceInfo()
        {
            
            var deviceFamily = AnalyticsInfo.VersionInfo.DeviceFamily;
            // DeviceFamilyVersion is a decimal string holding one 64-bit number made of four
            // 16-bit fields, so it must parse as UInt64.
            var deviceFamilyVersion = UInt64.Parse(AnalyticsInfo.VersionInfo.DeviceFamilyVersion);
            var v1 = (deviceFamilyVersion & 0xFFFF000000000000L) >> 48;
            var v2 = (deviceFamilyVersion & 0x0000FFFF00000000L) >> 32;
            var v3 = (deviceFamilyVersion & 0x00000000FFFF0000L) >> 16;
            var v4 = deviceFamilyVersion & 0x000000000000FFFFL;
            var osVersion = String.Format("{0}.{1}.{2}.{3}", v1, v2, v3, v4);
            EasClientDeviceInformation info = new EasClientDeviceInformation();
            List<string> hostNames = new List<string>();
            // Every host name is collected, but only the last numeric address is used below.
            foreach (var hostName in NetworkInformation.GetHostNames())
            {
                hostNames.Add(hostName.DisplayName);
            }
            // Only the names that are numeric addresses are parsed, and the address is left empty
            // when there is none, as on a device with no network.
            IPAddress lastAddress = hostNames.Select(name => IPAddress.TryParse(name, out var address) ? address : null).LastOrDefault(address => address != null);
            var IP = lastAddress?.ToString() ?? "";
            // ProgramName and Version are fixed literals, while the registration fields are read
            // from App at call time.
            return new AboutFacade()
            {
                ProgramName = "Asset.Desk Mobile+",
                URLOData = App.ODATAURL,
                Version = "3.2.1.2",
                CompanyRegisteredFor = App.CURRENTCOMPANY,
                NameRegisteredFor = App.CURRENTCUSTOMER,
                Manufacturer = info.SystemManufacturer,
                Model = info.SystemProductName,
                UUID = info.Id.ToString(),
                OperatingSystem = deviceFamily + " " + osVersion,
                DeviceName = info.FriendlyName,
                IPAddress = IP
            };

        }
	}
}
