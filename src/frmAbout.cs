using System;
using System.Windows.Forms;

namespace MyKManager
{
    /// <summary>
    /// Name and version of the program
    /// </summary>
    public partial class frmAbout : Form
    {
        public frmAbout()
        {
            InitializeComponent();
            labelVersion.Text = "Version " + typeof(frmAbout).Assembly.GetName().Version.ToString();
        }
    }
}
