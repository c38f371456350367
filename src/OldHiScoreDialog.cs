/*
 * Builds the best-times dialog; its public time and name labels start empty.
 */
using System.Windows.Forms;

namespace Nonosweeper2011
{
    public partial class OldHiScoreDialog : Form
    {
        public OldHiScoreDialog()
        {
            InitializeComponent();
        }
    }
}
