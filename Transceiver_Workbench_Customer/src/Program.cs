using System;
using System.Windows.Forms;

namespace Transceiver_Workbench_Customer
{
    public static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Must run before any window is created, or it has no effect.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CreateMainForm());
        }

        /// <summary>
        /// The main window as Main runs it.
        /// </summary>
        public static MainForm CreateMainForm()
        {
            return new MainForm();
        }
    }
}
