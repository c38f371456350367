/*
 * Custom-game form preset with width, height and mines; values outside the designer ranges throw
 * on assignment.
 */
using System.Windows.Forms;

namespace Nonosweeper2011
{
    public partial class CustomDialog : Form
    {
        public CustomDialog(int width, int height, int mines)
        {
            InitializeComponent();
            numWidth.Value = width;
            numHeight.Value = height;
            numMines.Value = mines;
        }
    }
}
