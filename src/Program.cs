using System;
using System.Windows.Forms;

namespace MyKManager
{
    static class Program
    {
        /// <summary>
        /// The main entry point: "expert" as the first argument (any case) starts the expert mode.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool isExpertMode = (args.Length > 0) && (args[0].ToLower() == "expert");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmFirst(isExpertMode));
        }
    }
}
