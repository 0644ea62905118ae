// STAND-IN for the MyK device and its USB link, which can't be had here: not the real driver.
// It is attached when the environment variable MYK_DEVICE names a folder. Disk "0:" is the folder
// $MYK_DEVICE/0 (made when missing), disk "1:" (the memory card) is $MYK_DEVICE/1 and exists only
// when that folder does. It lists, formats, removes, makes and writes for real in those folders,
// keeps the CAN settings while the program runs and, in CAN monitor mode, plays the CANopen nodes
// of the bus: each one stores the values written to it by SDO and answers reads of them.
using System;
using System.Collections.Generic;
using System.IO;

namespace MyKManager
{
    public class MyKDevice
    {
        private const long Disk0CapacityKBytes = 4096;
        private const long Disk1CapacityKBytes = 8388608;     // 8 GB card

        private static byte s_NodeID = 1;
        private static byte s_Baudrate = 2;                    // CiA code: 500 kbit/s
        private static Dictionary<string, byte[]> s_NodeValues = new Dictionary<string, byte[]>();

        private string m_Folder;
        private byte m_Mode = 0;
        private DateTime m_OpenTime = DateTime.Now;
        private List<byte> m_Records = new List<byte>();
        private FileSystemInfo[] m_Listing = new FileSystemInfo[0];
        private int m_ListingPosition = 0;

        public static string[] Find()
        {
            string folder = Environment.GetEnvironmentVariable("MYK_DEVICE");
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder)) return new string[0];
            return new string[] { "MyK USB (" + folder + ")" };
        }

        /// <summary>
        /// Opens a found device; a folder has no link rate, so baudrate is not used
        /// </summary>
        public static MyKDevice Open(UInt32 deviceIndex, UInt32 baudrate)
        {
            if (deviceIndex >= Find().Length) return null;
            MyKDevice device = new MyKDevice();
            device.m_Folder = Environment.GetEnvironmentVariable("MYK_DEVICE");
            Directory.CreateDirectory(device.LocalPath("0:"));
            return device;
        }

        public void SetMode(byte mode)
        {
            m_Mode = mode;
        }

        public void GetStatus(ref UInt32 status, ref UInt32 disk0FreeKBytes, ref UInt32 disk1FreeKBytes, ref string version, ref byte compatibilityCode)
        {
            bool isCardPresent = Directory.Exists(LocalPath("1:"));
            status = isCardPresent ? 1u : 0u;
            disk0FreeKBytes = FreeKBytes("0:", Disk0CapacityKBytes);
            disk1FreeKBytes = isCardPresent ? FreeKBytes("1:", Disk1CapacityKBytes) : 0;
            version = "1.00 (stand-in)";
            compatibilityCode = 1;
        }

        private UInt32 FreeKBytes(string disk, long capacityKBytes)
        {
            long usedBytes = 0;
            foreach (string file in Directory.GetFiles(LocalPath(disk), "*", SearchOption.AllDirectories))
            {
                usedBytes += new FileInfo(file).Length;
            }
            return (UInt32)Math.Max(0, capacityKBytes - (usedBytes + 1023) / 1024);
        }

        // "0:/LOG/A.TXT" is $MYK_DEVICE/0/LOG/A.TXT
        private string LocalPath(string pathMyK)
        {
            return Path.Combine(m_Folder, pathMyK.Replace(":", ""));
        }

        public bool OpenDirectory(string pathMyK)
        {
            DirectoryInfo directory = new DirectoryInfo(LocalPath(pathMyK));
            if (!directory.Exists) return false;
            m_Listing = directory.GetFileSystemInfos();
            m_ListingPosition = 0;
            return true;
        }

        public string ReadDirectory(ref byte flags, ref UInt32 size)
        {
            if (m_ListingPosition >= m_Listing.Length) return string.Empty;
            FileSystemInfo entry = m_Listing[m_ListingPosition++];
            FileInfo file = entry as FileInfo;
            flags = (byte)(file == null ? 0x10 : 0x20);
            size = file == null ? 0 : (UInt32)file.Length;
            return entry.Name;
        }

        public Int32 FormatDisk(Int32 disk)
        {
            DirectoryInfo diskFolder = new DirectoryInfo(LocalPath(disk + ":"));
            if (!diskFolder.Exists) return 2;
            foreach (DirectoryInfo dir in diskFolder.GetDirectories()) dir.Delete(true);
            foreach (FileInfo file in diskFolder.GetFiles()) file.Delete();
            return 0;
        }

        public void Remove(string pathMyK)
        {
            string localPath = LocalPath(pathMyK);
            if (Directory.Exists(localPath)) Directory.Delete(localPath, true);
            else if (File.Exists(localPath)) File.Delete(localPath);
        }

        public void MakeDirectory(string pathMyK)
        {
            Directory.CreateDirectory(LocalPath(pathMyK));
        }

        public void WriteFile(string pathMyK, byte[] content)
        {
            File.WriteAllBytes(LocalPath(pathMyK), content);
        }

        public void GetCANSettings(ref byte nodeID, ref byte baudrate)
        {
            nodeID = s_NodeID;
            baudrate = s_Baudrate;
        }

        public void SetCANSettings(byte nodeID, byte baudrate)
        {
            s_NodeID = nodeID;
            s_Baudrate = baudrate;
        }

        /// <summary>
        /// Puts a frame on the bus (CAN monitor mode only). A node addressed by an SDO request
        /// (COB-ID 0x4000 | server << 7 | client) answers at once.
        /// </summary>
        public void SendCAN(UInt32 cobID, byte[] data)
        {
            if (m_Mode != 2) return;
            AddRecord(cobID, data);
            if ((cobID & 0x4000) == 0) return;
            UInt32 clientNodeID = cobID & 0x7F;
            UInt32 serverNodeID = (cobID >> 7) & 0x7F;
            string key = serverNodeID + "/" + data[2].ToString("X2") + data[1].ToString("X2") + "/" + data[3];
            byte[] answer = { 0, data[1], data[2], data[3], 0, 0, 0, 0 };
            byte[] value;
            if ((data[0] & 0xE0) == 0x20)
            {
                // download: store the value
                value = new byte[4 - ((data[0] >> 2) & 3)];
                Array.Copy(data, 4, value, 0, value.Length);
                s_NodeValues[key] = value;
                answer[0] = 0x60;
            }
            else if (s_NodeValues.TryGetValue(key, out value))
            {
                // upload: the stored value
                answer[0] = (byte)(0x43 | ((4 - value.Length) << 2));
                Array.Copy(value, 0, answer, 4, value.Length);
            }
            else
            {
                // abort: object does not exist (0x06020000)
                answer[0] = 0x80;
                answer[7] = 0x06;
                answer[6] = 0x02;
            }
            AddRecord(0x8000 | (clientNodeID << 7) | serverNodeID, answer);
        }

        // Record: time in ms (4, big-endian), COB-ID (4, big-endian), DLC, DLC, 8 data bytes
        private void AddRecord(UInt32 cobID, byte[] data)
        {
            UInt32 time = (UInt32)(DateTime.Now - m_OpenTime).TotalMilliseconds;
            for (int i = 3; i >= 0; i--) m_Records.Add((byte)(time >> (8 * i)));
            for (int i = 3; i >= 0; i--) m_Records.Add((byte)(cobID >> (8 * i)));
            m_Records.Add(8);
            m_Records.Add(8);
            m_Records.AddRange(data);
        }

        public UInt32 ReceiveCAN(byte[] buffer)
        {
            int count = Math.Min(m_Records.Count, buffer.Length / 18 * 18);
            m_Records.CopyTo(0, buffer, 0, count);
            m_Records.RemoveRange(0, count);
            return (UInt32)count;
        }
    }
}
