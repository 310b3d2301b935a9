// Stand-in for Xamarin.Essentials' Connectivity: the phone's connections are this machine's
// network interfaces that are up.
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace Xamarin.Essentials
{
    public enum ConnectionProfile { Unknown, Bluetooth, Cellular, Ethernet, WiFi }

    public static class Connectivity
    {
        /// <summary>
        /// Only WiFi, Ethernet or Unknown come out here, never Bluetooth or Cellular, unlike a
        /// phone under Xamarin.Essentials, which reports those as well.
        /// </summary>
        public static IEnumerable<ConnectionProfile> ConnectionProfiles =>
            NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ? ConnectionProfile.WiFi
                    : n.NetworkInterfaceType == NetworkInterfaceType.Ethernet ? ConnectionProfile.Ethernet
                    : ConnectionProfile.Unknown)
                .Distinct()
                .ToList();
    }
}
