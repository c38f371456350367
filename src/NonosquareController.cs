/*
 * Runs a mine board whose only hints are run lengths of mines per row and column. InitGame places
 * mines from a seed, derives the run clues and sizes the control. Mouse releases map to a cell and
 * go to OpenButton or FlagButton, which update displayBlock, the counters and the recording, then
 * raise GridUpdated and possibly WinGame or LoseGame. The shared gameOver flag stops further moves
 * once a game ends. OnPaint draws the clue strips above and to the left, then each cell by its
 * displayBlock state, with mines shown only after a loss.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Nonosweeper2011
{
    /// <summary>
    /// The board: a grid of cells with the lengths of each row's and column's runs of mines
    /// shown left of the rows and above the columns.
    /// </summary>
    public class NonosquareController : Control
    {
        /// <summary>
        /// Members except chord take the numeric codes of the same-named Recording constants; chord
        /// is fixed at 3.
        /// </summary>
        public enum clickType
        {
            Released = Recording.Released,
            Flagged = Recording.Flagged,
            Clicked = Recording.Clicked,
            chord = 3,
            Toggled = Recording.Toggled,
            EndGame = Recording.EndGame
        }

        // displayBlock values.
        public const int Hidden = 0;
        public const int Flag = 1;
        public const int Opened = 2;
        /// <summary>
        /// Only FlagButton sets this, and only while UseQMarks is true.
        /// </summary>
        public const int QMark = 3;

        /// <summary>
        /// Pixel size of one cell for each BlockSize index 0 to 4; Normal (2) gives 20 pixels.
        /// </summary>
        private static readonly int[] cellSizes = { 16, 18, 20, 24, 30 };

        /// <summary>
        /// Receives each move made through FlagButton, OpenButton and RevealUnflagged unless
        /// replaying is set.
        /// </summary>
        public Recording recording = new Recording();
        /// <summary>
        /// While true, Record appends nothing, so moves driven during a replay stay out of
        /// recording.
        /// </summary>
        public bool replaying;
        /// <summary>
        /// Indexed [x, y]; starts empty so painting and OnBoard see a 0x0 board before InitGame.
        /// </summary>
        public int[,] displayBlock = new int[0, 0];
        /// <summary>
        /// Counts releases on the flag side; OnMouseUp increments it before FlagButton runs, so it
        /// also counts moves that change nothing.
        /// </summary>
        public int fClicks;
        /// <summary>
        /// Counts releases on the open side, incremented the same way before OpenButton.
        /// </summary>
        public int sClicks;
        public bool UseQMarks;
        /// <summary>
        /// Makes the right button open and the left one flag.
        /// </summary>
        public bool SwapButtons;
        /// <summary>
        /// Adds 2-pixel black lines after every fifth row and column.
        /// </summary>
        public bool ThickGrid;
        public bool BlanksWhite;

        public event EventHandler GridUpdated;
        public event EventHandler WinGame;
        public event EventHandler LoseGame;

        /// <summary>
        /// Indexed [x, y]; read for the clues, hits, the win count and drawing after a loss.
        /// </summary>
        private bool[,] mine = new bool[0, 0];
        /// <summary>
        /// The number actually placed, capped at the cell count.
        /// </summary>
        private int mines;
        private int flags;
        /// <summary>
        /// Safe cells opened so far; the game is won when this reaches XSize * YSize - mines.
        /// </summary>
        private int opened;
        /// <summary>
        /// Blocks FlagButton, OpenButton and RevealUnflagged once set.
        /// </summary>
        private bool gameOver;
        /// <summary>
        /// Makes PaintCell draw the mines and cross out wrong flags.
        /// </summary>
        private bool lost;
        /// <summary>
        /// The mine cell that ended the game, or -1 while there is none; RevealUnflagged also tests
        /// hitX &lt; 0 to keep only the first mine it finds.
        /// </summary>
        private int hitX = -1;
        private int hitY = -1;
        /// <summary>
        /// One list per row of run lengths, left to right; a row with no mines holds {0}.
        /// </summary>
        private List<int>[] rowClues = new List<int>[0];
        private List<int>[] colClues = new List<int>[0];
        /// <summary>
        /// Width of the row-clue strip in cells: the longest row clue list, at least 1.
        /// </summary>
        private int clueCols = 1;
        /// <summary>
        /// Height of the column-clue strip in cells, found the same way from colClues.
        /// </summary>
        private int clueRows = 1;
        /// <summary>
        /// Pixel size of one cell, taken from cellSizes.
        /// </summary>
        private int cell = cellSizes[NewBlockSize.Normal];

        public NonosquareController()
        {
            // SupportsTransparentBackColor must be set before BackColor becomes Transparent, or
            // the setter throws.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }

        /// <summary>
        /// Board width in cells; 0 until InitGame runs.
        /// </summary>
        public int XSize { get; private set; }
        public int YSize { get; private set; }

        /// <summary>
        /// Mines less flags; below zero when more cells are flagged than there are mines.
        /// </summary>
        public int MinesLeft
        {
            // For example, 10 mines with 12 flags gives -2.
            get { return mines - flags; }
        }

        /// <summary>
        /// 0 (very small) to 4 (very large).
        /// </summary>
        public int BlockSize
        {
            set
            {
                // Out-of-range values are clamped, so 7 gives 30 pixels and -1 gives 16.
                cell = cellSizes[Math.Max(0, Math.Min(cellSizes.Length - 1, value))];
                FitSize();
            }
        }

        /// <summary>
        /// Places exactly `mines` mines with Random(seed), so the same size and seed give the same board.
        /// </summary>
        public void InitGame(int xSize, int ySize, int numMines, int seed)
        {
            // Every array is replaced, so nothing from the previous board carries over.
            XSize = xSize;
            YSize = ySize;
            mine = new bool[xSize, ySize];
            displayBlock = new int[xSize, ySize];
            int cells = xSize * ySize;
            // Capped so the shuffle below stays inside order; a 3x3 board asking for 12 mines gets
            // 9.
            mines = Math.Min(numMines, cells);
            Random rnd = new Random(seed);
            int[] order = new int[cells];
            for (int i = 0; i < cells; i++)
                order[i] = i;
            // Partial Fisher-Yates shuffle: step i swaps a randomly chosen index from the
            // not-yet-used tail into slot i. The first mines slots are therefore distinct cells,
            // and no cell gets two mines. With a zero width or height, cells is 0, so the loop
            // never runs and the divisions by xSize never happen.
            for (int i = 0; i < mines; i++)
            {
                int j = i + rnd.Next(cells - i);
                int t = order[i]; order[i] = order[j]; order[j] = t;
                // Index k maps to column k % xSize and row k / xSize; with xSize 5, index 13 is
                // (3, 2).
                mine[order[i] % xSize, order[i] / xSize] = true;
            }
            flags = 0;
            opened = 0;
            fClicks = 0;
            sClicks = 0;
            gameOver = false;
            lost = false;
            // These must return to -1, because RevealUnflagged and PaintCell treat hitX >= 0 as a
            // hit.
            hitX = hitY = -1;

            // Clues are built once from mine here and do not change during the game.
            rowClues = new List<int>[ySize];
            for (int y = 0; y < ySize; y++)
                rowClues[y] = Runs(xSize, x => mine[x, y]);
            colClues = new List<int>[xSize];
            for (int x = 0; x < xSize; x++)
                colClues[x] = Runs(ySize, y => mine[x, y]);
            // The floor of 1 only matters with no rows, since Runs never returns an empty list.
            clueCols = 1;
            foreach (List<int> c in rowClues)
                clueCols = Math.Max(clueCols, c.Count);
            clueRows = 1;
            foreach (List<int> c in colClues)
                clueRows = Math.Max(clueRows, c.Count);

            // FitSize depends on clueCols and clueRows, so it must run after they are computed.
            FitSize();
            Invalidate();
            Raise(GridUpdated);
        }

        /// <summary>
        /// The lengths of the runs of consecutive mines along a line, 0 for a line with none.
        /// </summary>
        private static List<int> Runs(int length, Func<int, bool> isMine)
        {
            List<int> runs = new List<int>();
            int run = 0;
            // The loop goes one past the end so that a run touching the end of the line is still
            // closed; mine, mine, empty, mine gives {2, 1}.
            for (int i = 0; i <= length; i++)
            {
                if (i < length && isMine(i))
                {
                    run++;
                }
                else if (run > 0)
                {
                    runs.Add(run);
                    run = 0;
                }
            }
            // A line without mines still shows one clue, 0.
            if (runs.Count == 0)
                runs.Add(0);
            return runs;
        }

        /// <summary>
        /// Cycles a cell's mark: hidden, flag, "?" (with UseQMarks), hidden.
        /// </summary>
        public void FlagButton(int x, int y)
        {
            if (gameOver || !OnBoard(x, y))
                return;
            int code;
            switch (displayBlock[x, y])
            {
                case Hidden:
                    displayBlock[x, y] = Flag;
                    flags++;
                    code = Recording.Flagged;
                    break;
                case Flag:
                    // Leaving Flag always lowers flags, because a QMark does not count as a flag.
                    flags--;
                    displayBlock[x, y] = UseQMarks ? QMark : Hidden;
                    code = UseQMarks ? Recording.Toggled : Recording.Released;
                    break;
                case QMark:
                    displayBlock[x, y] = Hidden;
                    code = Recording.Released;
                    break;
                // Opened cells land here and are left unchanged, with nothing recorded.
                default:
                    return;
            }
            // Only a real change reaches this point, so ignored calls leave no record.
            Record(x, y, code);
            Invalidate();
            Raise(GridUpdated);
        }

        /// <summary>
        /// Opens a hidden or "?" cell: a mine loses, the last safe cell wins.
        /// </summary>
        public void OpenButton(int x, int y)
        {
            // A flag shields a cell from opening; a "?" cell can still be opened.
            if (gameOver || !OnBoard(x, y) || displayBlock[x, y] == Flag || displayBlock[x, y] == Opened)
                return;
            // Recorded before the mine check, so a losing click is also in the recording.
            Record(x, y, Recording.Clicked);
            if (mine[x, y])
            {
                hitX = x;
                hitY = y;
                Lose();
                return;
            }
            displayBlock[x, y] = Opened;
            opened++;
            Invalidate();
            Raise(GridUpdated);
            // A 9x9 board with 10 mines is won on the 71st opened cell.
            if (opened == XSize * YSize - mines)
            {
                gameOver = true;
                Raise(WinGame);
            }
        }

        /// <summary>
        /// Opens every cell that is not flagged: any mine among them loses, else the game is won.
        /// </summary>
        public void RevealUnflagged()
        {
            if (gameOver)
                return;
            // The end-of-game step is recorded with coordinates 0, 0.
            Record(0, 0, Recording.EndGame);
            // The scan is row by row from the top, so the hit cell is the first unflagged mine in
            // that order.
            for (int y = 0; y < YSize; y++)
                for (int x = 0; x < XSize; x++)
                {
                    if (displayBlock[x, y] == Flag || displayBlock[x, y] == Opened)
                        continue;
                    if (mine[x, y])
                    {
                        if (hitX < 0)
                        {
                            hitX = x;
                            hitY = y;
                        }
                    }
                    else
                    {
                        // Safe cells are opened even when a mine has been found, so after a loss
                        // they show as open.
                        displayBlock[x, y] = Opened;
                        opened++;
                    }
                }
            if (hitX >= 0)
            {
                Lose();
                return;
            }
            Invalidate();
            Raise(GridUpdated);
            // Reached only when no unflagged cell held a mine, so the game is won even if some
            // flags sit on safe cells, which stay unopened.
            gameOver = true;
            Raise(WinGame);
        }

        private void Lose()
        {
            // State is set before the events fire, so handlers see a finished, lost game.
            gameOver = true;
            lost = true;
            Invalidate();
            Raise(GridUpdated);
            Raise(LoseGame);
        }

        private void Record(int x, int y, int code)
        {
            if (!replaying)
                recording.AddRecord(x, y, code);
        }

        /// <summary>
        /// Takes the event's delegate as it is at the call; it is null when nothing has subscribed.
        /// </summary>
        private void Raise(EventHandler handler)
        {
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private bool OnBoard(int x, int y)
        {
            return x >= 0 && y >= 0 && x < XSize && y < YSize;
        }

        private void FitSize()
        {
            // The +1 leaves room for the outline drawn at XSize * cell; a 10x10 board with 3 clue
            // columns, 2 clue rows and 20-pixel cells gives 261 x 241.
            Size = new Size((clueCols + XSize) * cell + 1, (clueRows + YSize) * cell + 1);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Integer division truncates toward zero, so points just left of or above the grid map
            // to cell 0; the pixel check below rejects them.
            int x = (e.X - clueCols * cell) / cell;
            int y = (e.Y - clueRows * cell) / cell;
            if (e.X < clueCols * cell || e.Y < clueRows * cell || !OnBoard(x, y))
                return;
            // Compares the button with SwapButtons so left opens normally and right opens when
            // swapped. The middle button also gives a value here, but the next check drops it.
            bool open = (e.Button == MouseButtons.Left) != SwapButtons;
            if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right)
                return;
            if (open)
            {
                sClicks++;
                OpenButton(x, y);
            }
            else
            {
                fClicks++;
                FlagButton(x, y);
            }
        }

        private Font CellFont
        {
            get
            {
                // With cellSizes, 16 and 18 use fontArial10, 20 uses fontArialB10, and 24 and 30
                // use fontArialB12.
                if (cell < 20)
                    return Globals.fontArial10;
                return cell < 24 ? Globals.fontArialB10 : Globals.fontArialB12;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Skin skin = Globals.skin;
            int left = clueCols * cell;
            int top = clueRows * cell;
            Font font = CellFont;

            // Clues: row clues right-aligned left of the grid, column clues bottom-aligned above it.
            using (Brush highlight = new SolidBrush(skin.HighlightColor))
            {
                // Only the strips beside the grid are filled; the top-left corner keeps the
                // transparent background.
                g.FillRectangle(highlight, 0, top, left, YSize * cell);
                g.FillRectangle(highlight, left, 0, XSize * cell, top);
            }
            for (int y = 0; y < YSize; y++)
                for (int i = 0; i < rowClues[y].Count; i++)
                {
                    // Right-aligned: with clueCols 3 and row clue {2, 1}, the 2 goes in column 1
                    // and the 1 in column 2, next to the grid.
                    Rectangle r = new Rectangle((clueCols - rowClues[y].Count + i) * cell, top + y * cell, cell, cell);
                    g.DrawString(rowClues[y][i].ToString(), font, Globals.blackBrush, r, Globals.stringFormatCentred);
                }
            for (int x = 0; x < XSize; x++)
                for (int i = 0; i < colClues[x].Count; i++)
                {
                    // Bottom-aligned in the same way, so the last run sits just above its column.
                    Rectangle r = new Rectangle(left + x * cell, (clueRows - colClues[x].Count + i) * cell, cell, cell);
                    g.DrawString(colClues[x][i].ToString(), font, Globals.blackBrush, r, Globals.stringFormatCentred);
                }

            using (Brush back = new SolidBrush(skin.BlockBackColor))
            using (Pen rim = new Pen(skin.BlockRimColor))
            using (Pen edge = new Pen(skin.BlockPenColor))
            {
                for (int y = 0; y < YSize; y++)
                    for (int x = 0; x < XSize; x++)
                        PaintCell(g, new Rectangle(left + x * cell, top + y * cell, cell, cell), x, y, back, rim, edge, font);
            }

            if (ThickGrid)
            {
                // Starting at 5 and stopping before XSize keeps thick lines off the outer edge;
                // the -1 centres the 2-pixel line on the border between cells.
                for (int x = 5; x < XSize; x += 5)
                    g.FillRectangle(Globals.blackBrush, left + x * cell - 1, top, 2, YSize * cell);
                for (int y = 5; y < YSize; y += 5)
                    g.FillRectangle(Globals.blackBrush, left, top + y * cell - 1, XSize * cell, 2);
            }
            // Drawn last, so the outline stays on top of the cells' edges.
            g.DrawRectangle(Globals.blackPen, left, top, XSize * cell, YSize * cell);
        }

        private void PaintCell(Graphics g, Rectangle r, int x, int y, Brush back, Pen rim, Pen edge, Font font)
        {
            Skin skin = Globals.skin;
            int state = displayBlock[x, y];
            // Opened cells get only a gradient and an edge, with no number; the edge is drawn at
            // Width - 1 so it stays inside r.
            if (state == Opened)
            {
                using (Brush b = new LinearGradientBrush(r, skin.ClearedStartColor, skin.ClearedEndColor, LinearGradientMode.ForwardDiagonal))
                    g.FillRectangle(b, r);
                g.DrawRectangle(edge, r.X, r.Y, r.Width - 1, r.Height - 1);
                return;
            }
            // A raised block: the gradient over the back colour, rim at the top and left.
            g.FillRectangle(back, r);
            // One pixel in from each side, so the back colour shows as a border around the
            // gradient.
            Rectangle inner = new Rectangle(r.X + 1, r.Y + 1, r.Width - 2, r.Height - 2);
            using (Brush b = new LinearGradientBrush(inner, skin.BlockStartColor, skin.BlockEndColor, LinearGradientMode.ForwardDiagonal))
                g.FillRectangle(b, inner);
            g.DrawLine(rim, inner.Left, inner.Top, inner.Right - 1, inner.Top);
            g.DrawLine(rim, inner.Left, inner.Top, inner.Left, inner.Bottom - 1);
            g.DrawLine(edge, inner.Right - 1, inner.Top + 1, inner.Right - 1, inner.Bottom - 1);
            g.DrawLine(edge, inner.Left + 1, inner.Bottom - 1, inner.Right - 1, inner.Bottom - 1);

            // A quarter of the cell; at 20 pixels q is 5, giving a 10x10 mine centred in the cell.
            int q = r.Width / 4;
            // After a loss, unflagged mines are drawn; flagged mines keep their flag.
            if (lost && mine[x, y] && state != Flag)
            {
                // The cell that ended the game also gets a red background.
                if (x == hitX && y == hitY)
                    g.FillRectangle(Globals.redBrush, inner);
                g.FillEllipse(Globals.blackBrush, r.X + q, r.Y + q, r.Width - 2 * q, r.Height - 2 * q);
                g.FillRectangle(Globals.whiteBrush, r.X + q + 2, r.Y + q + 2, 2, 2);
            }
            else if (state == Flag)
            {
                g.DrawLine(Globals.blackPen, r.X + q, r.Y + q, r.X + q, r.Bottom - q);
                g.FillPolygon(Globals.redBrush, new Point[] {
                    new Point(r.X + q + 1, r.Y + q), new Point(r.Right - q, r.Y + r.Height * 3 / 8), new Point(r.X + q + 1, r.Y + r.Height / 2) });
                // After a loss, a flag on a safe cell is crossed out.
                if (lost && !mine[x, y])
                {
                    g.DrawLine(Globals.blackPen, r.X + 2, r.Y + 2, r.Right - 3, r.Bottom - 3);
                    g.DrawLine(Globals.blackPen, r.Right - 3, r.Y + 2, r.X + 2, r.Bottom - 3);
                }
            }
            else if (state == QMark)
            {
                g.DrawString("?", font, Globals.blackBrush, r, Globals.stringFormatCentred);
            }
        }
    }
}
