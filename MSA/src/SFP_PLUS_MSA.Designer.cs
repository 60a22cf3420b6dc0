#region Using Directives

using System;
#endregion

namespace MSA
{
    public partial class SFP_PLUS_MSA
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SFP_MSA
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.Name = "SFP_MSA";
            this.Load += new System.EventHandler(this.SFP_PLUS_MSA_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
