using System;
using System.Windows.Forms;

namespace MyKManager
{
    /// <summary>
    /// CAN settings of the MyK: node ID and bit rate
    /// </summary>
    public partial class frmSettings : Form
    {
        public frmSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// CAN node ID (1..127)
        /// </summary>
        public byte MyK_NodeID
        {
            get { return (byte)numericNodeID.Value; }
            set { numericNodeID.Value = value; }
        }

        /// <summary>
        /// CiA bit rate code: the combo index (0 = 1000 kbit/s ... 8 = 10 kbit/s)
        /// </summary>
        public byte MyK_Baudrate
        {
            get { return (byte)comboBitRate.SelectedIndex; }
            set { comboBitRate.SelectedIndex = value; }
        }
    }
}
