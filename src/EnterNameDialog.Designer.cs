namespace Nonosweeper2011
{
    partial class EnterNameDialog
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
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblAcctCode = new System.Windows.Forms.Label();
            this.txtAcctCode = new System.Windows.Forms.TextBox();
            this.btnGetURL = new System.Windows.Forms.Button();
            this.btnUpload = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 12);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(200, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Please enter your name:";
            // 
            // txtName
            // 
            this.txtName.MaxLength = 30;
            this.txtName.Location = new System.Drawing.Point(12, 30);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(276, 20);
            this.txtName.TabIndex = 1;
            // 
            // lblAcctCode
            // 
            this.lblAcctCode.AutoSize = true;
            this.lblAcctCode.Location = new System.Drawing.Point(12, 60);
            this.lblAcctCode.Name = "lblAcctCode";
            this.lblAcctCode.Size = new System.Drawing.Size(200, 13);
            this.lblAcctCode.TabIndex = 2;
            this.lblAcctCode.Text = "Account code (for uploads):";
            // 
            // txtAcctCode
            // 
            this.txtAcctCode.MaxLength = 8;
            this.txtAcctCode.Location = new System.Drawing.Point(12, 78);
            this.txtAcctCode.Name = "txtAcctCode";
            this.txtAcctCode.Size = new System.Drawing.Size(120, 20);
            this.txtAcctCode.TabIndex = 3;
            // 
            // btnGetURL
            // 
            this.btnGetURL.Location = new System.Drawing.Point(12, 114);
            this.btnGetURL.Name = "btnGetURL";
            this.btnGetURL.Size = new System.Drawing.Size(80, 23);
            this.btnGetURL.TabIndex = 4;
            this.btnGetURL.Text = "Get URL";
            // 
            // btnUpload
            // 
            this.btnUpload.Location = new System.Drawing.Point(110, 114);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(80, 23);
            this.btnUpload.TabIndex = 5;
            this.btnUpload.Text = "Upload";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(218, 114);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(70, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            // 
            // EnterNameDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(300, 150);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblAcctCode);
            this.Controls.Add(this.txtAcctCode);
            this.Controls.Add(this.btnGetURL);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnterNameDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Enter Name";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblName;
        public System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblAcctCode;
        public System.Windows.Forms.TextBox txtAcctCode;
        public System.Windows.Forms.Button btnGetURL;
        public System.Windows.Forms.Button btnUpload;
        public System.Windows.Forms.Button btnOK;
    }
}
