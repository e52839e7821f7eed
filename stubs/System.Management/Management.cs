// Stand-in for WMI (System.Management), which Mono does not implement. It answers the two network
// adapter classes that GetMachineInformation asks for from this machine's network interfaces.
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObject : Dictionary<string, object>, IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : List<ManagementObject>
    {
    }

    public class ManagementClass
    {
        private readonly string className;

        public ManagementClass(string path)
        {
            className = path;
        }

        /// <summary>
        /// One object for each network interface but the loopback, which WMI does not list.
        /// </summary>
        public ManagementObjectCollection GetInstances()
        {
            if (className != "Win32_NetworkAdapterConfiguration" && className != "Win32_NetworkAdapter")
                throw new NotSupportedException("Invalid class " + className);
            var instances = new ManagementObjectCollection();
            foreach (var nic in NetworkInterface.GetAllNetworkInterfaces().Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback))
                instances.Add(new ManagementObject
                {
                    { "IPEnabled", nic.GetIPProperties().UnicastAddresses.Count > 0 },
                    { "MacAddress", String.Join(":", nic.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2"))) },
                    { "Name", nic.Description },
                    { "AdapterType", nic.NetworkInterfaceType == NetworkInterfaceType.Ethernet ? "Ethernet 802.3" : nic.NetworkInterfaceType.ToString() }
                });
            return instances;
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly Match query;

        /// <summary>
        /// Takes the one form of query that is asked: select * from CLASS where PROPERTY='VALUE'.
        /// </summary>
        public ManagementObjectSearcher(string queryString)
        {
            query = Regex.Match(queryString, @"^select \* from (\w+) where (\w+)='([^']*)'$", RegexOptions.IgnoreCase);
            if (!query.Success) throw new NotSupportedException("Unsupported query " + queryString);
        }

        public ManagementObjectCollection Get()
        {
            var found = new ManagementObjectCollection();
            found.AddRange(new ManagementClass(query.Groups[1].Value).GetInstances()
                .Where(wmi => wmi[query.Groups[2].Value].ToString() == query.Groups[3].Value));
            return found;
        }
    }
}
