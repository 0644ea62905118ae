using System;
using System.IO;

namespace MyKManager
{
    /// <summary>
    /// Link to the MyK: the program's side of every command. When no device is connected each
    /// member does nothing and returns its failure value.
    /// </summary>
    public class MyKLibrary
    {
        public bool m_isMyKPresent = false;
        public bool m_isMyKConnected = false;
        public byte m_CompatibilityCodeSoftware = 1;

        private int m_DeviceCount = 0;
        private MyKDevice m_Device = null;

        /// <summary>
        /// CAN node ID of this PC, client of the SDO requests
        /// </summary>
        public byte ClientPC_NodeID { get; set; }

        #region Connection
        public int MyK_Initialize(ref string[] deviceArray)
        {
            string[] devices = MyKDevice.Find();
            m_DeviceCount = Math.Min(devices.Length, deviceArray.Length);
            Array.Copy(devices, deviceArray, m_DeviceCount);
            m_isMyKPresent = (m_DeviceCount > 0);
            return m_DeviceCount;
        }

        public void MyK_OpenConnection(UInt32 deviceIndex, UInt32 baudrate)
        {
            if (deviceIndex < m_DeviceCount)
            {
                m_Device = MyKDevice.Open(deviceIndex, baudrate);
            }
            m_isMyKConnected = (m_Device != null);
        }

        public void MyK_CloseConnection()
        {
            m_Device = null;
            m_isMyKConnected = false;
        }

        /// <summary>
        /// 0 = CONFIG mode, 2 = CAN monitor mode
        /// </summary>
        public void MyK_SetMode(byte mode)
        {
            if (m_isMyKConnected) m_Device.SetMode(mode);
        }

        public void MyK_GetStatus(ref UInt32 status, ref UInt32 disk0FreeKBytes, ref UInt32 disk1FreeKBytes, ref string version, ref byte compatibilityCode)
        {
            if (m_isMyKConnected) m_Device.GetStatus(ref status, ref disk0FreeKBytes, ref disk1FreeKBytes, ref version, ref compatibilityCode);
        }
        #endregion Connection

        #region Disks
        /// <summary>
        /// Opens a MyK directory ("0:", "1:/LOG") for MyK_ReadDirectory: 1 when opened
        /// </summary>
        public Int32 MyK_OpenDirectory(string pathMyK)
        {
            if (!m_isMyKConnected || !m_Device.OpenDirectory(pathMyK)) return 0;
            return 1;
        }

        /// <summary>
        /// Next entry of the open directory (flags 0x10 directory, 0x20 file); empty at the end
        /// </summary>
        public string MyK_ReadDirectory(ref byte flags, ref UInt32 size)
        {
            if (!m_isMyKConnected) return string.Empty;
            return m_Device.ReadDirectory(ref flags, ref size);
        }

        /// <summary>
        /// 0 when the disk is formatted
        /// </summary>
        public Int32 MyK_FormatDisk(Int32 disk)
        {
            if (!m_isMyKConnected) return -1;
            return m_Device.FormatDisk(disk);
        }

        public void MyK_RemoveFileOrDirectory(string pathMyK)
        {
            if (m_isMyKConnected) m_Device.Remove(pathMyK);
        }

        public void MyK_MakeDirectory(string pathMyK)
        {
            if (m_isMyKConnected) m_Device.MakeDirectory(pathMyK);
        }

        /// <summary>
        /// Uploads a PC file to a MyK path
        /// </summary>
        public void MyK_WriteFile(string pathPC, string pathMyK)
        {
            if (m_isMyKConnected) m_Device.WriteFile(pathMyK, File.ReadAllBytes(pathPC));
        }
        #endregion Disks

        #region CAN
        public void MyK_GetCANSettings(ref byte nodeID, ref byte baudrate)
        {
            if (m_isMyKConnected) m_Device.GetCANSettings(ref nodeID, ref baudrate);
        }

        public void MyK_CANSettings(byte nodeID, byte baudrate)
        {
            if (m_isMyKConnected) m_Device.SetCANSettings(nodeID, baudrate);
        }

        /// <summary>
        /// SDO read request (upload): 40 idxLo idxHi sub 00 00 00 00
        /// </summary>
        public void MyK_CAN_TxMessage(byte clientNodeID, byte serverNodeID, UInt16 index, byte subIndex)
        {
            byte[] data = { 0x40, (byte)index, (byte)(index >> 8), subIndex, 0, 0, 0, 0 };
            if (m_isMyKConnected) m_Device.SendCAN(SdoCobID(clientNodeID, serverNodeID), data);
        }

        /// <summary>
        /// SDO write request (expedited download) of 1, 2 or 4 bytes, value little-endian
        /// </summary>
        public void MyK_CAN_TxMessageToWrite(byte clientNodeID, byte serverNodeID, UInt16 index, byte subIndex, byte numBytes, UInt32 value)
        {
            byte[] data = { (byte)(0x23 | ((4 - numBytes) << 2)), (byte)index, (byte)(index >> 8), subIndex, 0, 0, 0, 0 };
            for (int i = 0; i < numBytes; i++)
            {
                data[4 + i] = (byte)(value >> (8 * i));
            }
            if (m_isMyKConnected) m_Device.SendCAN(SdoCobID(clientNodeID, serverNodeID), data);
        }

        /// <summary>
        /// Moves the received 18-byte records into the buffer; byteRead is their length
        /// </summary>
        public void MyK_CAN_RxMessage(ref UInt32 byteRead, byte[] buffer)
        {
            byteRead = m_isMyKConnected ? m_Device.ReceiveCAN(buffer) : 0;
        }

        private static UInt32 SdoCobID(byte clientNodeID, byte serverNodeID)
        {
            return (UInt32)(0x4000 | (serverNodeID << 7) | clientNodeID);
        }
        #endregion CAN
    }
}
