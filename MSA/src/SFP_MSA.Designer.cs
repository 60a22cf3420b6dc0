namespace MSA
{
    partial class SFP_MSA
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SFP_MSA
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "SFP_MSA";
            this.Load += new System.EventHandler(this.SFP_MSA_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
