using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nonosweeper2011
{
    /// <summary>
    /// Holds the board and sizes itself to it, so the main window can be laid out from this size.
    /// </summary>
    public partial class GamePanel : UserControl
    {
        public event EventHandler GridUpdated;
        public event EventHandler WinGame;
        public event EventHandler LoseGame;

        // Wide enough for the menu bar and the status panel above a small board.
        private const int MinimumPanelWidth = 200;

        private int blockSize = NewBlockSize.Normal;

        public GamePanel()
        {
            InitializeComponent();
            gridPanel.GridUpdated += delegate { if (GridUpdated != null) GridUpdated(this, EventArgs.Empty); };
            gridPanel.WinGame += delegate { if (WinGame != null) WinGame(this, EventArgs.Empty); };
            gridPanel.LoseGame += delegate { if (LoseGame != null) LoseGame(this, EventArgs.Empty); };
        }

        /// <summary>
        /// The cell size, NewBlockSize.VerySmall (0) to NewBlockSize.VeryLarge (4).
        /// </summary>
        public int BlockSize
        {
            get { return blockSize; }
            set
            {
                blockSize = value;
                gridPanel.BlockSize = value;
                FitToGrid();
            }
        }

        public void InitGame(int xSize, int ySize, int mines, int seed)
        {
            gridPanel.InitGame(xSize, ySize, mines, seed);
            FitToGrid();
        }

        private void FitToGrid()
        {
            if (gridPanel.XSize > 0)
            {
                int width = Math.Max(gridPanel.Width + 6, MinimumPanelWidth);
                gridPanel.Location = new Point((width - gridPanel.Width) / 2, 3);
                Size = new Size(width, gridPanel.Height + 6);
            }
        }
    }
}
