/*
 * Builds the statistics dialog; its public value labels start empty.
 */
using System.Windows.Forms;

namespace Nonosweeper2011
{
    public partial class StatisticsDialog : Form
    {
        public StatisticsDialog()
        {
            InitializeComponent();
        }
    }
}
