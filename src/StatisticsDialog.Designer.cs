namespace Nonosweeper2011
{
    partial class StatisticsDialog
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
            this.lblTime = new System.Windows.Forms.Label();
            this.lblClicksCaption = new System.Windows.Forms.Label();
            this.lblSquaresCaption = new System.Windows.Forms.Label();
            this.lblFlag = new System.Windows.Forms.Label();
            this.lblSFlag = new System.Windows.Forms.Label();
            this.lblSafe = new System.Windows.Forms.Label();
            this.lblSSafe = new System.Windows.Forms.Label();
            this.lblTotal = new System.Windows.Forms.Label();
            this.lblSTotal = new System.Windows.Forms.Label();
            this.lblClicks = new System.Windows.Forms.Label();
            this.lblSquares = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTime
            // 
            this.lblTime.Location = new System.Drawing.Point(12, 12);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(200, 18);
            this.lblTime.TabIndex = 0;
            this.lblTime.Text = "Time:";
            // 
            // lblClicksCaption
            // 
            this.lblClicksCaption.AutoSize = true;
            this.lblClicksCaption.Location = new System.Drawing.Point(12, 36);
            this.lblClicksCaption.Name = "lblClicksCaption";
            this.lblClicksCaption.Size = new System.Drawing.Size(100, 13);
            this.lblClicksCaption.TabIndex = 1;
            this.lblClicksCaption.Text = "Clicks";
            // 
            // lblSquaresCaption
            // 
            this.lblSquaresCaption.AutoSize = true;
            this.lblSquaresCaption.Location = new System.Drawing.Point(162, 36);
            this.lblSquaresCaption.Name = "lblSquaresCaption";
            this.lblSquaresCaption.Size = new System.Drawing.Size(100, 13);
            this.lblSquaresCaption.TabIndex = 2;
            this.lblSquaresCaption.Text = "Squares";
            // 
            // lblFlag
            // 
            this.lblFlag.Location = new System.Drawing.Point(12, 56);
            this.lblFlag.Name = "lblFlag";
            this.lblFlag.Size = new System.Drawing.Size(140, 18);
            this.lblFlag.TabIndex = 3;
            this.lblFlag.Text = "";
            // 
            // lblSFlag
            // 
            this.lblSFlag.Location = new System.Drawing.Point(162, 56);
            this.lblSFlag.Name = "lblSFlag";
            this.lblSFlag.Size = new System.Drawing.Size(150, 18);
            this.lblSFlag.TabIndex = 4;
            this.lblSFlag.Text = "";
            // 
            // lblSafe
            // 
            this.lblSafe.Location = new System.Drawing.Point(12, 76);
            this.lblSafe.Name = "lblSafe";
            this.lblSafe.Size = new System.Drawing.Size(140, 18);
            this.lblSafe.TabIndex = 5;
            this.lblSafe.Text = "";
            // 
            // lblSSafe
            // 
            this.lblSSafe.Location = new System.Drawing.Point(162, 76);
            this.lblSSafe.Name = "lblSSafe";
            this.lblSSafe.Size = new System.Drawing.Size(150, 18);
            this.lblSSafe.TabIndex = 6;
            this.lblSSafe.Text = "";
            // 
            // lblTotal
            // 
            this.lblTotal.Location = new System.Drawing.Point(12, 96);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(140, 18);
            this.lblTotal.TabIndex = 7;
            this.lblTotal.Text = "";
            // 
            // lblSTotal
            // 
            this.lblSTotal.Location = new System.Drawing.Point(162, 96);
            this.lblSTotal.Name = "lblSTotal";
            this.lblSTotal.Size = new System.Drawing.Size(150, 18);
            this.lblSTotal.TabIndex = 8;
            this.lblSTotal.Text = "";
            // 
            // lblClicks
            // 
            this.lblClicks.Location = new System.Drawing.Point(12, 116);
            this.lblClicks.Name = "lblClicks";
            this.lblClicks.Size = new System.Drawing.Size(140, 18);
            this.lblClicks.TabIndex = 9;
            this.lblClicks.Text = "";
            // 
            // lblSquares
            // 
            this.lblSquares.Location = new System.Drawing.Point(162, 116);
            this.lblSquares.Name = "lblSquares";
            this.lblSquares.Size = new System.Drawing.Size(150, 18);
            this.lblSquares.TabIndex = 10;
            this.lblSquares.Text = "";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(242, 144);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(70, 23);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "OK";
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            // 
            // StatisticsDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(324, 180);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.lblClicksCaption);
            this.Controls.Add(this.lblSquaresCaption);
            this.Controls.Add(this.lblFlag);
            this.Controls.Add(this.lblSFlag);
            this.Controls.Add(this.lblSafe);
            this.Controls.Add(this.lblSSafe);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.lblSTotal);
            this.Controls.Add(this.lblClicks);
            this.Controls.Add(this.lblSquares);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StatisticsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Game Statistics";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Label lblClicksCaption;
        private System.Windows.Forms.Label lblSquaresCaption;
        public System.Windows.Forms.Label lblFlag;
        public System.Windows.Forms.Label lblSFlag;
        public System.Windows.Forms.Label lblSafe;
        public System.Windows.Forms.Label lblSSafe;
        public System.Windows.Forms.Label lblTotal;
        public System.Windows.Forms.Label lblSTotal;
        public System.Windows.Forms.Label lblClicks;
        public System.Windows.Forms.Label lblSquares;
        private System.Windows.Forms.Button btnOK;
    }
}
