namespace Nonosweeper2011
{
    partial class DigitalCounter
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DigitalCounter));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.digitPic10 = new Nonosweeper2011.DigitPic();
            this.digitPic1 = new Nonosweeper2011.DigitPic();
            this.digitPic100 = new Nonosweeper2011.DigitPic();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.digitPic10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.digitPic1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.digitPic100)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tableLayoutPanel1.Controls.Add(this.digitPic10, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.digitPic1, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.digitPic100, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(39, 23);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // digitPic10
            // 
            this.digitPic10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("digitPic10.BackgroundImage")));
            this.digitPic10.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.digitPic10.Digit = 0;
            this.digitPic10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.digitPic10.Location = new System.Drawing.Point(13, 0);
            this.digitPic10.Margin = new System.Windows.Forms.Padding(0);
            this.digitPic10.Name = "digitPic10";
            this.digitPic10.Size = new System.Drawing.Size(13, 23);
            this.digitPic10.TabIndex = 3;
            this.digitPic10.TabStop = false;
            // 
            // digitPic1
            // 
            this.digitPic1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("digitPic1.BackgroundImage")));
            this.digitPic1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.digitPic1.Digit = 0;
            this.digitPic1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.digitPic1.Location = new System.Drawing.Point(26, 0);
            this.digitPic1.Margin = new System.Windows.Forms.Padding(0);
            this.digitPic1.Name = "digitPic1";
            this.digitPic1.Size = new System.Drawing.Size(13, 23);
            this.digitPic1.TabIndex = 1;
            this.digitPic1.TabStop = false;
            // 
            // digitPic100
            // 
            this.digitPic100.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("digitPic100.BackgroundImage")));
            this.digitPic100.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.digitPic100.Digit = 0;
            this.digitPic100.Dock = System.Windows.Forms.DockStyle.Fill;
            this.digitPic100.Location = new System.Drawing.Point(0, 0);
            this.digitPic100.Margin = new System.Windows.Forms.Padding(0);
            this.digitPic100.Name = "digitPic100";
            this.digitPic100.Size = new System.Drawing.Size(13, 23);
            this.digitPic100.TabIndex = 2;
            this.digitPic100.TabStop = false;
            // 
            // DigitalCounter
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DigitalCounter";
            this.Size = new System.Drawing.Size(39, 23);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.digitPic10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.digitPic1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.digitPic100)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DigitPic digitPic1;
        private DigitPic digitPic10;
        private DigitPic digitPic100;
    }
}
