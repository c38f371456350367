namespace Nonosweeper2011
{
    partial class GamePanel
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
            this.gridPanel = new Nonosweeper2011.NonosquareController();
            this.SuspendLayout();
            // 
            // gridPanel
            // 
            this.gridPanel.Location = new System.Drawing.Point(3, 3);
            this.gridPanel.Name = "gridPanel";
            this.gridPanel.TabIndex = 0;
            // 
            // GamePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.gridPanel);
            this.Name = "GamePanel";
            this.Size = new System.Drawing.Size(300, 254);
            this.ResumeLayout(false);
        }

        public NonosquareController gridPanel;
    }
}
