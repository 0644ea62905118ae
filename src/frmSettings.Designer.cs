namespace MyKManager
{
    partial class frmSettings
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericNodeID;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBitRate;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.numericNodeID = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBitRate = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Size = new System.Drawing.Size(90, 16);
            this.label1.Text = "CAN node ID";
            this.numericNodeID.Location = new System.Drawing.Point(110, 14);
            this.numericNodeID.Size = new System.Drawing.Size(100, 20);
            this.numericNodeID.Minimum = 1;
            this.numericNodeID.Maximum = 127;
            this.label2.Location = new System.Drawing.Point(12, 46);
            this.label2.Size = new System.Drawing.Size(90, 16);
            this.label2.Text = "CAN bit rate";
            this.comboBitRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBitRate.Items.AddRange(new object[] {
            "1000 kbit/s",
            "800 kbit/s",
            "500 kbit/s",
            "250 kbit/s",
            "125 kbit/s",
            "100 kbit/s",
            "50 kbit/s",
            "20 kbit/s",
            "10 kbit/s"});
            this.comboBitRate.Location = new System.Drawing.Point(110, 43);
            this.comboBitRate.Size = new System.Drawing.Size(100, 21);
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(54, 80);
            this.btnOK.Size = new System.Drawing.Size(75, 26);
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(135, 80);
            this.btnCancel.Size = new System.Drawing.Size(75, 26);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(224, 118);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numericNodeID);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBitRate);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CAN Settings";
        }
        #endregion
    }
}
