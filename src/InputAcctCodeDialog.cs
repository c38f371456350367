/*
 * Form taking an account code, read by callers through txtAcctCode.
 */
using System.Windows.Forms;

namespace Nonosweeper2011
{
    public partial class InputAcctCodeDialog : Form
    {
        public InputAcctCodeDialog()
        {
            InitializeComponent();
        }
    }
}
