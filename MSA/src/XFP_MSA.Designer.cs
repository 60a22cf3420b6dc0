namespace MSA
{
    partial class XFP_MSA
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

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "XFP_MSA";
            this.Load += new System.EventHandler(this.XFP_MSA_Load);
            this.ResumeLayout(false);
        }
    }
}
