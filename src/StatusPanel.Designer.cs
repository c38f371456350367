namespace Nonosweeper2011
{
    partial class StatusPanel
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
            this.components = new System.ComponentModel.Container();
            this.mineCounter = new Nonosweeper2011.DigitalCounter();
            this.faceButton = new System.Windows.Forms.Button();
            this.timeCounter = new Nonosweeper2011.DigitalCounter();
            this.clockTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // mineCounter
            // 
            this.mineCounter.Location = new System.Drawing.Point(5, 5);
            this.mineCounter.Name = "mineCounter";
            this.mineCounter.Size = new System.Drawing.Size(43, 27);
            this.mineCounter.TabIndex = 0;
            // 
            // faceButton
            // 
            this.faceButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.faceButton.Location = new System.Drawing.Point(275, 3);
            this.faceButton.Name = "faceButton";
            this.faceButton.Size = new System.Drawing.Size(30, 30);
            this.faceButton.TabIndex = 1;
            this.faceButton.UseVisualStyleBackColor = false;
            this.faceButton.Click += new System.EventHandler(this.faceButton_Click);
            // 
            // timeCounter
            // 
            this.timeCounter.Location = new System.Drawing.Point(533, 5);
            this.timeCounter.Name = "timeCounter";
            this.timeCounter.Size = new System.Drawing.Size(43, 27);
            this.timeCounter.TabIndex = 2;
            // 
            // clockTimer
            // 
            this.clockTimer.Interval = 200;
            this.clockTimer.Tick += new System.EventHandler(this.clockTimer_Tick);
            // 
            // StatusPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mineCounter);
            this.Controls.Add(this.faceButton);
            this.Controls.Add(this.timeCounter);
            this.Name = "StatusPanel";
            this.Size = new System.Drawing.Size(585, 42);
            this.ResumeLayout(false);
        }

        private DigitalCounter mineCounter;
        public System.Windows.Forms.Button faceButton;
        private DigitalCounter timeCounter;
        private System.Windows.Forms.Timer clockTimer;
    }
}
