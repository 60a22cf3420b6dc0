/*
 * Wraps one Records_Repeat control, docked to fill the window, whose client area starts at the
 * control's size. It passes the control's two bool events on to this form's SetRecordMode and
 * SetRepeatMode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Records_Repeat_Tool
{
    /// <summary>
    /// The Records Repeat tool window (the pane's Menu_Tool_Records_Click): hosts the
    /// Records_Repeat control and hands its record and repeat mode changes on to the opener.
    /// </summary>
    public class Form1 : Form
    {
        private Records_Repeat.Records_Repeat records_Repeat1;

        public event RecordEvent SetRecordMode;
        public event RepeatEvent SetRepeatMode;
        public delegate void RecordEvent(bool value);
        public delegate void RepeatEvent(bool value);

        public Form1()
        {
            InitializeComponent();
            // Both handlers are attached only after InitializeComponent has created
            // records_Repeat1; before that the field is null.
            this.records_Repeat1.SetRecordMode += new Records_Repeat.Records_Repeat.RecordEvent(records_Repeat1_SetRecordMode);
            this.records_Repeat1.SetRepeatMode += new Records_Repeat.Records_Repeat.RepeatEvent(records_Repeat1_SetRepeatMode);
        }

        private void records_Repeat1_SetRecordMode(bool value)
        {
            // With no subscriber the change is dropped; the null check keeps an unhandled event
            // from throwing.
            if (SetRecordMode != null)
            {
                SetRecordMode(value);
            }
        }

        private void records_Repeat1_SetRepeatMode(bool value)
        {
            if (SetRepeatMode != null)
            {
                SetRepeatMode(value);
            }
        }

        private void InitializeComponent()
        {
            this.records_Repeat1 = new Records_Repeat.Records_Repeat();
            this.SuspendLayout();
            // 
            // records_Repeat1
            // 
            this.records_Repeat1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.records_Repeat1.Name = "records_Repeat1";
            // 
            // Form1
            // 
            this.ClientSize = this.records_Repeat1.Size;
            this.Controls.Add(this.records_Repeat1);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Records Repeat Tool";
            this.ResumeLayout(false);
        }
    }
}
