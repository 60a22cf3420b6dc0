namespace ctrl_alm
{
    partial class Ctrl_VALRERO_H_M_new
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
            // Ctrl_VALRERO_H_M_new
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "Ctrl_VALRERO_H_M_new";
            this.Size = new System.Drawing.Size(200, 185);
            this.Load += new System.EventHandler(this.Ctrl_VALRERO_H_M_new_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
