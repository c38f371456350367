/*
 * Builds the best-time name prompt; callers read its public name box and upload check box.
 */
using System.Windows.Forms;

namespace Nonosweeper2011
{
    public partial class OldEnterNameDialog : Form
    {
        public OldEnterNameDialog()
        {
            InitializeComponent();
        }
    }
}
