namespace Nonosweeper2011
{
    partial class TournDialog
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
            this.lblCaption1 = new System.Windows.Forms.Label();
            this.lblWidthVal = new System.Windows.Forms.Label();
            this.lblCaption2 = new System.Windows.Forms.Label();
            this.lblHeightVal = new System.Windows.Forms.Label();
            this.lblCaption3 = new System.Windows.Forms.Label();
            this.lblMinesVal = new System.Windows.Forms.Label();
            this.lblCaption4 = new System.Windows.Forms.Label();
            this.lblEndDate = new System.Windows.Forms.Label();
            this.lblCaption5 = new System.Windows.Forms.Label();
            this.lblBest = new System.Windows.Forms.Label();
            this.btnGetTourn = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblCaption1
            // 
            this.lblCaption1.AutoSize = true;
            this.lblCaption1.Location = new System.Drawing.Point(12, 14);
            this.lblCaption1.Name = "lblCaption1";
            this.lblCaption1.Size = new System.Drawing.Size(60, 13);
            this.lblCaption1.TabIndex = 0;
            this.lblCaption1.Text = "Width:";
            // 
            // lblWidthVal
            // 
            this.lblWidthVal.Location = new System.Drawing.Point(90, 14);
            this.lblWidthVal.Name = "lblWidthVal";
            this.lblWidthVal.Size = new System.Drawing.Size(150, 18);
            this.lblWidthVal.TabIndex = 1;
            this.lblWidthVal.Text = "";
            // 
            // lblCaption2
            // 
            this.lblCaption2.AutoSize = true;
            this.lblCaption2.Location = new System.Drawing.Point(12, 38);
            this.lblCaption2.Name = "lblCaption2";
            this.lblCaption2.Size = new System.Drawing.Size(60, 13);
            this.lblCaption2.TabIndex = 2;
            this.lblCaption2.Text = "Height:";
            // 
            // lblHeightVal
            // 
            this.lblHeightVal.Location = new System.Drawing.Point(90, 38);
            this.lblHeightVal.Name = "lblHeightVal";
            this.lblHeightVal.Size = new System.Drawing.Size(150, 18);
            this.lblHeightVal.TabIndex = 3;
            this.lblHeightVal.Text = "";
            // 
            // lblCaption3
            // 
            this.lblCaption3.AutoSize = true;
            this.lblCaption3.Location = new System.Drawing.Point(12, 62);
            this.lblCaption3.Name = "lblCaption3";
            this.lblCaption3.Size = new System.Drawing.Size(60, 13);
            this.lblCaption3.TabIndex = 4;
            this.lblCaption3.Text = "Mines:";
            // 
            // lblMinesVal
            // 
            this.lblMinesVal.Location = new System.Drawing.Point(90, 62);
            this.lblMinesVal.Name = "lblMinesVal";
            this.lblMinesVal.Size = new System.Drawing.Size(150, 18);
            this.lblMinesVal.TabIndex = 5;
            this.lblMinesVal.Text = "";
            // 
            // lblCaption4
            // 
            this.lblCaption4.AutoSize = true;
            this.lblCaption4.Location = new System.Drawing.Point(12, 86);
            this.lblCaption4.Name = "lblCaption4";
            this.lblCaption4.Size = new System.Drawing.Size(60, 13);
            this.lblCaption4.TabIndex = 6;
            this.lblCaption4.Text = "Ends:";
            // 
            // lblEndDate
            // 
            this.lblEndDate.Location = new System.Drawing.Point(90, 86);
            this.lblEndDate.Name = "lblEndDate";
            this.lblEndDate.Size = new System.Drawing.Size(150, 18);
            this.lblEndDate.TabIndex = 7;
            this.lblEndDate.Text = "";
            // 
            // lblCaption5
            // 
            this.lblCaption5.AutoSize = true;
            this.lblCaption5.Location = new System.Drawing.Point(12, 110);
            this.lblCaption5.Name = "lblCaption5";
            this.lblCaption5.Size = new System.Drawing.Size(60, 13);
            this.lblCaption5.TabIndex = 8;
            this.lblCaption5.Text = "Your best:";
            // 
            // lblBest
            // 
            this.lblBest.Location = new System.Drawing.Point(90, 110);
            this.lblBest.Name = "lblBest";
            this.lblBest.Size = new System.Drawing.Size(150, 18);
            this.lblBest.TabIndex = 9;
            this.lblBest.Text = "";
            // 
            // btnGetTourn
            // 
            this.btnGetTourn.Location = new System.Drawing.Point(12, 136);
            this.btnGetTourn.Name = "btnGetTourn";
            this.btnGetTourn.Size = new System.Drawing.Size(110, 23);
            this.btnGetTourn.TabIndex = 10;
            this.btnGetTourn.Text = "Get Tournament";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(170, 136);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(70, 23);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "OK";
            // 
            // TournDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(254, 172);
            this.Controls.Add(this.lblCaption1);
            this.Controls.Add(this.lblWidthVal);
            this.Controls.Add(this.lblCaption2);
            this.Controls.Add(this.lblHeightVal);
            this.Controls.Add(this.lblCaption3);
            this.Controls.Add(this.lblMinesVal);
            this.Controls.Add(this.lblCaption4);
            this.Controls.Add(this.lblEndDate);
            this.Controls.Add(this.lblCaption5);
            this.Controls.Add(this.lblBest);
            this.Controls.Add(this.btnGetTourn);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TournDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Tournament";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblCaption1;
        public System.Windows.Forms.Label lblWidthVal;
        private System.Windows.Forms.Label lblCaption2;
        public System.Windows.Forms.Label lblHeightVal;
        private System.Windows.Forms.Label lblCaption3;
        public System.Windows.Forms.Label lblMinesVal;
        private System.Windows.Forms.Label lblCaption4;
        public System.Windows.Forms.Label lblEndDate;
        private System.Windows.Forms.Label lblCaption5;
        public System.Windows.Forms.Label lblBest;
        public System.Windows.Forms.Button btnGetTourn;
        public System.Windows.Forms.Button btnOK;
    }
}
