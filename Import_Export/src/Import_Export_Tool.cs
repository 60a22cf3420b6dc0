/*
 * Shows the Import_Export wizard in a fixed-size, centered window and passes its LoadFolder notice
 * on to this form's own LoadFolder subscribers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Import_Export_Tool
{
    /// <summary>
    /// The Import and Export tool window (the pane's File menu): hosts the Import_Export wizard,
    /// whose Cancel closes this form, and hands its LoadFolder on to the opener.
    /// </summary>
    public class Form1 : Form
    {
        private Import_Export.Import_Export import_Export1;

        public event LoadFolderEvent LoadFolder;
        public delegate void LoadFolderEvent();

        public Form1()
        {
            InitializeComponent();
            // Must come after InitializeComponent, which creates import_Export1.
            this.import_Export1.LoadFolder += new Import_Export.Import_Export.LoadFolderEvent(import_Export1_LoadFolder);
        }

        private void import_Export1_LoadFolder()
        {
            // With no subscribers, the notice is simply dropped.
            if (LoadFolder != null)
            {
                LoadFolder();
            }
        }

        /// <summary>
        /// The client area takes the wizard control's own size.
        /// </summary>
        private void InitializeComponent()
        {
            this.import_Export1 = new Import_Export.Import_Export();
            this.SuspendLayout();
            // 
            // import_Export1
            // 
            this.import_Export1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.import_Export1.Name = "import_Export1";
            // 
            // Form1
            // 
            this.ClientSize = this.import_Export1.Size;
            this.Controls.Add(this.import_Export1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Import and Export";
            this.ResumeLayout(false);
        }
    }
}
