/*
 * Creates the version dialog; InitializeComponent builds its label and its OK button.
 */
using System.Windows.Forms;

namespace Nonosweeper2011
{
    public partial class VersionInfoDialog : Form
    {
        public VersionInfoDialog()
        {
            InitializeComponent();
        }
    }
}
