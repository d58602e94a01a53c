/*
 * Builds two machine identities, one from the processor and one from the disk or system, by
 * reading text files on Unix and querying WMI classes elsewhere.
 */
using System;
using System.IO;
using System.Management;

namespace Helper
{
    /// <summary>
    /// Identities of the computer that runs the program. They never throw: an identity that can't
    /// be read is empty.
    /// </summary>
    public static class HWInfo
    {
        public static string CPUID()
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // Both values come from one file and are joined with no separator; a missing key
                // contributes "", so the other value may come back alone.
                return readLinuxValue("/proc/cpuinfo", "vendor_id") + readLinuxValue("/proc/cpuinfo", "model name");
            }
            return readWmi("Win32_Processor", "ProcessorId");
        }

        public static string HDDID()
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // A null key makes readLinuxValue return the file's first line, trimmed.
                return readLinuxValue("/etc/machine-id", null);
            }
            return readWmi("Win32_DiskDrive", "SerialNumber");
        }

        private static string readLinuxValue(string sFile, string sKey)
        {
            try
            {
                foreach (string sLine in File.ReadAllLines(sFile))
                {
                    if (sKey == null)
                        return sLine.Trim();
                    // Splits at the first colon only, so a value containing colons stays whole;
                    // "model name\t: x" trims to the key "model name" and the value "x".
                    string[] saParts = sLine.Split(new char[] { ':' }, 2);
                    if (saParts.Length == 2 && saParts[0].Trim() == sKey)
                        return saParts[1].Trim();
                }
            }
            catch (Exception) { }
            return "";
        }

        private static string readWmi(string sClass, string sProperty)
        {
            try
            {
                using (ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT " + sProperty + " FROM " + sClass))
                {
                    // The first instance with a non-null value wins, so only one of several
                    // processors or drives is read, in WMI's order.
                    foreach (ManagementObject mo in mos.Get())
                    {
                        object oValue = mo[sProperty];
                        if (oValue != null)
                            return oValue.ToString().Trim();
                    }
                }
            }
            catch (Exception) { }
            return "";
        }
    }
}
