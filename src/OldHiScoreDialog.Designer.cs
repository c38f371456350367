namespace Nonosweeper2011
{
    partial class OldHiScoreDialog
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
            this.lblLevel1 = new System.Windows.Forms.Label();
            this.lblBTime = new System.Windows.Forms.Label();
            this.lblBName = new System.Windows.Forms.Label();
            this.lblLevel2 = new System.Windows.Forms.Label();
            this.lblITime = new System.Windows.Forms.Label();
            this.lblIName = new System.Windows.Forms.Label();
            this.lblLevel3 = new System.Windows.Forms.Label();
            this.lblETime = new System.Windows.Forms.Label();
            this.lblEName = new System.Windows.Forms.Label();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblLevel1
            // 
            this.lblLevel1.AutoSize = true;
            this.lblLevel1.Location = new System.Drawing.Point(12, 14);
            this.lblLevel1.Name = "lblLevel1";
            this.lblLevel1.Size = new System.Drawing.Size(70, 13);
            this.lblLevel1.TabIndex = 0;
            this.lblLevel1.Text = "Beginner:";
            // 
            // lblBTime
            // 
            this.lblBTime.Location = new System.Drawing.Point(90, 14);
            this.lblBTime.Name = "lblBTime";
            this.lblBTime.Size = new System.Drawing.Size(100, 18);
            this.lblBTime.TabIndex = 1;
            this.lblBTime.Text = "";
            // 
            // lblBName
            // 
            this.lblBName.Location = new System.Drawing.Point(196, 14);
            this.lblBName.Name = "lblBName";
            this.lblBName.Size = new System.Drawing.Size(130, 18);
            this.lblBName.TabIndex = 2;
            this.lblBName.Text = "";
            // 
            // lblLevel2
            // 
            this.lblLevel2.AutoSize = true;
            this.lblLevel2.Location = new System.Drawing.Point(12, 38);
            this.lblLevel2.Name = "lblLevel2";
            this.lblLevel2.Size = new System.Drawing.Size(70, 13);
            this.lblLevel2.TabIndex = 3;
            this.lblLevel2.Text = "Intermediate:";
            // 
            // lblITime
            // 
            this.lblITime.Location = new System.Drawing.Point(90, 38);
            this.lblITime.Name = "lblITime";
            this.lblITime.Size = new System.Drawing.Size(100, 18);
            this.lblITime.TabIndex = 4;
            this.lblITime.Text = "";
            // 
            // lblIName
            // 
            this.lblIName.Location = new System.Drawing.Point(196, 38);
            this.lblIName.Name = "lblIName";
            this.lblIName.Size = new System.Drawing.Size(130, 18);
            this.lblIName.TabIndex = 5;
            this.lblIName.Text = "";
            // 
            // lblLevel3
            // 
            this.lblLevel3.AutoSize = true;
            this.lblLevel3.Location = new System.Drawing.Point(12, 62);
            this.lblLevel3.Name = "lblLevel3";
            this.lblLevel3.Size = new System.Drawing.Size(70, 13);
            this.lblLevel3.TabIndex = 6;
            this.lblLevel3.Text = "Expert:";
            // 
            // lblETime
            // 
            this.lblETime.Location = new System.Drawing.Point(90, 62);
            this.lblETime.Name = "lblETime";
            this.lblETime.Size = new System.Drawing.Size(100, 18);
            this.lblETime.TabIndex = 7;
            this.lblETime.Text = "";
            // 
            // lblEName
            // 
            this.lblEName.Location = new System.Drawing.Point(196, 62);
            this.lblEName.Name = "lblEName";
            this.lblEName.Size = new System.Drawing.Size(130, 18);
            this.lblEName.TabIndex = 8;
            this.lblEName.Text = "";
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(12, 92);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(90, 23);
            this.btnReset.TabIndex = 9;
            this.btnReset.Text = "Reset Scores";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(256, 92);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(70, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "OK";
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            // 
            // OldHiScoreDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(338, 128);
            this.Controls.Add(this.lblLevel1);
            this.Controls.Add(this.lblBTime);
            this.Controls.Add(this.lblBName);
            this.Controls.Add(this.lblLevel2);
            this.Controls.Add(this.lblITime);
            this.Controls.Add(this.lblIName);
            this.Controls.Add(this.lblLevel3);
            this.Controls.Add(this.lblETime);
            this.Controls.Add(this.lblEName);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OldHiScoreDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Best Times";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblLevel1;
        public System.Windows.Forms.Label lblBTime;
        public System.Windows.Forms.Label lblBName;
        private System.Windows.Forms.Label lblLevel2;
        public System.Windows.Forms.Label lblITime;
        public System.Windows.Forms.Label lblIName;
        private System.Windows.Forms.Label lblLevel3;
        public System.Windows.Forms.Label lblETime;
        public System.Windows.Forms.Label lblEName;
        public System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnOK;
    }
}
