/*
 * Fills the tournament dialog's labels with the board size, the mine count, the end date and the
 * best time.
 */
using System;
using System.Windows.Forms;

namespace Nonosweeper2011
{
    public partial class TournDialog : Form
    {
        public TournDialog(int width, int height, int mines, string endDate, int best)
        {
            InitializeComponent();
            lblWidthVal.Text = width.ToString();
            lblHeightVal.Text = height.ToString();
            lblMinesVal.Text = mines.ToString();
            lblEndDate.Text = endDate;
            // Integer division drops the last digit, so 12345 becomes 1234 and shows as 12.34; a
            // best of 999999 or more leaves the label empty.
            lblBest.Text = best < 999999 ? String.Format("{0:0.00}", best / 10 / 100.0) : "";
        }
    }
}
