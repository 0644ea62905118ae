namespace MyKManager
{
    partial class frmFirst
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStripFirst = new System.Windows.Forms.MenuStrip();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.formatDisk0ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.formatDisK1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuUpdateBios = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuResetPassword = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonImportFiles = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonExportFiles = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonImportDir = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonExportDir = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMakeDir = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripComboBoxExpand = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAbout = new System.Windows.Forms.ToolStripButton();
            this.statusStripMain = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelErr = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressGlobal = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabelKbytes = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBoxConnection = new System.Windows.Forms.GroupBox();
            this.lblDescMyK = new System.Windows.Forms.Label();
            this.comboMyK = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBaudrate = new System.Windows.Forms.ComboBox();
            this.btnFind = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.labelVersion = new System.Windows.Forms.Label();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.treeViewDir = new System.Windows.Forms.TreeView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnStartStop = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.checkBoxOnGrid = new System.Windows.Forms.CheckBox();
            this.checkBoxToFile = new System.Windows.Forms.CheckBox();
            this.labelLogCounter = new System.Windows.Forms.Label();
            this.lblRows = new System.Windows.Forms.Label();
            this.groupBoxOptions = new System.Windows.Forms.GroupBox();
            this.radioButtonAll = new System.Windows.Forms.RadioButton();
            this.radioButtonSelected = new System.Windows.Forms.RadioButton();
            this.checkBoxCSDO = new System.Windows.Forms.CheckBox();
            this.checkBoxSSDOnoPC = new System.Windows.Forms.CheckBox();
            this.checkBoxSSDOPC = new System.Windows.Forms.CheckBox();
            this.checkBoxMPDO = new System.Windows.Forms.CheckBox();
            this.checkBoxOthers = new System.Windows.Forms.CheckBox();
            this.label18 = new System.Windows.Forms.Label();
            this.comboSource = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.comboDest = new System.Windows.Forms.ComboBox();
            this.groupBoxRead = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textNodeID = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textAddress = new System.Windows.Forms.TextBox();
            this.labelSubIndex = new System.Windows.Forms.Label();
            this.textBoxSubIndex = new System.Windows.Forms.TextBox();
            this.checkBoxModbus = new System.Windows.Forms.CheckBox();
            this.labelIndex1 = new System.Windows.Forms.Label();
            this.labelIndex2 = new System.Windows.Forms.Label();
            this.labelIndex3 = new System.Windows.Forms.Label();
            this.buttonSend = new System.Windows.Forms.Button();
            this.labelValRead = new System.Windows.Forms.Label();
            this.groupBoxExpert = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxValue = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.comboBytes = new System.Windows.Forms.ComboBox();
            this.buttonWrite = new System.Windows.Forms.Button();
            this.dataGridViewLog = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column13 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column14 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBaudRS485 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboSetRS485 = new System.Windows.Forms.ComboBox();
            this.timerCAN = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorkerFirst = new System.ComponentModel.BackgroundWorker();
            // 
            // menuStripFirst
            // 
            this.menuStripFirst.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            new System.Windows.Forms.ToolStripMenuItem("&File", null, new System.Windows.Forms.ToolStripItem[] { this.exitToolStripMenuItem }),
            this.toolStripMenuTools});
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            this.toolStripMenuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.formatDisk0ToolStripMenuItem,
            this.formatDisK1ToolStripMenuItem,
            this.toolStripMenuSettings,
            this.toolStripMenuUpdateBios,
            this.toolStripMenuResetPassword});
            this.toolStripMenuTools.Text = "&Tools";
            this.formatDisk0ToolStripMenuItem.Text = "Format Disk 0";
            this.formatDisk0ToolStripMenuItem.Click += new System.EventHandler(this.formatDisk0ToolStripMenuItem_Click);
            this.formatDisK1ToolStripMenuItem.Text = "Format Disk 1";
            this.formatDisK1ToolStripMenuItem.Click += new System.EventHandler(this.formatDisK1ToolStripMenuItem_Click);
            this.toolStripMenuSettings.Text = "Settings";
            this.toolStripMenuSettings.Click += new System.EventHandler(this.toolStripMenuSettings_Click);
            this.toolStripMenuUpdateBios.Text = "Update BIOS";
            this.toolStripMenuResetPassword.Text = "Reset Password";
            // 
            // toolStripMain
            // 
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonImportFiles,
            this.toolStripButtonExportFiles,
            this.toolStripButtonImportDir,
            this.toolStripButtonExportDir,
            this.toolStripButtonMakeDir,
            this.toolStripButtonRemove,
            this.toolStripComboBoxExpand,
            this.toolStripButtonHelp,
            this.toolStripButtonAbout});
            this.toolStripButtonImportFiles.Text = "Import Files";
            this.toolStripButtonExportFiles.Text = "Export Files";
            this.toolStripButtonImportDir.Text = "Import Dir";
            this.toolStripButtonExportDir.Text = "Export Dir";
            this.toolStripButtonMakeDir.Text = "Make Dir";
            this.toolStripButtonRemove.Text = "Remove";
            this.toolStripComboBoxExpand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxExpand.Items.AddRange(new object[] {
            "Root only",
            "Expand all",
            "Collapse all"});
            this.toolStripComboBoxExpand.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxExpand_SelectedIndexChanged);
            this.toolStripButtonHelp.Text = "Help";
            this.toolStripButtonHelp.Click += new System.EventHandler(this.toolStripButtonHelp_Click);
            this.toolStripButtonAbout.Text = "About";
            this.toolStripButtonAbout.Click += new System.EventHandler(this.toolStripButtonAbout_Click);
            // 
            // statusStripMain
            // 
            this.statusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelErr,
            this.toolStripProgressGlobal,
            this.toolStripStatusLabelKbytes});
            this.toolStripStatusLabelErr.Spring = true;
            this.toolStripStatusLabelErr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripProgressGlobal.Visible = false;
            // 
            // groupBoxConnection
            // 
            this.groupBoxConnection.Controls.Add(this.lblDescMyK);
            this.groupBoxConnection.Controls.Add(this.comboMyK);
            this.groupBoxConnection.Controls.Add(this.label3);
            this.groupBoxConnection.Controls.Add(this.comboBaudrate);
            this.groupBoxConnection.Controls.Add(this.btnFind);
            this.groupBoxConnection.Controls.Add(this.btnOpen);
            this.groupBoxConnection.Controls.Add(this.labelVersion);
            this.groupBoxConnection.Location = new System.Drawing.Point(8, 56);
            this.groupBoxConnection.Size = new System.Drawing.Size(168, 190);
            this.groupBoxConnection.Text = "Connection";
            this.lblDescMyK.Location = new System.Drawing.Point(8, 20);
            this.lblDescMyK.Size = new System.Drawing.Size(150, 16);
            this.lblDescMyK.Text = "MyK device";
            this.comboMyK.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMyK.Location = new System.Drawing.Point(8, 38);
            this.comboMyK.Size = new System.Drawing.Size(150, 21);
            this.label3.Location = new System.Drawing.Point(8, 66);
            this.label3.Size = new System.Drawing.Size(150, 16);
            this.label3.Text = "Link rate (bit/s)";
            this.comboBaudrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBaudrate.Items.AddRange(new object[] {
            "115200",
            "230400",
            "460800",
            "921600"});
            this.comboBaudrate.Location = new System.Drawing.Point(8, 84);
            this.comboBaudrate.Size = new System.Drawing.Size(150, 21);
            this.btnFind.Location = new System.Drawing.Point(8, 116);
            this.btnFind.Size = new System.Drawing.Size(70, 26);
            this.btnFind.Text = "Find";
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            this.btnOpen.Location = new System.Drawing.Point(84, 116);
            this.btnOpen.Size = new System.Drawing.Size(74, 26);
            this.btnOpen.Text = "Connect";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            this.labelVersion.Location = new System.Drawing.Point(8, 152);
            this.labelVersion.Size = new System.Drawing.Size(150, 30);
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabPage1);
            this.tabControlMain.Controls.Add(this.tabPage2);
            this.tabControlMain.Controls.Add(this.tabPage3);
            this.tabControlMain.Location = new System.Drawing.Point(184, 56);
            this.tabControlMain.Size = new System.Drawing.Size(816, 569);
            this.tabPage1.Controls.Add(this.treeViewDir);
            this.tabPage1.Text = "Files";
            this.treeViewDir.AllowDrop = true;
            this.treeViewDir.HideSelection = false;
            this.treeViewDir.ShowNodeToolTips = true;
            this.treeViewDir.Location = new System.Drawing.Point(0, 0);
            this.treeViewDir.Size = new System.Drawing.Size(808, 543);
            this.treeViewDir.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewDir_DragDrop);
            this.treeViewDir.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewDir_DragEnter);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.btnStartStop);
            this.tabPage2.Controls.Add(this.btnClear);
            this.tabPage2.Controls.Add(this.checkBoxOnGrid);
            this.tabPage2.Controls.Add(this.checkBoxToFile);
            this.tabPage2.Controls.Add(this.labelLogCounter);
            this.tabPage2.Controls.Add(this.lblRows);
            this.tabPage2.Controls.Add(this.groupBoxOptions);
            this.tabPage2.Controls.Add(this.groupBoxRead);
            this.tabPage2.Controls.Add(this.groupBoxExpert);
            this.tabPage2.Controls.Add(this.dataGridViewLog);
            this.tabPage2.Text = "CAN Monitor";
            this.btnStartStop.Location = new System.Drawing.Point(6, 8);
            this.btnStartStop.Size = new System.Drawing.Size(110, 26);
            this.btnStartStop.Text = "Start Monitor";
            this.btnStartStop.Click += new System.EventHandler(this.btnStartStop_Click);
            this.btnClear.Location = new System.Drawing.Point(6, 40);
            this.btnClear.Size = new System.Drawing.Size(110, 26);
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            this.checkBoxOnGrid.Checked = true;
            this.checkBoxOnGrid.Location = new System.Drawing.Point(6, 72);
            this.checkBoxOnGrid.Size = new System.Drawing.Size(110, 20);
            this.checkBoxOnGrid.Text = "Show on grid";
            this.checkBoxOnGrid.CheckedChanged += new System.EventHandler(this.checkBoxOnGrid_CheckedChanged);
            this.checkBoxToFile.Location = new System.Drawing.Point(6, 94);
            this.checkBoxToFile.Size = new System.Drawing.Size(110, 20);
            this.checkBoxToFile.Text = "Log to file";
            this.labelLogCounter.Location = new System.Drawing.Point(6, 124);
            this.labelLogCounter.Size = new System.Drawing.Size(40, 16);
            this.labelLogCounter.Text = "Rows:";
            this.lblRows.Location = new System.Drawing.Point(48, 124);
            this.lblRows.Size = new System.Drawing.Size(68, 16);
            this.lblRows.Text = "0";
            // 
            // groupBoxOptions
            // 
            this.groupBoxOptions.Controls.Add(this.radioButtonAll);
            this.groupBoxOptions.Controls.Add(this.radioButtonSelected);
            this.groupBoxOptions.Controls.Add(this.checkBoxCSDO);
            this.groupBoxOptions.Controls.Add(this.checkBoxSSDOnoPC);
            this.groupBoxOptions.Controls.Add(this.checkBoxSSDOPC);
            this.groupBoxOptions.Controls.Add(this.checkBoxMPDO);
            this.groupBoxOptions.Controls.Add(this.checkBoxOthers);
            this.groupBoxOptions.Controls.Add(this.label18);
            this.groupBoxOptions.Controls.Add(this.comboSource);
            this.groupBoxOptions.Controls.Add(this.label20);
            this.groupBoxOptions.Controls.Add(this.comboDest);
            this.groupBoxOptions.Location = new System.Drawing.Point(122, 2);
            this.groupBoxOptions.Size = new System.Drawing.Size(272, 156);
            this.groupBoxOptions.Text = "Filters";
            this.radioButtonAll.Checked = true;
            this.radioButtonAll.Location = new System.Drawing.Point(8, 18);
            this.radioButtonAll.Size = new System.Drawing.Size(60, 20);
            this.radioButtonAll.Text = "All";
            this.radioButtonAll.CheckedChanged += new System.EventHandler(this.radioButtonAll_CheckedChanged);
            this.radioButtonSelected.Location = new System.Drawing.Point(80, 18);
            this.radioButtonSelected.Size = new System.Drawing.Size(90, 20);
            this.radioButtonSelected.Text = "Selected";
            this.radioButtonSelected.CheckedChanged += new System.EventHandler(this.radioButtonSelected_CheckedChanged);
            this.checkBoxCSDO.Checked = true;
            this.checkBoxCSDO.Location = new System.Drawing.Point(8, 42);
            this.checkBoxCSDO.Size = new System.Drawing.Size(120, 20);
            this.checkBoxCSDO.Text = "CSDO";
            this.checkBoxCSDO.CheckedChanged += new System.EventHandler(this.checkBoxCSDO_CheckedChanged);
            this.checkBoxSSDOnoPC.Checked = true;
            this.checkBoxSSDOnoPC.Location = new System.Drawing.Point(8, 64);
            this.checkBoxSSDOnoPC.Size = new System.Drawing.Size(120, 20);
            this.checkBoxSSDOnoPC.Text = "SSDO not to PC";
            this.checkBoxSSDOnoPC.CheckedChanged += new System.EventHandler(this.checkBoxSSDOnoPC_CheckedChanged);
            this.checkBoxSSDOPC.Checked = true;
            this.checkBoxSSDOPC.Location = new System.Drawing.Point(8, 86);
            this.checkBoxSSDOPC.Size = new System.Drawing.Size(120, 20);
            this.checkBoxSSDOPC.Text = "SSDO to PC";
            this.checkBoxSSDOPC.CheckedChanged += new System.EventHandler(this.checkBoxSSDOPC_CheckedChanged);
            this.checkBoxMPDO.Checked = true;
            this.checkBoxMPDO.Location = new System.Drawing.Point(140, 42);
            this.checkBoxMPDO.Size = new System.Drawing.Size(120, 20);
            this.checkBoxMPDO.Text = "MPDO";
            this.checkBoxMPDO.CheckedChanged += new System.EventHandler(this.checkBoxMPDO_CheckedChanged);
            this.checkBoxOthers.Checked = true;
            this.checkBoxOthers.Location = new System.Drawing.Point(140, 64);
            this.checkBoxOthers.Size = new System.Drawing.Size(120, 20);
            this.checkBoxOthers.Text = "Others";
            this.checkBoxOthers.CheckedChanged += new System.EventHandler(this.checkBoxOthers_CheckedChanged);
            this.label18.Location = new System.Drawing.Point(8, 118);
            this.label18.Size = new System.Drawing.Size(48, 16);
            this.label18.Text = "Source";
            this.comboSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSource.Location = new System.Drawing.Point(56, 114);
            this.comboSource.Size = new System.Drawing.Size(70, 21);
            this.comboSource.SelectedIndexChanged += new System.EventHandler(this.comboSource_SelectedIndexChanged);
            this.label20.Location = new System.Drawing.Point(140, 118);
            this.label20.Size = new System.Drawing.Size(48, 16);
            this.label20.Text = "Dest.";
            this.comboDest.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboDest.Location = new System.Drawing.Point(188, 114);
            this.comboDest.Size = new System.Drawing.Size(70, 21);
            this.comboDest.SelectedIndexChanged += new System.EventHandler(this.comboDest_SelectedIndexChanged);
            // 
            // groupBoxRead
            // 
            this.groupBoxRead.Controls.Add(this.label4);
            this.groupBoxRead.Controls.Add(this.textNodeID);
            this.groupBoxRead.Controls.Add(this.label5);
            this.groupBoxRead.Controls.Add(this.textAddress);
            this.groupBoxRead.Controls.Add(this.labelSubIndex);
            this.groupBoxRead.Controls.Add(this.textBoxSubIndex);
            this.groupBoxRead.Controls.Add(this.checkBoxModbus);
            this.groupBoxRead.Controls.Add(this.labelIndex1);
            this.groupBoxRead.Controls.Add(this.labelIndex2);
            this.groupBoxRead.Controls.Add(this.labelIndex3);
            this.groupBoxRead.Controls.Add(this.buttonSend);
            this.groupBoxRead.Controls.Add(this.labelValRead);
            this.groupBoxRead.Location = new System.Drawing.Point(400, 2);
            this.groupBoxRead.Size = new System.Drawing.Size(232, 156);
            this.groupBoxRead.Text = "Read (SDO)";
            this.label4.Location = new System.Drawing.Point(8, 21);
            this.label4.Size = new System.Drawing.Size(80, 16);
            this.label4.Text = "Node ID";
            this.textNodeID.Location = new System.Drawing.Point(90, 18);
            this.textNodeID.Size = new System.Drawing.Size(40, 20);
            this.textNodeID.Text = "5";
            this.label5.Location = new System.Drawing.Point(8, 47);
            this.label5.Size = new System.Drawing.Size(80, 16);
            this.label5.Text = "Address (hex)";
            this.textAddress.Location = new System.Drawing.Point(90, 44);
            this.textAddress.Size = new System.Drawing.Size(50, 20);
            this.textAddress.Text = "0100";
            this.textAddress.TextChanged += new System.EventHandler(this.textAddress_TextChanged);
            this.labelSubIndex.Location = new System.Drawing.Point(8, 73);
            this.labelSubIndex.Size = new System.Drawing.Size(80, 16);
            this.labelSubIndex.Text = "Subindex (hex)";
            this.textBoxSubIndex.Location = new System.Drawing.Point(90, 70);
            this.textBoxSubIndex.Size = new System.Drawing.Size(50, 20);
            this.textBoxSubIndex.Text = "00";
            this.textBoxSubIndex.TextChanged += new System.EventHandler(this.textBoxSubIndex_TextChanged);
            this.checkBoxModbus.Checked = true;
            this.checkBoxModbus.Location = new System.Drawing.Point(146, 18);
            this.checkBoxModbus.Size = new System.Drawing.Size(80, 20);
            this.checkBoxModbus.Text = "Modbus";
            this.checkBoxModbus.CheckedChanged += new System.EventHandler(this.checkBoxModbus_CheckedChanged);
            this.labelIndex1.Location = new System.Drawing.Point(146, 47);
            this.labelIndex1.Size = new System.Drawing.Size(24, 16);
            this.labelIndex2.Location = new System.Drawing.Point(172, 47);
            this.labelIndex2.Size = new System.Drawing.Size(24, 16);
            this.labelIndex3.Location = new System.Drawing.Point(198, 47);
            this.labelIndex3.Size = new System.Drawing.Size(24, 16);
            this.buttonSend.Location = new System.Drawing.Point(8, 98);
            this.buttonSend.Size = new System.Drawing.Size(80, 26);
            this.buttonSend.Text = "Read";
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            this.labelValRead.Location = new System.Drawing.Point(8, 130);
            this.labelValRead.Size = new System.Drawing.Size(216, 18);
            // 
            // groupBoxExpert
            // 
            this.groupBoxExpert.Controls.Add(this.label10);
            this.groupBoxExpert.Controls.Add(this.textBoxValue);
            this.groupBoxExpert.Controls.Add(this.label19);
            this.groupBoxExpert.Controls.Add(this.comboBytes);
            this.groupBoxExpert.Controls.Add(this.buttonWrite);
            this.groupBoxExpert.Location = new System.Drawing.Point(638, 2);
            this.groupBoxExpert.Size = new System.Drawing.Size(164, 156);
            this.groupBoxExpert.Text = "Write (SDO)";
            this.groupBoxExpert.Visible = false;
            this.label10.Location = new System.Drawing.Point(8, 21);
            this.label10.Size = new System.Drawing.Size(44, 16);
            this.label10.Text = "Value";
            this.textBoxValue.Location = new System.Drawing.Point(54, 18);
            this.textBoxValue.Size = new System.Drawing.Size(100, 20);
            this.textBoxValue.Text = "0";
            this.label19.Location = new System.Drawing.Point(8, 47);
            this.label19.Size = new System.Drawing.Size(44, 16);
            this.label19.Text = "Bytes";
            this.comboBytes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBytes.Items.AddRange(new object[] {
            "1",
            "2",
            "4"});
            this.comboBytes.Location = new System.Drawing.Point(54, 44);
            this.comboBytes.Size = new System.Drawing.Size(50, 21);
            this.buttonWrite.Location = new System.Drawing.Point(8, 98);
            this.buttonWrite.Size = new System.Drawing.Size(80, 26);
            this.buttonWrite.Text = "Write";
            this.buttonWrite.Click += new System.EventHandler(this.buttonWrite_Click);
            // 
            // dataGridViewLog
            // 
            this.dataGridViewLog.AllowUserToAddRows = false;
            this.dataGridViewLog.ReadOnly = true;
            this.dataGridViewLog.RowHeadersVisible = false;
            this.dataGridViewLog.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column11,
            this.Column5,
            this.Column8,
            this.Column9,
            this.Column7,
            this.Column6,
            this.Column10,
            this.Column12,
            this.Column13,
            this.Column14,
            this.Column3,
            this.Column4});
            this.dataGridViewLog.Location = new System.Drawing.Point(2, 164);
            this.dataGridViewLog.Size = new System.Drawing.Size(804, 374);
            this.Column1.HeaderText = "Time (s)";
            this.Column1.Width = 70;
            this.Column2.HeaderText = "COB-ID";
            this.Column2.Width = 70;
            this.Column11.HeaderText = "DLC";
            this.Column11.Width = 35;
            this.Column5.HeaderText = "Data";
            this.Column5.Width = 160;
            this.Column8.HeaderText = "Source";
            this.Column8.Width = 50;
            this.Column9.HeaderText = "Dest.";
            this.Column9.Width = 50;
            this.Column7.HeaderText = "Index";
            this.Column7.Width = 60;
            this.Column6.HeaderText = "Value (hex)";
            this.Column6.Width = 70;
            this.Column10.HeaderText = "Value";
            this.Column10.Width = 70;
            this.Column12.HeaderText = "Description";
            this.Column12.Width = 200;
            this.Column13.HeaderText = "Error";
            this.Column13.Width = 70;
            this.Column14.HeaderText = "Error description";
            this.Column14.Width = 110;
            this.Column3.HeaderText = "Frame";
            this.Column3.Width = 110;
            this.Column4.HeaderText = "Type";
            this.Column4.Width = 80;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.label1);
            this.tabPage3.Controls.Add(this.comboBaudRS485);
            this.tabPage3.Controls.Add(this.label2);
            this.tabPage3.Controls.Add(this.comboSetRS485);
            this.tabPage3.Text = "RS485";
            this.label1.Location = new System.Drawing.Point(8, 14);
            this.label1.Size = new System.Drawing.Size(80, 16);
            this.label1.Text = "Baud rate";
            this.comboBaudRS485.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBaudRS485.Items.AddRange(new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "76800",
            "115200",
            "230400"});
            this.comboBaudRS485.Location = new System.Drawing.Point(90, 10);
            this.comboBaudRS485.Size = new System.Drawing.Size(100, 21);
            this.label2.Location = new System.Drawing.Point(8, 42);
            this.label2.Size = new System.Drawing.Size(80, 16);
            this.label2.Text = "Parity";
            this.comboSetRS485.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSetRS485.Items.AddRange(new object[] {
            "None",
            "Odd",
            "Even",
            "Mark"});
            this.comboSetRS485.Location = new System.Drawing.Point(90, 38);
            this.comboSetRS485.Size = new System.Drawing.Size(100, 21);
            // 
            // timerCAN
            // 
            this.timerCAN.Interval = 100;
            this.timerCAN.Tick += new System.EventHandler(this.timerCAN_Tick);
            // 
            // backgroundWorkerFirst
            // 
            this.backgroundWorkerFirst.WorkerReportsProgress = true;
            this.backgroundWorkerFirst.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerFirst_DoWork);
            this.backgroundWorkerFirst.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerFirst_ProgressChanged);
            this.backgroundWorkerFirst.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerFirst_RunWorkerCompleted);
            // 
            // frmFirst
            // 
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.tabControlMain);
            this.Controls.Add(this.groupBoxConnection);
            this.Controls.Add(this.toolStripMain);
            this.Controls.Add(this.menuStripFirst);
            this.Controls.Add(this.statusStripMain);
            this.MainMenuStrip = this.menuStripFirst;
            this.Text = "MyK Manager";
            this.Activated += new System.EventHandler(this.frmFirst_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmFirst_FormClosed);
            this.Resize += new System.EventHandler(this.frmFirst_Resize);
        }
        #endregion
    }
}
