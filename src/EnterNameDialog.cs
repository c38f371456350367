/*
 * Form for entering a name and account code; callers read its public controls.
 */
using System.Windows.Forms;

namespace Nonosweeper2011
{
    public partial class EnterNameDialog : Form
    {
        public EnterNameDialog()
        {
            InitializeComponent();
        }
    }
}
