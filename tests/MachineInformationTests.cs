/*
 * Checks the log writer and the machine-information calls against this machine. The log test reads
 * back the day's file. The information test checks the shape of each value rather than exact
 * values. The byte-format test reaches a private method through reflection.
 */
using System;
using System.IO;
using System.Reflection;
using MachineInformation;
using Xunit;

namespace Tests
{
    public class MachineInformationTests
    {
        [Fact]
        public void WriteLogAppendsTheEntryToTheDaysFile()
        {
            // A fresh GUID lets the assertion find this call's entry and not an entry an earlier
            // run appended to the same day's file.
            string message = Guid.NewGuid().ToString();
            Logger_Handdler.LogFile.WriteLog("Error", "Title", message, "Trace");
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", DateTime.Now.ToString("yyyy-MM-dd") + ".log");
            Assert.Contains("Error Title: " + message, File.ReadAllText(file));
        }

        [Fact]
        public void EachCallGivesThisMachinesValue()
        {
            // Six uppercase hex pairs joined by colons, the form the ManagementClass in
            // System.Management builds.
            Assert.Matches("^([0-9A-F]{2}:){5}[0-9A-F]{2}$", GetMachineInformation.sListGetMacAddressAndMachineName());
            Assert.Single(GetMachineInformation.ArrListGetIpAddress());
            var general = GetMachineInformation.ArrGeneralMachineInformation();
            Assert.InRange(general.Count, 7, 8);
            Assert.Equal(Environment.MachineName, general[1]);
            Assert.NotEmpty(GetMachineInformation.GetNetworkCardName());
            Assert.Matches(@"^\d+\.\d\d [KMGT]?B$", GetMachineInformation.GetTotalPhysicalMemory());
            Assert.Matches(@"^\d+\.\d\d [KMGT]?B$", GetMachineInformation.GetTotalVirtualMemory());
        }

        [Fact]
        public void FormatBytesMovesUpOneSuffixForEachDivision()
        {
            // formatBytes is private and static, so it is reached through reflection with a null
            // target.
            var formatBytes = typeof(GetMachineInformation).GetMethod("formatBytes", BindingFlags.NonPublic | BindingFlags.Static);
            // 3221225472 is 3 × 1024³, so three divisions by 1024 reach GB. 140737488355328 is 128
            // × 1024⁴, so four divisions reach TB.
            Assert.Equal("3.00 GB", formatBytes.Invoke(null, new object[] { 3221225472f }));
            Assert.Equal("128.00 TB", formatBytes.Invoke(null, new object[] { 140737488355328f }));
        }
    }
}
