namespace Nonosweeper2011
{
    partial class InputAcctCodeDialog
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
            this.lblAcctCode = new System.Windows.Forms.Label();
            this.txtAcctCode = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblAcctCode
            // 
            this.lblAcctCode.AutoSize = true;
            this.lblAcctCode.Location = new System.Drawing.Point(12, 12);
            this.lblAcctCode.Name = "lblAcctCode";
            this.lblAcctCode.Size = new System.Drawing.Size(200, 13);
            this.lblAcctCode.TabIndex = 0;
            this.lblAcctCode.Text = "Account code (8 characters):";
            // 
            // txtAcctCode
            // 
            this.txtAcctCode.Location = new System.Drawing.Point(12, 30);
            this.txtAcctCode.Name = "txtAcctCode";
            this.txtAcctCode.Size = new System.Drawing.Size(206, 20);
            this.txtAcctCode.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(148, 60);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(70, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            // 
            // InputAcctCodeDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(230, 95);
            this.Controls.Add(this.lblAcctCode);
            this.Controls.Add(this.txtAcctCode);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputAcctCodeDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit User Details";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblAcctCode;
        public System.Windows.Forms.TextBox txtAcctCode;
        public System.Windows.Forms.Button btnOK;
    }
}
