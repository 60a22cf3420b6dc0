using System;
using System.Windows.Forms;

namespace MSA
{
    static class Program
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
            Application.Run(CreateForm());
        }

        /// <summary>
        /// The "MSA" window: the MSA control, which shows the page of the module type named in
        /// edriver_config.ini.
        /// </summary>
        static Form CreateForm()
        {
            Form form = new Form();
            MSA msa = new MSA();
            // The CFP and BOA pages auto update in a loop on this thread; like the main program, the
            // window takes its clicks (Stop Auto Update) at each busy notice of a page.
            msa.IsDoing += text => Application.DoEvents();
            form.Text = msa.Text;
            form.Icon = Properties.Resources.form_icon;
            form.ClientSize = msa.Size;
            msa.Dock = DockStyle.Fill;
            form.Controls.Add(msa);
            return form;
        }
    }
}
