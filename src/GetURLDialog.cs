/*
 * Form showing read-only text in txtURL, closed by OK.
 */
using System.Windows.Forms;

namespace Nonosweeper2011
{
    public partial class GetURLDialog : Form
    {
        public GetURLDialog()
        {
            InitializeComponent();
        }
    }
}
