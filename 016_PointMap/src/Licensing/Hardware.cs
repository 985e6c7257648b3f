/*
 * Derives machine fingerprints by MD5-hashing hardware identifiers. GetUniqueHardwareId hashes the
 * joined results of GetMacAddress, GetMotherboardSerial and GetHardDriveSerial and maps each hash
 * byte to a letter, giving 16 letters. Get hashes the first Ethernet adapter's physical address
 * plus every processor ID and formats the hex digest as five dash-separated groups of five.
 */
using System;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace PointMap.Licensing
{
    public class Hardware
    {
        public static string GetUniqueHardwareId()
        {
            // An alphabet of 24 letters.
            char[] alpha = "ABCDEFGHJKLMNPQRSTUVWXYZ".ToCharArray();

            string id = GetMacAddress() + GetMotherboardSerial() + GetHardDriveSerial();

            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            // The returned array is discarded; the digest is read from md5.Hash on the next step.
            md5.ComputeHash(ASCIIEncoding.ASCII.GetBytes(id));

            StringBuilder sb = new StringBuilder();

            // Each of the 16 bytes divided by 24 gives an index from 0 to 10; for example, 200
            // maps to index 8, which is 'J'.
            Array.ForEach(md5.Hash, b => sb.Append(alpha[b / alpha.Length]));

            return sb.ToString();
        }

        public static string Get()
        {
            try
            {
                StringBuilder hardware = new StringBuilder();

                // First throws an InvalidOperationException when there is no Ethernet adapter, and
                // the catch below rethrows it unchanged.
                NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.NetworkInterfaceType.Equals(NetworkInterfaceType.Ethernet)).First();

                hardware.Append(nic.GetPhysicalAddress());

                ManagementClass mbs = new ManagementClass("Win32_Processor");
                ManagementObjectCollection mbsList = mbs.GetInstances();
                // Appends one ProcessorID per processor instance, in enumeration order.
                foreach (ManagementObject mo in mbsList)
                {
                    hardware.Append(mo["ProcessorID"].ToString());
                }

                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                byte[] encryptedHardware = ASCIIEncoding.ASCII.GetBytes(hardware.ToString());
                encryptedHardware = md5.ComputeHash(encryptedHardware);

                string EncHex = "";
                for (int i = 0; i < encryptedHardware.Length; i++)
                {
                    // The 16 bytes become 32 uppercase hex digits.
                    EncHex += encryptedHardware[i].ToString("x2").ToUpper();
                }

                hardware.Clear();
                // Groups start at 0, 4, 9, 14 and 19, so the fifth digit appears in both the first
                // and the second group, and digits after the 24th are not used.
                hardware.Append(EncHex.Substring(0, 5) + "-");
                hardware.Append(EncHex.Substring(4, 5) + "-");
                hardware.Append(EncHex.Substring(9, 5) + "-");
                hardware.Append(EncHex.Substring(14, 5) + "-");
                hardware.Append(EncHex.Substring(19, 5));

                return hardware.ToString();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static string GetMacAddress()
        {
            return string.Empty;
        }

        public static string GetHardDriveSerial()
        {
            String HDserial = String.Empty;
            ManagementObjectSearcher HDsearch = new ManagementObjectSearcher("select * from win32_physicalmedia");

            // Keeps the first non-null serial. If every entry is null the result is "None", and if
            // there are no entries it stays empty.
            foreach (ManagementObject wmi_HD in HDsearch.Get())
            {
                // get the hardware serial no.
                if (wmi_HD["SerialNumber"] == null)
                    HDserial = "None";
                else
                {
                    HDserial = wmi_HD["SerialNumber"].ToString();
                    break;
                }
            }

            return HDserial;
        }

        public static string GetMotherboardSerial()
        {
            ManagementScope mgmtScope = new ManagementScope(@"\\" + System.Environment.MachineName + @"\root\cimv2");
            mgmtScope.Connect();
            // Binds to the Win32_BaseBoard instance whose Tag is "Base Board" on the connected
            // scope.
            ManagementPath wmiPath = new ManagementPath("Win32_BaseBoard.Tag=\"Base Board\"");
            ObjectGetOptions objectGetOptions = new ObjectGetOptions();
            ManagementObject info = new ManagementObject(mgmtScope, wmiPath, objectGetOptions);
            var serialNumber = info.Properties["SerialNumber"].Value;

            // Convert.ToString turns a null serial into an empty string.
            return Convert.ToString(serialNumber);
        }
    }
}
