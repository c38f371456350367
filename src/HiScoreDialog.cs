/*
 * Shows one high-score table at a time, chosen from a drop-down that lists every table in the
 * given HiScores. The constructor fills the drop-down with the table names. OnLoad then selects
 * dispLevel, which fires the change handler. The handler lists that table's records as rank, name
 * and formatted time.
 */
using System;
using System.Windows.Forms;

namespace Nonosweeper2011
{
    public partial class HiScoreDialog : Form
    {
        /// <summary>
        /// The table shown when the dialog opens.
        /// </summary>
        public int dispLevel;

        private HiScores scores;

        public HiScoreDialog(HiScores scores)
        {
            InitializeComponent();
            this.scores = scores;
            foreach (HiScoreTable table in scores.table)
                cmbTable.Items.Add(table.name);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // dispLevel must be a valid index into scores.table, else setting SelectedIndex
            // throws.
            cmbTable.SelectedIndex = dispLevel;
        }

        private void cmbTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            lvScores.Items.Clear();
            ScoreRecord[] records = scores.table[cmbTable.SelectedIndex].record;
            for (int i = 0; i < records.Length; i++)
                lvScores.Items.Add(new ListViewItem(new string[] { (i + 1).ToString(), records[i].name, FormatTime(records[i].time) }));
        }

        /// <summary>
        /// Seconds with two decimals; "N.XX" for times kept in whole seconds (ending in 999).
        /// </summary>
        private static string FormatTime(int time)
        {
            // For example, 12999 gives "12.XX".
            if (time % 1000 == 999)
                return String.Format("{0:0}", time / 1000) + ".XX";
            // Integer division drops the last digit first, so 12345 gives 1234 / 100.0 = "12.34".
            return String.Format("{0:0.00}", time / 10 / 100.0);
        }
    }
}
