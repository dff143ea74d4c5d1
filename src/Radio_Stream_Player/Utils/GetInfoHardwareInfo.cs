using System;
using System.Management;
using System.Security.Cryptography;

namespace Radio_Stream_Player.Utils
{
    class GetInfoHardwareInfo
    {
        public string GetVolumeSerial(string strDriveLetter)
        {
            try
            {
                if (strDriveLetter == "" || strDriveLetter == null)
                {
                    strDriveLetter = "C";
                }

                ManagementObject disk = new ManagementObject(
                    "win32_logicaldisk.deviceid=\"" + strDriveLetter + ":\"");
                disk.Get();

                return disk["VolumeSerialNumber"].ToString();
            }
            catch
            {
                return "No C Drive";
            }
        }

        public string[] GetMACAddress()
        {
            //create out management class object using the
            //Win32_NetworkAdapterConfiguration class to get the attributes
            //of the network adapter
            ManagementClass mgmt =
                new ManagementClass("Win32_NetworkAdapterConfiguration");
            //create our ManagementObjectCollection to get the attributes with
            ManagementObjectCollection objCol = mgmt.GetInstances();
            string[] MACAddress = new String[objCol.Count];
            int macaddressCount = 0;
            foreach (ManagementObject obj in objCol)
            {
                if ((bool)obj["IPEnabled"] == true)
                {
                    //Add the value to an array for working with later
                    MACAddress[macaddressCount] =
                        obj["MacAddress"].ToString().Replace(":", "");

                    macaddressCount++;
                }
            }

            //Only the adapters with IP enabled gave an address
            Array.Resize(ref MACAddress, macaddressCount);
            return MACAddress;
        }
        public string GetCPUId()
        {
            //create our management class object using the
            //Win32_Processor class to get the attributes
            //of the processor
            ManagementClass mgmt =
                new ManagementClass("Win32_Processor");
            //create our ManagementObjectCollection to get the attributes with
            ManagementObjectCollection objCol = mgmt.GetInstances();

            foreach (ManagementObject obj in objCol)
            {
                return obj.Properties["ProcessorId"].Value.ToString();
            }
            return null;
        }
    }
}
