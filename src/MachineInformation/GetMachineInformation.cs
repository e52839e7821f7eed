/*
 * Collects machine details (a MAC address, an IP address, environment and registry facts, an
 * Ethernet adapter name and memory sizes) using WMI, DNS, Environment, the registry and the Visual
 * Basic ComputerInfo class. The methods share no state and can be called in any order. The network
 * and general methods log failures through LogFile.WriteLog with the Error severity name and
 * return empty or partial results. The memory methods let exceptions reach the caller and format
 * byte counts through formatBytes.
 */
using System;
using System.Net.NetworkInformation;
using System.Net;
using System.Management;
using System.Collections;
using System.Diagnostics;
using Microsoft.Win32;
using Microsoft.VisualBasic.Devices;
using Microsoft.VisualBasic;

namespace MachineInformation
{
    public static class GetMachineInformation
    {
        #region " Methods "

        #region ListGetMacAddressAndMachineName

        /// <summary>
        /// Returns only the MAC address of the first adapter configuration whose IPEnabled is true;
        /// no machine name is added despite the method name.
        /// </summary>
        public static String sListGetMacAddressAndMachineName()
        {
            String strMacAddress = String.Empty;
            try
            {
                ManagementClass managementAdapterconfig = new ManagementClass("Win32_NetworkAdapterConfiguration");

                ManagementObjectCollection collectionMAC = managementAdapterconfig.GetInstances();
                foreach (ManagementObject objMac in collectionMAC)
                {
                    // The empty check keeps the first match, so later IP-enabled adapters are
                    // skipped even though the loop continues to dispose every object.
                    if ((strMacAddress == String.Empty) && ((bool)objMac["IPEnabled"] == true))
                        strMacAddress = objMac["MacAddress"].ToString();
                    objMac.Dispose();

                }
            }
            catch (Exception exception)
            {
                // On failure, whatever MAC was found before the exception is returned, or an empty
                // string if none was.
                Logger_Handdler.LogFile.WriteLog(Logger_Handdler.ErrorCode.WriteLoggerFile.Error.ToString(), "Get Machine Information", exception.Message, exception.StackTrace);
            }
            return strMacAddress;
        }

        #endregion

        #region ArrListGetIpAddress

        public static ArrayList ArrListGetIpAddress()
        {
            ArrayList arrIpAddress = new ArrayList();
            try
            {
                IPHostEntry _IPHostEntry = default(IPHostEntry);

                _IPHostEntry = Dns.GetHostByName(Dns.GetHostName());

                // Only the first entry of the host's address list is kept, so the list holds at
                // most one address and is empty if the lookup fails.
                arrIpAddress = new ArrayList { _IPHostEntry.AddressList[0].ToString() };
            }
            catch (Exception exception)
            {
                Logger_Handdler.LogFile.WriteLog(Logger_Handdler.ErrorCode.WriteLoggerFile.Error.ToString(), "ArrListGetIpAddress", exception.Message, exception.StackTrace);
            }
            return arrIpAddress;
        }

        #endregion

        #region ArrGeneralMachineInformation

        public static ArrayList ArrGeneralMachineInformation()
        {
            // Callers read this list by position: 0 system directory, 1 machine name, 2 working
            // set, 3 OS version, 4 runtime version, 5 user name, 6 domain, then 7 processor name.
            ArrayList arrInfomationComputer = new ArrayList();
            try
            {
                arrInfomationComputer.Add(Environment.SystemDirectory);
                arrInfomationComputer.Add(System.Environment.MachineName);
                arrInfomationComputer.Add(Environment.WorkingSet.ToString());
                arrInfomationComputer.Add(System.Environment.OSVersion.ToString());
                arrInfomationComputer.Add(System.Environment.Version.ToString());
                arrInfomationComputer.Add(System.Environment.UserName);
                arrInfomationComputer.Add(System.Environment.UserDomainName);

                var _rk = Registry.LocalMachine;
                _rk = _rk.OpenSubKey("HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0");

                // The processor entry is added only when the registry key exists, so the list may
                // have seven items instead of eight.
                if (_rk != null) arrInfomationComputer.Add(_rk.GetValue("ProcessorNameString"));
                _rk?.Close();
            }
            catch (Exception exception)
            {
                Logger_Handdler.LogFile.WriteLog(Logger_Handdler.ErrorCode.WriteLoggerFile.Error.ToString(), "ArrGeneralMachineInformation", exception.Message, exception.StackTrace);
            }
            return arrInfomationComputer;
        }
        #endregion

        #region GetNetworkCardName

        public static string GetNetworkCardName()
        {
            try
            {
                var value = String.Empty;
                var searcher = new ManagementObjectSearcher("select * from Win32_NetworkAdapter Where AdapterType='Ethernet 802.3'");

                foreach (ManagementObject wmi in searcher.Get())
                {
                    // Each match overwrites the previous value, so the name of the last Ethernet
                    // 802.3 adapter is returned, or an empty string if none matched.
                    value = wmi["Name"].ToString();
                }
                return value;
            }
            catch (Exception exception)
            {
                Logger_Handdler.LogFile.WriteLog(Logger_Handdler.ErrorCode.WriteLoggerFile.Error.ToString(), "GetNetworkCardName", exception.Message, exception.StackTrace);
                return String.Empty;
            }

        }

        #endregion

        #region GetTotalPhysicalMemory

        public static string GetTotalPhysicalMemory()
        {
            try
            {
                // The ulong is converted to float for formatBytes, so very large sizes lose
                // low-order precision.
                ulong memory = new ComputerInfo().TotalPhysicalMemory;

                return formatBytes(memory);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region GetTotalVirtualMemory

        public static string GetTotalVirtualMemory()
        {
            try
            {
                ulong memory = new ComputerInfo().TotalVirtualMemory;

                return formatBytes(memory);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region formatBytes

        /// <summary>
        /// Divides by 1024 until the value is below 1024 and picks the matching suffix; for
        /// example, 3221225472 bytes gives 3145728, 3072 and then 3, leaving i at 3, so the result
        /// is "3.00 GB".
        /// </summary>
        private static string formatBytes(float bytes)
        {
            try
            {
                string[] Suffix = new string[] { "B", "KB", "MB", "GB", "TB" };
                int i;
                double dblSByte = 0;
                const int byteConversion = 1024;

                for (i = 0; bytes / byteConversion >= 1; i++, bytes /= byteConversion)
                {
                    // dblSByte stays 0 when the input is under 1024, so such values print as "0.00
                    // B".
                    dblSByte = bytes / byteConversion;
                }

                return String.Format("{0:0.00} {1}", dblSByte, Suffix[i]);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        #endregion

        #endregion
    }
}
