namespace MSA_Table_128Word
{
    partial class MSA_Table_128Word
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
            this.Name = "MSA_Table_128Word";
            this.Load += new System.EventHandler(this.MSA_Table_128Word_Load);
            this.ResumeLayout(false);
        }
    }
}
