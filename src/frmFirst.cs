/*
 * Main window of a desktop tool that finds attached MyK devices through one MyKLibrary instance,
 * opens or closes a connection to the selected one, and shows the device's two disks as a
 * directory tree. On first activation it lists the devices and then tries to connect. Connecting
 * puts the device in mode 0, reads status flags, free space, version and a compatibility code, and
 * then rebuilds the tree level by level from directory listings. The library's m_isMyKConnected
 * flag decides, through SetControlsStatus, which buttons and menu items are enabled. Each tree
 * node carries a MyNodeAttribute in its Tag with path, type and size, and size totals are computed
 * from these tags.
 */
using System;
using System.Threading;
using System.IO;
using System.IO.Ports;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace MyKManager
{
    public partial class frmFirst : Form
    {
        #region Variables and Objects
        /// <summary>
        /// Folder of the running executable, set in the constructor; the help button looks for the
        /// manual PDF here.
        /// </summary>
        private string m_WorkDirectory = string.Empty;
        /// <summary>
        /// The user's Documents folder; the log folder is built from it.
        /// </summary>
        private string m_DocumentPath = string.Empty;
        /// <summary>
        /// Log folder, Documents plus "\MyKLOG", or Documents itself when that subfolder does not
        /// exist after the constructor tries to create it.
        /// </summary>
        private string m_MyKLogPath = string.Empty;

        /// <summary>
        /// Compatibility code reported by MyK_GetStatus; if it is greater than the library's
        /// m_CompatibilityCodeSoftware, OpenMyKDevice closes the form.
        /// </summary>
        private byte m_CompatibilityCodeMyK;
        /// <summary>
        /// Taken from bit 0 of the status word on every status read; it alone decides whether the
        /// Disk 1 format item is enabled while connected.
        /// </summary>
        private bool m_isMemoryCardPresent;
        /// <summary>
        /// Set just before the form is closed because of a compatibility mismatch.
        /// </summary>
        private bool m_isProgramCloseRequest;
        /// <summary>
        /// Comes from the constructor argument; in the code shown it only makes groupBoxExpert
        /// visible.
        /// </summary>
        private bool m_isExpertMode = false;

        /// <summary>
        /// Single library instance; every device call goes through it, and its m_isMyKPresent and
        /// m_isMyKConnected flags drive the form's state.
        /// </summary>
        private MyKLibrary m_MykLib = new MyKLibrary();
        /// <summary>
        /// Firmware version text filled by MyK_GetStatus and shown in labelVersion after
        /// connecting.
        /// </summary>
        private string m_VersionMyK = string.Empty;

        private StreamWriter m_writerCAN;

        /// <summary>
        /// Number of devices returned by MyK_Initialize; only the first m_DeviceCount entries of
        /// m_DeviceArray are copied into comboMyK.
        /// </summary>
        private int m_DeviceCount = 0;
        private string[] m_DeviceArray = new string[50];
        /// <summary>
        /// Lets the Activated handler run its discovery and connect steps only once, since
        /// Activated fires each time the window regains focus.
        /// </summary>
        private bool isFormAlreadyActivated = false;

        /// <summary>
        /// True while the CAN monitor runs; a disconnect or form close with the monitor running
        /// sends mode 0 and clears it.
        /// </summary>
        private bool m_LogIsRunning = false;
        /// <summary>
        /// True while LoadMyKStructure rebuilds the tree.
        /// </summary>
        private bool m_FileManagerIsRunning = false;
        private bool m_ReadModbusMode = true;

        private bool m_IsRS485Mode = false;
        /// <summary>
        /// Set by LoadMyKStructure while it changes the expand combo itself, so the combo's
        /// SelectedIndexChanged handler returns without touching the tree.
        /// </summary>
        private bool m_isComboBoxExpandLocked = false;

        // Read command variables
        private bool m_ReadReqFlag = false;
        private byte m_ReadServerNodeID = 0;
        private UInt16 m_ReadAddress = 0;
        private byte m_ReadSubAddress = 0;

        // Log Status variables
        private int m_numRow = 0;
        private int m_numErrorFrame = 0;
        private int m_numErrorFirstByte = 0;
        private int m_numGenericErrors = 0;
        private ArrayList acqList = new ArrayList();
        private byte[] acqListArray;
        private UInt16 m_ContatoreDebug = 0;

        /// <summary>
        /// Free space of disk 0 in KB from MyK_GetStatus; LoadDirStructure multiplies it by 1024
        /// for the root tooltip.
        /// </summary>
        private uint m_Disk0FreeKBytes = 0;
        private uint m_Disk1FreeKBytes = 0;
        /// <summary>
        /// Status word from MyK_GetStatus; bit 0 means a memory card is present.
        /// </summary>
        private uint m_GetStatusMyK = 0;

        private string[] m_MyFiles = null;  // Control the filenames
        private TreeNode m_ExportDirNode = null;  // Initial node to export
        private string m_MyKDirName = string.Empty;
        private string m_DirPathPC = string.Empty;
        private string m_FilePathMyK = string.Empty;
        private string m_FilePathPC = string.Empty;
        /// <summary>
        /// Device-side path of an uploaded BIOS file; while m_isBiosUpdating is true, the next
        /// OpenMyKDevice removes this file and clears the flag.
        /// </summary>
        private string m_BiosFilePathMyK = string.Empty;
        private bool m_isBiosUpdating = false;

        private int m_timerTypeProgress = 0;
        private int m_SecondCounterTimer = 0;
        private int m_MaxSecondTimer = 0;

        private static int m_valueProgressBar = 0;
        private int m_backGroundType = 0;
        private long m_globalSize = 0;
        // Position coordinates
        private int m_frmLeft = 0;
        private int m_frmTop = 0;

        /// <summary>
        /// Maps the RS485 baud combo index to a device code; each entry equals its index, from 0 to
        /// 9.
        /// </summary>
        private byte[] m_baudArrayRS485 = new byte[10];
        /// <summary>
        /// Maps the RS485 parity combo index to a device code; each entry equals its index, from 0
        /// to 3.
        /// </summary>
        private byte[] m_SetArrayRS485 = new byte[4];
        /// <summary>
        /// Node filter values; both start at 0, matching the "ALL" entry selected in comboSource
        /// and comboDest.
        /// </summary>
        private int m_SourceNode = 0;
        private int m_DestNode = 0;
        #endregion Variables and Objects

        #region Controls
        private System.ComponentModel.IContainer components;
        private ToolStrip toolStripMain;
        private ToolStripButton toolStripButtonAbout;
        private MenuStrip menuStripFirst;
        private ToolStripMenuItem exitToolStripMenuItem;
        private StatusStrip statusStripMain;
        private PictureBox picLogo;
        private TreeView treeViewDir;
        private Button btnOpen;
        private Label lblDescMyK;
        private ComboBox comboMyK;
        private ImageList imageListFirst;
        private OpenFileDialog openFileDialogFirst;
        private SaveFileDialog saveFileDialogFirst;
        private ComboBox comboBaudrate;
        private Label label3;
        private Button btnFind;
        private ToolStripMenuItem toolStripMenuTools;
        private ToolStripMenuItem toolStripMenuUpdateBios;
        private GroupBox groupBoxConnection;
        private Button btnStartStop;
        /// <summary>
        /// Monitor timer; OpenCloseProcedure stops it before closing a connection while the log is
        /// running.
        /// </summary>
        private System.Windows.Forms.Timer timerCAN;
        private Label labelLogCounter;
        private DataGridView dataGridViewLog;
        private Label lblRows;
        private Button btnClear;
        private Label lblError;
        private Button buttonSend;
        private Label labelValRead;
        private TextBox textAddress;
        private GroupBox groupBoxRead;
        private GroupBox groupBoxOptions;
        private Label label4;
        private TextBox textNodeID;
        private Label label6;
        private Label label5;
        private RadioButton radioButtonAll;
        /// <summary>
        /// Resized in frmFirst_Resize; the tree and log grid take their size from it.
        /// </summary>
        private TabControl tabControlMain;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private GroupBox groupBoxDebug;
        private Label label9;
        private Label label8;
        private Label label7;
        private CheckBox checkBoxModbus;
        private TextBox textBoxSubIndex;
        private Label labelSubIndex;
        private Label labelIndex3;
        private Label labelIndex2;
        private Label labelIndex1;
        private Label label11;
        private Label label15;
        private Label labelBufferList;
        private Label labelFirstByteError;
        private Label label14;
        private Label labelGenericErrors;
        private Label label17;
        private FolderBrowserDialog folderBrowserDialogMyK;
        private TextBox textBoxValue;
        private Label label10;
        private Button buttonWrite;
        private CheckBox checkBoxOnGrid;
        private CheckBox checkBoxToFile;
        private ToolStripStatusLabel toolStripStatusLabelErr;
        private ToolStripMenuItem formatDisk0ToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem formatDisK1ToolStripMenuItem;
        private ToolStripButton toolStripButtonHelp;
        private ToolStripButton toolStripButtonImportFiles;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButtonExportFiles;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton toolStripButtonImportDir;
        private ToolStripButton toolStripButtonExportDir;
        private ToolStripLabel toolStripLabel1;
        private ToolStripTextBox toolStripTextBoxDir;
        private ToolStripButton toolStripButtonMakeDir;
        private ToolStripButton toolStripButtonRemove;
        private ToolStripComboBox toolStripComboBoxExpand;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private GroupBox groupBoxExpert;
        private GroupBox groupBox1;
        private System.Windows.Forms.Timer timerPolling;
        private System.Windows.Forms.Timer timerSuspend;
        private BackgroundWorker backgroundWorkerFirst;
        private RadioButton radioButtonSelected;
        private CheckBox checkBoxOthers;
        private CheckBox checkBoxMPDO;
        private CheckBox checkBoxSSDOPC;
        private CheckBox checkBoxSSDOnoPC;
        private CheckBox checkBoxCSDO;
        private ToolStripProgressBar toolStripProgressGlobal;
        private ToolStripStatusLabel toolStripStatusLabelKbytes;
        private Label labelVersion;
        private ContextMenuStrip contextMenuStripMain;
        private ToolStripMenuItem toolStripMenuItemOne;
        private ToolStripMenuItem toolStripMenuItemTwo;
        private ToolStripMenuItem toolStripMenuItemThree;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripMenuSettings;
        private TabPage tabPage3;
        private ComboBox comboBaudRS485;
        private ComboBox comboSetRS485;
        private GroupBox groupBoxSetRS485;
        private Label label1;
        private Label label2;
        private Button buttonConnRS485;
        private Button buttonReadRS485;
        private Label labelReadModbus;
        private GroupBox groupBoxReadWrite;
        private TextBox textBoxNodeID;
        private Button buttonWriteRS485;
        private Label label12;
        private TextBox textBoxValueToWrite;
        private Label labelAddress;
        private TextBox textBoxAddress;
        private Label labelNodeID;
        private Label labelWriteResult;
        private Label label16;
        private Label label13;
        private ToolStripMenuItem toolStripMenuItemFour;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column11;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column8;
        private DataGridViewTextBoxColumn Column9;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column10;
        private DataGridViewTextBoxColumn Column12;
        private DataGridViewTextBoxColumn Column13;
        private DataGridViewTextBoxColumn Column14;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private ComboBox comboSource;
        private Label label18;
        private ToolTip toolTipAddress;
        private ComboBox comboBytes;
        private Label label19;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem toolStripMenuResetPassword;
        private Button buttonStartLetture;
        private System.Windows.Forms.Timer timerLetture;
        private Label label21;
        private Label label20;
        private ComboBox comboDest;
        #endregion Controls

        #region Class Constructor
        /// <summary>
        /// Sets up all control state before any device is contacted; discovery and connection wait
        /// for the first Activated event.
        /// </summary>
        public frmFirst(bool isExpertMode)
        {
            // Must run first, since every later line reads or writes designer-created controls.
            InitializeComponent();

            m_isExpertMode = isExpertMode;
            // Initialize base path
            m_WorkDirectory = Application.StartupPath;
            m_DocumentPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            m_MyKLogPath = m_DocumentPath + "\\MyKLOG";
            DirectoryInfo dInfo;
            // Failure to create the log folder is swallowed here and handled by the fallback
            // below.
            dInfo = new DirectoryInfo(m_MyKLogPath);
            if (!dInfo.Exists)
            {
                try
                {
                    dInfo.Create();
                }
                catch { }
            }
            // The folder is checked again after Create. If it still does not exist, for example
            // because Create threw, logs go to the Documents folder itself.
            dInfo = new DirectoryInfo(m_MyKLogPath);
            if (!dInfo.Exists)
            { 
                // You have no rights to create this folder, use a root folder
                m_MyKLogPath = m_DocumentPath;
             }
            // comboBaudrate's selected text is later parsed with Convert.ToUInt32 in
            // OpenMyKDevice, so its items must be plain numbers.
            comboBytes.SelectedIndex = 2;
            comboBaudrate.SelectedIndex = 0; 
            // The form starts in the disconnected layout: empty tree, device picker enabled, and
            // file, disk and settings commands disabled.
            treeViewDir.Nodes.Clear();
            SetControlsStatus(false);
            SetReadControls();
            SetReadFrame();
            // Index 0 means "collapse all but the roots"; the change handler returns at once here
            // unless the library already reports a connection.
            toolStripComboBoxExpand.SelectedIndex = 0;

            // Align Columns to center
            dataGridViewLog.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewLog.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewLog.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewLog.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewLog.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewLog.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewLog.Columns[6].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewLog.Columns[7].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewLog.Columns[8].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewLog.Columns[10].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            // Evaluate expert mode: (visibility only)
            if (m_isExpertMode)
            {
                // Expert mode only changes visibility; nothing else in this form reads
                // m_isExpertMode.
                groupBoxExpert.Visible = true;
            }
            // RS485 Settings
            m_baudArrayRS485[0] = 0;    // 1200
            m_baudArrayRS485[1] = 1;    // 2400
            m_baudArrayRS485[2] = 2;    // 4800
            m_baudArrayRS485[3] = 3;    // 9600
            m_baudArrayRS485[4] = 4;    // 19200
            m_baudArrayRS485[5] = 5;    // 38400
            m_baudArrayRS485[6] = 6;    // 57600
            m_baudArrayRS485[7] = 7;    // 76800
            m_baudArrayRS485[8] = 8;    // 115200
            m_baudArrayRS485[9] = 9;    // 230400
            m_SetArrayRS485[0] = 0;    // none
            m_SetArrayRS485[1] = 1;    // Odd
            m_SetArrayRS485[2] = 2;    // Even
            m_SetArrayRS485[3] = 3;    // Mark
            // Index 5 picks the entry commented 38400 and index 0 the entry commented none.
            comboBaudRS485.SelectedIndex = 5;
            comboSetRS485.SelectedIndex = 0;
            // Combo layout: index 0 is "ALL", index 1 is "0=BRCS", and index n from 2 to 128 is
            // node n-1 padded to three digits, so index 6 shows "005".
            comboSource.Items.Clear();
            comboSource.Items.Add("ALL");
            comboSource.Items.Add("0=BRCS");
            for (int i = 1; i <= 127; i++)
            {
                comboSource.Items.Add(i.ToString("000"));
            }
            comboSource.SelectedIndex = 0;
            m_SourceNode = 0;

            // Same layout as comboSource: "ALL", "0=BRCS", then nodes "001" to "127".
            comboDest.Items.Clear();
            comboDest.Items.Add("ALL");
            comboDest.Items.Add("0=BRCS");
            for (int i = 1; i <= 127; i++)
            {
                comboDest.Items.Add(i.ToString("000"));
            }
            comboDest.SelectedIndex = 0;
            m_DestNode = 0;
        }
        #endregion Class Constructor

        #region Form and Controls Events
        private void frmFirst_Activated(object sender, EventArgs e)
        {
            // Later activations return here, so focus changes never repeat device discovery or
            // reconnect.
            if (isFormAlreadyActivated) return;
            // Refresh and Sleep(0) let the window paint before the blocking device calls below.
            this.Refresh();
            Thread.Sleep(0);

            // The flag is set before the calls below because they can show message boxes, and
            // closing one reactivates the form; without this order discovery could run again in
            // the middle.
            isFormAlreadyActivated = true;

            InitializeMyK();
            OpenCloseProcedure();
        }

        /// <summary>
        /// On close the device is put back in mode 0 only if still connected; the connection itself
        /// is not closed here.
        /// </summary>
        private void frmFirst_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Ensure to stop CAN monitor
            if (m_MykLib.m_isMyKConnected)
            {
                m_MykLib.MyK_SetMode(0); //Stop MyK
                m_LogIsRunning = false;
            }
        }

        /// <summary>
        /// Example: a form 1200 wide gives a 1000-wide tab control and a 988-wide grid, which is
        /// 180 over 808, so column 12 becomes 110 + 90 = 200 and column 13 becomes 80 + 90 = 170.
        /// </summary>
        private void frmFirst_Resize(object sender, EventArgs e)
        {
            // Resize TreeView and Log Control
            try
            {
                // Sized from this form, whether or not it is the active one.
                tabControlMain.Width = this.Width - 200;
                tabControlMain.Height = this.Height - 170;
                treeViewDir.Width = tabControlMain.Width - 8;
                treeViewDir.Height = tabControlMain.Height - 26;
                dataGridViewLog.Width = tabControlMain.Width - 12;
                dataGridViewLog.Height = tabControlMain.Height - 195;
                // Resize columns if possible
                if (dataGridViewLog.Width > 808)
                {
                    // The excess is split with integer division, so an odd excess loses one pixel.
                    dataGridViewLog.Columns[12].Width = 110 + ((dataGridViewLog.Width - 808) / 2);
                    dataGridViewLog.Columns[13].Width = 80 + ((dataGridViewLog.Width - 808) / 2);
                }
                else
                {
                    dataGridViewLog.Columns[12].Width = 110;
                    dataGridViewLog.Columns[13].Width = 80;
                }
            }
            catch { }
        }
        #endregion Forms and Controls Events
        #region MenuStrip and ToolStrip events
        private void toolStripButtonAbout_Click(object sender, EventArgs e)
        {
            Form frm = new frmAbout();
            frm.ShowDialog();
        }

        /// <summary>
        /// Opens the PDF manual from the program folder in a separate process that this form does
        /// not track.
        /// </summary>
        private void toolStripButtonHelp_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
            myProcess.EnableRaisingEvents = false;
            // The manual is opened through the shell from the program's folder.
            myProcess.StartInfo.FileName = Path.Combine(m_WorkDirectory, "MyKManagerManual.Pdf");
            myProcess.StartInfo.Arguments = "";
            myProcess.Start();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion MenuStrip and ToolStrip events

        #region Buttons Events
        private void btnFind_Click(object sender, EventArgs e)
        {
            // Rescans devices and refills comboMyK without touching an open connection; the button
            // is disabled while connected.
            InitializeMyK();
        }

        /// <summary>
        /// Evaluate MyK flags to control access to all buttons
        /// </summary>
        private void SetControlsStatus(bool isConnected)
        {
            // While connected, the device and baud pickers are locked so the selection cannot
            // change under an open connection; when disconnected, both format items are disabled
            // whatever the memory card flag says.
            if (isConnected)
            {
                comboMyK.Enabled = false;
                comboBaudrate.Enabled = false;
                btnFind.Enabled = false;
                toolStripButtonImportFiles.Enabled = true;
                toolStripButtonExportFiles.Enabled = true;
                toolStripButtonImportDir.Enabled = true;
                toolStripButtonExportDir.Enabled = true;
                toolStripButtonMakeDir.Enabled = true;
                toolStripButtonRemove.Enabled = true;
                toolStripMenuUpdateBios.Enabled = true;
                formatDisk0ToolStripMenuItem.Enabled = true;
                if (m_isMemoryCardPresent)
                {
                    formatDisK1ToolStripMenuItem.Enabled = true;
                }
                else
                {
                    formatDisK1ToolStripMenuItem.Enabled = false;
                }
                toolStripMenuSettings.Enabled = true;
                toolStripMenuResetPassword.Enabled = true;
            }
            else
            {
                comboMyK.Enabled = true;
                comboBaudrate.Enabled = true;
                btnFind.Enabled = true;
                toolStripButtonImportFiles.Enabled = false;
                toolStripButtonExportFiles.Enabled = false;
                toolStripButtonImportDir.Enabled = false;
                toolStripButtonExportDir.Enabled = false;
                toolStripButtonMakeDir.Enabled = false;
                toolStripButtonRemove.Enabled = false;
                toolStripMenuUpdateBios.Enabled = false;
                formatDisk0ToolStripMenuItem.Enabled = false;
                formatDisK1ToolStripMenuItem.Enabled = false;
                toolStripMenuSettings.Enabled = false;
                toolStripMenuResetPassword.Enabled = false;
            }
        }

        private void toolStripComboBoxExpand_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The lock check comes first so the programmatic reset in LoadMyKStructure never
            // collapses or expands the tree.
            if (m_isComboBoxExpandLocked) return;
            if (m_MykLib.m_isMyKConnected == false) return;
            // Index 0 collapses all and reopens the roots, 1 expands every node, and 2 collapses
            // all; any other index does nothing.
            if (toolStripComboBoxExpand.SelectedIndex == 0)
            {
                // Collapse all node and expand the root node
                treeViewDir.CollapseAll();
                // ROOT_0 or ROOT_1 is missing when its disk could not be opened.
                if (treeViewDir.Nodes["ROOT_0"] != null)
                {
                    treeViewDir.Nodes["ROOT_0"].Expand();
                }
                if (treeViewDir.Nodes["ROOT_1"] != null)
                {
                    treeViewDir.Nodes["ROOT_1"].Expand();
                }
            }
            else if (toolStripComboBoxExpand.SelectedIndex == 1)
            {
                // Expand all nodes
                treeViewDir.ExpandAll();
            }
            else if (toolStripComboBoxExpand.SelectedIndex == 2)
            {
                // Collapse all nodes
                treeViewDir.CollapseAll();
            }
        }
        #endregion Buttons Events
        
        #region MyK menu functions
        // Disk Menu Functions
        private void formatDisk0ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each disk command returns early when VerifyProcedureAvailable returns false, before
            // asking for confirmation.
            if (VerifyProcedureAvailable(true, true) == false) return;
            DialogResult result;
            result = MessageBox.Show("Do you want to format the Disk 0?", "Format Disk", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                m_MykLib.MyK_FormatDisk(0);
                // The tree reload also re-reads status, so the root tooltip shows the new free
                // space.
                LoadMyKStructure();
            }
        }

        private void formatDisK1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (VerifyProcedureAvailable(true, true) == false) return;
            DialogResult result;
            result = MessageBox.Show("Do you want to format the Disk 1?", "Format Disk", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                Int32 returnValue = 0;
                returnValue = m_MykLib.MyK_FormatDisk(1);
                // A nonzero result is shown as a warning, and the tree is reloaded either way.
                if (returnValue != 0)
                {
                    MessageBox.Show("Disk format error: " + returnValue.ToString(), "MyK Manager", MessageBoxButtons.OK, MessageBoxIcon.Warning);       
                }
                LoadMyKStructure();
            }
        }

        // MyK Menu Functions
        private void toolStripMenuSettings_Click(object sender, EventArgs e)
        {
            // The current node ID and baud value are read from the device and preset in the
            // dialog; they are written back only on OK and only if at least one of them changed.
            byte NodeID = 0;
            byte Baudrate = 0;
            if (VerifyProcedureAvailable(true, true) == false) return;
            m_MykLib.MyK_GetCANSettings(ref NodeID, ref Baudrate);
            frmSettings settingsWindow = new frmSettings();
            settingsWindow.MyK_NodeID = NodeID;
            settingsWindow.MyK_Baudrate = Baudrate;
            // Get the new CAN setting
            DialogResult result = settingsWindow.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                if (NodeID != settingsWindow.MyK_NodeID || Baudrate != settingsWindow.MyK_Baudrate)
                {
                    NodeID = settingsWindow.MyK_NodeID;
                    Baudrate = settingsWindow.MyK_Baudrate;
                    m_MykLib.MyK_CANSettings(NodeID, Baudrate);
                }
            }
            // A dialog shown with ShowDialog is not disposed when it closes, so it is disposed
            // here.
            settingsWindow.Dispose();
        }
        #endregion MyK functions

        #region Network Communication
        private void InitializeMyK()
        {
            // The combo is cleared first, so a scan that finds nothing leaves it empty and no
            // device selected.
            comboMyK.Items.Clear();
            m_DeviceCount = m_MykLib.MyK_Initialize(ref m_DeviceArray);
            if (m_DeviceCount <= 0)
            { 
                WriteToStatusBar("No MyK is present!");
                return;
            }
            // Example: with three devices the combo gets m_DeviceArray[0] to [2], and the first is
            // selected.
            for (int i = 0; i < m_DeviceCount; i++)
            {
                comboMyK.Items.Add(m_DeviceArray[i]);
            }
            if (comboMyK.Items.Count > 0)
            {
                comboMyK.SelectedIndex = 0;
            }
        }

        private void OpenMyKDevice()
        {
            // The combo index is passed as the device number, so combo order must match the
            // library's device order; the baud combo text is parsed as an unsigned number.
            m_MykLib.MyK_OpenConnection((UInt32)comboMyK.SelectedIndex,  Convert.ToUInt32(comboBaudrate.Text));
            // After entering mode 0, pending CAN data is read into a 64 KB buffer that is not used
            // afterwards.
            m_MykLib.MyK_SetMode(0);  // to CONFIG Mode
            Byte[] Buffer = new Byte[65536];
            UInt32 ByteRead = 0;
            m_MykLib.MyK_CAN_RxMessage(ref ByteRead, Buffer);
            // A BIOS file left from an update is deleted on the next connect, and the flag is
            // cleared so this happens once.
            if (m_isBiosUpdating)
            {
                m_MykLib.MyK_RemoveFileOrDirectory(m_BiosFilePathMyK);
                m_isBiosUpdating = false;
            }
            // Get disk status
            m_MykLib.MyK_GetStatus(ref m_GetStatusMyK, ref m_Disk0FreeKBytes, ref m_Disk1FreeKBytes, ref m_VersionMyK, ref m_CompatibilityCodeMyK);
            if ((m_GetStatusMyK & 0x0001) != 0)
            {
                m_isMemoryCardPresent = true;
            }
            else
            {
                m_isMemoryCardPresent = false;
            }
            // Control states follow the library's flag, so a failed open leaves the form in the
            // disconnected layout.
            SetControlsStatus(m_MykLib.m_isMyKConnected);
            labelVersion.Text = "MyK Version " + m_VersionMyK;
            // Example: a device code of 3 against a software code of 2 shows the error and closes
            // the form without loading the tree.
            if (m_CompatibilityCodeMyK > m_MykLib.m_CompatibilityCodeSoftware)
            {
                m_isProgramCloseRequest = true;
                MessageBox.Show("This program version is not compatible with this MyK. Please upgrade this program!", "MyK Manager", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Close();
                return;
            }
            LoadMyKStructure();
        }
        private void btnOpen_Click(object sender, EventArgs e)
        {
            OpenCloseProcedure();
        }

        /// <summary>
        /// Toggles the connection: it opens when the library reports no connection and closes
        /// otherwise. If no device was found, it only shows a message.
        /// </summary>
        private void OpenCloseProcedure()
        {
            toolStripStatusLabelErr.Text = "";
            toolStripStatusLabelKbytes.Text = "";
            if (m_MykLib.m_isMyKPresent == false)
            {
                MessageBox.Show("Device is not present!");
                return;
            }
            if (m_MykLib.m_isMyKConnected == false)
            {
                OpenMyKDevice();
            }
            else
            {
                // When closing, a running monitor is stopped and the device put in mode 0 before
                // the connection is closed.
                btnStartStop.Text = "Start Monitor";
                if (m_LogIsRunning)
                {
                    timerCAN.Enabled = false;
                    m_MykLib.MyK_SetMode(0);  // to CONFIG Mode
                    m_LogIsRunning = false;
                }
                m_MykLib.MyK_CloseConnection();
                treeViewDir.Nodes.Clear();
            }
            // Button text is set from the library flag after the attempt, so a failed open still
            // reads "Connect".
            if (m_MykLib.m_isMyKConnected)
            {
                btnOpen.Text = "Disconnect";
            }
            else
            {
                btnOpen.Text = "Connect";
            }
            SetControlsStatus(m_MykLib.m_isMyKConnected);
        }
        #endregion Network Communication


        #region MyK Structure Functions
        /// <summary>
        /// Rebuilds the whole tree from the device. It re-reads status first so free space and card
        /// presence are current, for example after a format.
        /// </summary>
        private void LoadMyKStructure()
        {
            // Get disk status
            m_FileManagerIsRunning = true;
            m_MykLib.MyK_GetStatus(ref m_GetStatusMyK, ref m_Disk0FreeKBytes, ref m_Disk1FreeKBytes, ref m_VersionMyK, ref m_CompatibilityCodeMyK);
            if ((m_GetStatusMyK & 0x0001) != 0)
            {
                m_isMemoryCardPresent = true;
            }
            else
            {
                m_isMemoryCardPresent = false;
            }
            SetControlsStatus(m_MykLib.m_isMyKConnected);
            // If "expand all" was selected it is reset to index 0 under the lock, since the
            // rebuilt tree opens only its roots; the lock keeps the handler from running.
            m_isComboBoxExpandLocked = true;
            if (toolStripComboBoxExpand.SelectedIndex == 1)
            {
                toolStripComboBoxExpand.SelectedIndex = 0;
            }
            m_isComboBoxExpandLocked = false;
            treeViewDir.Nodes.Clear();
            this.Cursor = Cursors.WaitCursor;
            LoadDirStructure(0);
            LoadDirStructure(1);
            this.Cursor = Cursors.Default;
            // Nodes[0] is ROOT_0, or ROOT_1 when disk 0 could not be opened. With files of 1,000
            // and 2,500 bytes the label reads "3,500 byte"; with no files, "#,###" formats 0 as an
            // empty string.
            if (treeViewDir.Nodes.Count > 0)
            {
                treeViewDir.SelectedNode = treeViewDir.Nodes[0];
                toolStripStatusLabelKbytes.Text = (CalculateNodeSize(treeViewDir.Nodes[0])).ToString("#,###") + " byte";
            }
            treeViewDir.Select();
            m_FileManagerIsRunning = false;
        }

        /// <summary>
        /// Bytes of all the FILE nodes below a node
        /// </summary>
        private long CalculateNodeSize(TreeNode node)
        {
            long nodeSize = 0;
            foreach (TreeNode childNode in node.Nodes)
            {
                if (((MyNodeAttribute)childNode.Tag).Type == "FILE")
                {
                    nodeSize += ((MyNodeAttribute)childNode.Tag).Size;
                }
                nodeSize += CalculateNodeSize(childNode);
            }
            return nodeSize;
        }

        /// <summary>
        /// Builds one disk's subtree breadth first. Each entry gets a key made from rootKey and a
        /// counter p that keeps rising across all levels, such as KEY_0_1 and KEY_0_2, so keys stay
        /// unique within the disk. Each pass opens every DIR node at the current level, and the
        /// loop stops after a pass that adds no directory.
        /// </summary>
        private void LoadDirStructure(Int32 typeRoot)
        {
            string searchKey = string.Empty;
            string rootName = string.Empty;
            string rootKey = string.Empty;
            MyNodeAttribute myNode = new MyNodeAttribute();

            Int32 accessState = 0;
            if (!m_MykLib.m_isMyKConnected) return;
            if (typeRoot == 0)
            {
                searchKey = "0:";
                rootName = "ROOT_0";
                rootKey = "KEY_0_";
            }
            else
            {
                searchKey = "1:";
                rootName = "ROOT_1";
                rootKey = "KEY_1_";
            }
            
            try
            {
                TreeNode rootNode;
                TreeNode subNode;
                TreeNode childNode;
                string newKey = string.Empty;
                Int32 jSub = 0;
                Int32 cSub = 0;
                MyNodeAttribute attribNode;
                // MyK_OpenDirectory returns 1 on success; any other value ends loading for this
                // disk.
                accessState = m_MykLib.MyK_OpenDirectory(searchKey);
                // When the disk cannot be opened, no root node is added, so that disk is missing
                // from the tree. For this reason callers look up ROOT_0 and ROOT_1 only after a null check.
                if (accessState != 1) return;

                // Add root node
                treeViewDir.Nodes.Add(rootName, searchKey + "/", 0, 0);
                rootNode = treeViewDir.Nodes[rootName];
                // The root path is "0:" or "1:", and children append "/name", so a subfolder of
                // disk 0 gets a path like "0:/name/sub".
                myNode.Path = searchKey;

                if (typeRoot == 0)
                { 
                    // The free size comes in KB and is multiplied in ulong arithmetic, for example
                    // 2000 KB gives 2,048,000 bytes, so 4,194,304 KB or more do not wrap around.
                    rootNode.ToolTipText = "Disk 0:  " + ((ulong)m_Disk0FreeKBytes * 1024).ToString("#,###") + " free byte";
                }
                else
                {
                    rootNode.ToolTipText = "Disk 1:  " + ((ulong)m_Disk1FreeKBytes * 1024).ToString("#,###") + " free byte";
                }
                myNode.Type = "DIR";
                myNode.Size = 0;
                rootNode.Tag = myNode;
                int p = 0;
                // Load first level
                string dirPath = string.Empty;
                byte pFlags = 0;
                UInt32 pSize = 0;

                do
                {
                    // An empty name ends the listing; continue in a do-while jumps to the
                    // condition, which is then false, so the loop exits.
                    dirPath = m_MykLib.MyK_ReadDirectory(ref pFlags, ref pSize);
                    if (dirPath == string.Empty) continue;
                    //This read filename and attribute to add root node
                    p++;
                    newKey = rootKey + p.ToString();
                    attribNode = new MyNodeAttribute();
                    // Add DIR only
                    if ((pFlags & 0x10) != 0)
                    {
                        subNode = rootNode.Nodes.Add(newKey, dirPath, 1, 1);
                        attribNode.Path = ((MyNodeAttribute)rootNode.Tag).Path + "/" + dirPath;
                        attribNode.Type = "DIR";
                        attribNode.Size = 0;
                        subNode.Tag = attribNode;
                    }
                    // Add FILE (archive attribute)
                    else if ((pFlags & 0x20) != 0)
                    {
                        subNode = rootNode.Nodes.Add(newKey, dirPath, 2, 2);
                        attribNode.Path = ((MyNodeAttribute)rootNode.Tag).Path + "/" + dirPath;
                        attribNode.Type = "FILE";
                        attribNode.Size = pSize;
                        subNode.Tag = attribNode;
                    }
                    // Add ASSOCIATION File MAC/OS (must be ignored -> it is not a directory nor a file)
                    else
                    {
                        subNode = rootNode.Nodes.Add(newKey, dirPath, 3, 3);
                        attribNode.Path = ((MyNodeAttribute)rootNode.Tag).Path + "/" + dirPath;
                        attribNode.Type = "FILE";
                        attribNode.Size = pSize;
                        subNode.Tag = attribNode;
                        MessageBox.Show("File or Directory: " + ((MyNodeAttribute)subNode.Tag).Path + " - Error file type = " + pFlags.ToString());
                    }
                } while (dirPath != string.Empty);
                // The root is expanded when the combo is on index 0 or 1; other nodes start
                // collapsed.
                if (toolStripComboBoxExpand.SelectedIndex <= 1)
                {
                    rootNode.Expand();     // Expand the root node
                }

                // Call iterattive create subnodes
                int counterDir = 0;
                int loadLevel = 1;
                do {
                    counterDir = 0;
                    // jSub takes p once at the start of each pass, so nodes added during the pass
                    // wait for the next pass, when their level matches.
                    for (jSub = p, cSub = 1; cSub <= jSub; cSub++)
                    {
                        if (rootNode.Nodes.Find(rootKey + cSub.ToString(), true) != null)
                        {
                            subNode = rootNode.Nodes.Find(rootKey + cSub.ToString(), true)[0];
                            // TreeNode.Level is 0 for the root, so a loadLevel of 1 selects the
                            // root's direct children.
                            if (((MyNodeAttribute)subNode.Tag).Type == "DIR" && subNode.Level == loadLevel)
                            {
                                // If a folder fails to open, it stays without children and the
                                // scan moves on to the next key.
                                accessState = m_MykLib.MyK_OpenDirectory(((MyNodeAttribute)subNode.Tag).Path);
                                if (accessState == 1)
                                {
                                    // Read directory files
                                    dirPath = string.Empty;
                                    pFlags = 0;
                                    do {
                                        // This read filename and attribute to add the subnode
                                        dirPath = m_MykLib.MyK_ReadDirectory(ref pFlags, ref pSize);
                                        if (dirPath == string.Empty) continue;
                                        p++;
                                        newKey = rootKey + p.ToString();
                                        attribNode = new MyNodeAttribute();
                                        // Add DIR only
                                        if ((pFlags & 0x10) != 0)
                                        {
                                            childNode = subNode.Nodes.Add(newKey, dirPath, 1, 1);
                                            attribNode.Path = ((MyNodeAttribute)subNode.Tag).Path + "/" + dirPath;
                                            attribNode.Type = "DIR";
                                            attribNode.Size = 0;
                                            childNode.Tag = attribNode;
                                            // Only new directories are counted, because only they
                                            // need another pass.
                                            counterDir++;   // Found direcory at this level for next depth
                                        }
                                        // Add FILE (archive attribute)
                                        else if ((pFlags & 0x20) != 0)
                                        {
                                            childNode = subNode.Nodes.Add(newKey, dirPath, 2, 2);
                                            attribNode.Path = ((MyNodeAttribute)subNode.Tag).Path + "/" + dirPath;
                                            attribNode.Type = "FILE";
                                            attribNode.Size = pSize;
                                            childNode.Tag = attribNode;
                                        }
                                        // Add ASSOCIATION File MAC/OS (must be ignored)
                                        else
                                        {
                                            childNode = subNode.Nodes.Add(newKey, dirPath, 3, 3);
                                            attribNode.Path = ((MyNodeAttribute)subNode.Tag).Path + "/" + dirPath;
                                            attribNode.Type = "FILE";
                                            attribNode.Size = pSize;
                                            childNode.Tag = attribNode;
                                            MessageBox.Show("File or Directory: " + ((MyNodeAttribute)childNode.Tag).Path + " - Error file type = " + pFlags.ToString());
                                         }
                                    } while (dirPath != string.Empty);
                                }
                            }
                            // Sleep(0) yields the rest of the time slice after each key is
                            // checked.
                            Thread.Sleep(0);
                        }
                    }
                    loadLevel++;
                } while (counterDir > 0);
            }
            catch (System.Exception ex)
            {
                // An exception stops loading this disk; nodes already added stay in the tree, and
                // the message is shown.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion MyK Structure Functions
    }
}
