/*
 * Shows a fixed dialog with the program name and a version line filled in at construction; OK
 * closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Transceiver_Workbench_Customer
{
    /// <summary>
    /// The pane's About window: the program's name and version.
    /// </summary>
    public class About : Form
    {
        private Label Lb_Name;
        private Label Lb_Version;
        private Button Bt_OK;

        public About()
        {
            InitializeComponent();
            // Set here rather than in InitializeComponent, so the label shows the running
            // application's ProductVersion.
            this.Lb_Version.Text = "Version " + Application.ProductVersion;
        }

        private void Bt_OK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.Lb_Name = new System.Windows.Forms.Label();
            this.Lb_Version = new System.Windows.Forms.Label();
            this.Bt_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Lb_Name
            // 
            this.Lb_Name.AutoSize = true;
            this.Lb_Name.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.Lb_Name.Location = new System.Drawing.Point(12, 15);
            this.Lb_Name.Name = "Lb_Name";
            this.Lb_Name.Text = "Transceiver Workbench™ Customer";
            // 
            // Lb_Version
            // 
            this.Lb_Version.AutoSize = true;
            this.Lb_Version.Font = new System.Drawing.Font("Tahoma", 8F);
            this.Lb_Version.Location = new System.Drawing.Point(12, 40);
            this.Lb_Version.Name = "Lb_Version";
            // 
            // Bt_OK
            // 
            this.Bt_OK.BackColor = System.Drawing.Color.White;
            this.Bt_OK.Location = new System.Drawing.Point(197, 70);
            this.Bt_OK.Name = "Bt_OK";
            this.Bt_OK.Size = new System.Drawing.Size(75, 23);
            this.Bt_OK.Text = "OK";
            this.Bt_OK.Click += new System.EventHandler(this.Bt_OK_Click);
            // 
            // About
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(284, 105);
            this.Controls.Add(this.Lb_Name);
            this.Controls.Add(this.Lb_Version);
            this.Controls.Add(this.Bt_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
