/*
 * Stand-in for the part of System.Management (WMI) that Utils.GetInfoHardwareInfo calls: Mono leaves
 * WMI unimplemented. It answers from this machine's own data: Win32_Processor from /proc/cpuinfo,
 * Win32_NetworkAdapterConfiguration from the network interfaces' MAC addresses, and a logical
 * disk's VolumeSerialNumber from the id of the root volume.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace System.Management
{
    public class PropertyData
    {
        internal PropertyData(object PropertyValue) { Value = PropertyValue; }
        public object Value { get; private set; }
    }

    public class PropertyDataCollection
    {
        private readonly Dictionary<string, object> gValues;
        internal PropertyDataCollection(Dictionary<string, object> Values) { gValues = Values; }
        public PropertyData this[string PropertyName]
        {
            get
            {
                if (!gValues.ContainsKey(PropertyName))
                {
                    throw new ManagementException("Not found: " + PropertyName);
                }
                return new PropertyData(gValues[PropertyName]);
            }
        }
    }

    public class ManagementException : SystemException
    {
        public ManagementException(string Message) : base(Message) { }
    }

    public class ManagementObject
    {
        private readonly string gPath;
        private readonly Dictionary<string, object> gValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public ManagementObject(string path) { gPath = path; }
        internal ManagementObject(Dictionary<string, object> Values) { gValues = Values; }

        public PropertyDataCollection Properties { get { return new PropertyDataCollection(gValues); } }
        public object this[string propertyName] { get { return Properties[propertyName].Value; } }

        /// <summary>
        /// Reads the object the path names; only logical disks are known
        /// </summary>
        public void Get()
        {
            // WMI's Get reads whatever object a valid path names, but this stub knows only logical
            // disks and throws ManagementException for any other path. It also ignores which disk
            // the path names.
            if (!gPath.StartsWith("win32_logicaldisk", StringComparison.OrdinalIgnoreCase))
            {
                throw new ManagementException("Not found: " + gPath);
            }
            // WMI gives the named disk's own serial number. Here it is the first four bytes of a
            // SHA-1 hash over the root volume's mount source, written as eight hex digits, so it
            // is the same for every disk.
            gValues["VolumeSerialNumber"] = RootVolumeId();
        }

        private static string RootVolumeId()
        {
            // The root file system's line in mountinfo names its device and mount source
            string RootLine = File.ReadAllLines("/proc/self/mountinfo").First(Line => Line.Split(' ')[4] == "/");
            using (SHA1 Hash = SHA1.Create())
            {
                byte[] Id = Hash.ComputeHash(Encoding.UTF8.GetBytes(RootLine.Split(new[] { " - " }, StringSplitOptions.None)[1]));
                return BitConverter.ToUInt32(Id, 0).ToString("X8");
            }
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> gObjects;
        internal ManagementObjectCollection(List<ManagementObject> Objects) { gObjects = Objects; }
        public int Count { get { return gObjects.Count; } }
        public IEnumerator GetEnumerator() { return gObjects.GetEnumerator(); }
    }

    public class ManagementClass
    {
        private readonly string gClassName;
        public ManagementClass(string path) { gClassName = path; }

        public ManagementObjectCollection GetInstances()
        {
            List<ManagementObject> Objects = new List<ManagementObject>();
            if (gClassName.Equals("Win32_Processor", StringComparison.OrdinalIgnoreCase))
            {
                Dictionary<string, string> CpuInfo = new Dictionary<string, string>();
                // Only the first processor block of /proc/cpuinfo is read, so one instance comes
                // back however many processors there are, where WMI gives one per processor.
                foreach (string Line in File.ReadAllLines("/proc/cpuinfo").TakeWhile(Line => Line.Trim().Length > 0))
                {
                    string[] Parts = Line.Split(new[] { ':' }, 2);
                    CpuInfo[Parts[0].Trim()] = Parts.Length > 1 ? Parts[1].Trim() : "";
                }
                // ProcessorId is the four cpuinfo fields joined with dashes, unlike WMI's
                // hexadecimal identifier.
                string Id = string.Join("-", new[] { "vendor_id", "cpu family", "model", "stepping" }.Select(Key => CpuInfo.ContainsKey(Key) ? CpuInfo[Key] : ""));
                Objects.Add(new ManagementObject(new Dictionary<string, object> { { "ProcessorId", Id }, { "Name", CpuInfo.ContainsKey("model name") ? CpuInfo["model name"] : "" } }));
            }
            else if (gClassName.Equals("Win32_NetworkAdapterConfiguration", StringComparison.OrdinalIgnoreCase))
            {
                foreach (NetworkInterface Nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    string Mac = string.Join(":", Nic.GetPhysicalAddress().GetAddressBytes().Select(Part => Part.ToString("X2")));
                    bool IPEnabled = Mac.Length > 0 && Nic.GetIPProperties().UnicastAddresses.Count > 0;
                    Objects.Add(new ManagementObject(new Dictionary<string, object> { { "IPEnabled", IPEnabled }, { "MacAddress", Mac } }));
                }
            }
            else
            {
                // WMI returns instances of any class, but this stub throws for every class besides
                // these two.
                throw new ManagementException("Not found: " + gClassName);
            }
            return new ManagementObjectCollection(Objects);
        }
    }
}
