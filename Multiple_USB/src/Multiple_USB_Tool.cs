/*
 * Wraps one Multiple_USB control in a fixed-border window that grows and shrinks to fit it. It
 * passes the control's AddressIsSet on, with the same int, through this form's own AddressIsSet.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Multiple_USB_Tool
{
    /// <summary>
    /// The Multiple USB tool window (the pane's Tool menu and MainForm.CheckDeviceNum): hosts the
    /// Multiple_USB control and hands its AddressIsSet on to the opener.
    /// </summary>
    public class Form1 : Form
    {
        private Multiple_USB.Multiple_USB multiple_USB1;

        public event AddressIsSetEvent AddressIsSet;
        public delegate void AddressIsSetEvent(int As);

        public Form1()
        {
            InitializeComponent();
            // The handler can only be attached after InitializeComponent, since multiple_USB1 is
            // null until that call creates it.
            this.multiple_USB1.AddressIsSet += new Multiple_USB.Multiple_USB.AddressIsSetEvent(multiple_USB1_AddressIsSet);
        }

        private void multiple_USB1_AddressIsSet(int As)
        {
            if (AddressIsSet != null)
            {
                AddressIsSet(As);
            }
        }

        private void InitializeComponent()
        {
            this.multiple_USB1 = new Multiple_USB.Multiple_USB();
            this.SuspendLayout();
            // 
            // multiple_USB1
            // 
            this.multiple_USB1.Location = new System.Drawing.Point(0, 0);
            this.multiple_USB1.Name = "multiple_USB1";
            // 
            // Form1
            // 
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.multiple_USB1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Multiple USB Tool";
            this.ResumeLayout(false);
        }
    }
}
