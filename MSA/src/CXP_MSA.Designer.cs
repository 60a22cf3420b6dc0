namespace MSA
{
    partial class CXP_MSA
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
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "CXP_MSA";
            this.Load += new System.EventHandler(this.CXP_MSA_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
