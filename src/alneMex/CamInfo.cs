using System;
using System.Text;
using System.Windows.Forms;

namespace alneMex
{
    class CamInfo
    {
        #region - Variables

        #endregion

        #region - Properties

        public byte m_Module { get; set; }

        public int m_iModel { get; set; }

        public int m_iVersion { get; set; }

        public CheckBox m_cCheckBox { get; set; }

        public bool m_bSelect { get; set; }

        public int m_iState { get; set; }

        public int m_iStatePrev { get; set; }

        public bool m_bModelReceived { get; set; }

        public bool m_bVersionReceived { get; set; }

        public int m_CamIndex { get; set; }

        #endregion

        #region - Methods

        public byte[] m_Buffer { get; set; }
        public int m_BufSize { get; set; }
        private byte[] m_LastCmdBlock;

        public CamInfo()
        {
            m_bModelReceived = false;
            m_bVersionReceived = false;
        }

        /// <summary>
        /// The upgrade timer's commands enter the wait state 7 before they are sent: the reply can
        /// move the state on from the report thread before the tick's next line runs.
        /// </summary>
        public void ChangeState(int state)
        {
            // Only one step of history is kept; calling this twice with the same value makes both
            // states equal.
            m_iStatePrev = m_iState;
            m_iState = state;
        }

        public string CamIndexStr()
        {
            string strIndex = "CAM";
            switch (m_CamIndex)
            {
                case 0: strIndex += "0 [LT]"; break;
                case 1: strIndex += "1 [RT]"; break;
                case 2: strIndex += "2 [RB]"; break;
                case 3: strIndex += "3 [LB]"; break;
                // Indexes outside 0 to 3 give just "CAM".
                default: break;
            }
            return strIndex;
        }

        /// <summary>
        /// This does nothing until a command has been pushed.
        /// </summary>
        public void RetryLastCommand()
        {
            if (m_LastCmdBlock != null)
            {
                hgComm.usb.SpecifiedDevice.SendData(m_LastCmdBlock);
            }
        }

        public void PushCommand(byte Module, byte Mode, byte Direction, ushort DataTotalSize, byte PacketIndex, byte[] Data)
        {
            // The 65-byte block is allocated once and reused by both overloads.
            if (m_LastCmdBlock == null)
                m_LastCmdBlock = new byte[65];

            // Clearing keeps bytes from an earlier, longer command from being resent.
            Array.Clear(m_LastCmdBlock, 0, m_LastCmdBlock.Length);
            byte[] byteTemp = BitConverter.GetBytes(DataTotalSize);

            // save packet
            m_LastCmdBlock[0] = 0;
            m_LastCmdBlock[1] = Module;         // Module
            m_LastCmdBlock[2] = Mode;           // Mode
            m_LastCmdBlock[3] = Direction;      // Direction
            // BitConverter follows machine byte order, so on little-endian hosts the low byte
            // comes first.
            m_LastCmdBlock[4] = byteTemp[0];    // Total data length
            m_LastCmdBlock[5] = byteTemp[1];    // Total data length
            m_LastCmdBlock[6] = PacketIndex;    // Data packet index
            // Data must hold at least eight bytes, or an IndexOutOfRangeException is thrown.
            m_LastCmdBlock[7] = Data[0];        // Data
            m_LastCmdBlock[8] = Data[1];        // Data
            m_LastCmdBlock[9] = Data[2];        // Data
            m_LastCmdBlock[10] = Data[3];       // Data
            m_LastCmdBlock[11] = Data[4];       // Data
            m_LastCmdBlock[12] = Data[5];       // Data
            m_LastCmdBlock[13] = Data[6];       // Data
            m_LastCmdBlock[14] = Data[7];       // Data

            // At 8 or less, only the eight fixed Data bytes are kept.
            if (DataTotalSize > 8)              // Copy remaining Data if any
            {
                // Data from index 8 onward goes to offset 15, so DataTotalSize minus 8 bytes are
                // copied. With DataTotalSize 20, 12 bytes are copied from Data[8..19] into blocks
                // 15..26. Data must hold at least DataTotalSize bytes.
                Buffer.BlockCopy(Data,8,m_LastCmdBlock,15,DataTotalSize-8);
            }
        }

        public void PushCommand(byte Module, byte Mode)
        {
            if (m_LastCmdBlock == null)
                m_LastCmdBlock = new byte[65];

            // Only module and mode are set; all other bytes stay zero, including byte 0.
            Array.Clear(m_LastCmdBlock, 0, m_LastCmdBlock.Length);

            m_LastCmdBlock[1] = Module;         // Module
            m_LastCmdBlock[2] = Mode;           // Mode
        }
        #endregion
    }
}
