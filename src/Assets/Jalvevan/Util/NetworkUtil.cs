/*
 * Scans the host's network interfaces to report a local address or a rough connection kind.
 * Interfaces that are loopback or not up are skipped. Both methods walk every interface and
 * overwrite their result on each match, so the last matching interface or address in enumeration
 * order wins. Nothing is cached, so every call scans again.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Jalvevan.Store.DataModel;
using UnityEngine;

namespace Assets.Jalvevan.Util
{
	public class NetworkUtil
	{
		/// <summary>
		/// Returns the last IPv6 unicast address found by default, or the last IPv4 one when isIPV4
		/// is true. Returns null when no up, non-loopback interface has an address of that family.
		/// </summary>
		public static string GetLocalIp(bool isIPV4 = false)
		{
			string localIp = null;
			foreach (var item in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (item.OperationalStatus == OperationalStatus.Up && item.NetworkInterfaceType != NetworkInterfaceType.Loopback)
				{
					foreach (var ipAddress in item.GetIPProperties().UnicastAddresses)
					{
						if (isIPV4 && ipAddress.Address.AddressFamily == AddressFamily.InterNetwork)
						{
							localIp = ipAddress.Address.ToString();
						}
						else if (!isIPV4 && ipAddress.Address.AddressFamily == AddressFamily.InterNetworkV6)
						{
							localIp = ipAddress.Address.ToString();
						}
					}
				}
			}
			return localIp;
		}

		/// <summary>
		/// Ethernet, DSL and ISDN interface types map to Ethernet, and 802.11 maps to Wifi. Any
		/// other type keeps the value already found, so Unknown remains only if no up interface
		/// matched. With wired and wireless both up, the later interface decides.
		/// </summary>
		public static NetworkConnectionType.ConnectionType GetConnectionType()
		{
			NetworkConnectionType.ConnectionType connectionType = NetworkConnectionType.ConnectionType.Unknown;
			foreach (var item in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (item.OperationalStatus == OperationalStatus.Up && item.NetworkInterfaceType != NetworkInterfaceType.Loopback)
				{
					switch (item.NetworkInterfaceType)
					{
					case NetworkInterfaceType.Ethernet:
					case NetworkInterfaceType.FastEthernetFx:
					case NetworkInterfaceType.FastEthernetT:
					case NetworkInterfaceType.GigabitEthernet:
					case NetworkInterfaceType.Ethernet3Megabit:
					case NetworkInterfaceType.MultiRateSymmetricDsl:
					case NetworkInterfaceType.SymmetricDsl:
					case NetworkInterfaceType.AsymmetricDsl:
					case NetworkInterfaceType.RateAdaptDsl:
					case NetworkInterfaceType.VeryHighSpeedDsl:
					case NetworkInterfaceType.BasicIsdn:
					case NetworkInterfaceType.PrimaryIsdn:
					case NetworkInterfaceType.Isdn:
						connectionType = NetworkConnectionType.ConnectionType.Ethernet;
						break;
					case NetworkInterfaceType.Wireless80211:
						connectionType = NetworkConnectionType.ConnectionType.Wifi;
						break;
					default:
						break;
					}
				}
			}
			return connectionType;
		}
	}
}
