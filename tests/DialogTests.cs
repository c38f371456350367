/*
 * Plays each edition to a win or opens its menu items, answers every dialog and message box
 * through Modal.Answer, and checks the text shown, the best-times file and the saved settings.
 * Windows take the answers in the order they open, so a box that opens while an answer is still
 * running takes the next answer. The best-times file is a header line followed by name and time
 * lines, ten entries per table, so index 1 and index 2 hold the first table's top name and time,
 * and index 21 holds the second table's top name. A time is shown by dropping its last digit and
 * dividing by 100.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Nonosweeper.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Reads a private control's text by name through the harness's reflection helper.
        /// </summary>
        private static string Text(Form dialog, string control)
        {
            return ((Control)Game.Get(dialog, control)).Text;
        }

        /// <summary>
        /// Sets a control's text as if the player had typed it; no key events are raised.
        /// </summary>
        private static void Type(Form dialog, string control, string text)
        {
            ((Control)Game.Get(dialog, control)).Text = text;
        }

        /// <summary>
        /// Reads the best-times file from the program's data folder, one value per line.
        /// </summary>
        private static string[] BestTimesFile()
        {
            return File.ReadAllLines(Game.DataFile("hiscores.dat"));
        }

        /// <summary>
        /// A version 2 best-times file whose tables are topped by Ann, Ben, Cat and Dan.
        /// </summary>
        private static void WriteBestTimes()
        {
            // After the header, each of the four tables gets a top entry and nine placeholders,
            // giving 1 + 4 × 20 = 81 lines.
            List<string> lines = new List<string> { "NonosweeperTimes 2" };
            foreach (string name in new[] { "Ann", "Ben", "Cat", "Dan" })
            {
                lines.Add(name);
                // Ben tops the second table with 42999; every other top entry is 12345, which
                // shows as 12.34.
                lines.Add(name == "Ben" ? "42999" : "12345");
                for (int i = 1; i < 10; i++)
                {
                    lines.Add("Anonymous");
                    lines.Add("1000000");
                }
            }
            // DataFile joins its parts with backslashes; turning them into slashes lets
            // GetDirectoryName split the path where '/' is the separator, and the folder must
            // exist before the write.
            Directory.CreateDirectory(Path.GetDirectoryName(Game.DataFile("hiscores.dat").Replace('\\', '/')));
            File.WriteAllLines(Game.DataFile("hiscores.dat"), lines);
        }

        [Fact]
        public void FreeEditionKeepsANewBestTimeUnderTheName()
        {
            using (Game game = new Game("Free"))
            {
                string best = null;
                // The first window is the new-best name dialog; the second is the best-times
                // table, from which the top Beginner entry is read.
                List<string> seen = Modal.Answer(game.OpenAllSafe,
                    f => { Type(f, "txtName", "Alice"); Modal.Press("btnOK")(f); },
                    f => { best = Text(f, "lblBName") + " " + Text(f, "lblBTime"); f.Close(); });
                Assert.Equal(new[] { "New Best Time", "Best Times" }, seen);
                // finalTime is the winning time held by the form, in the same units as the file.
                int time = (int)game["finalTime"];
                Assert.Equal("Alice " + string.Format("{0:0.00}", time / 10 / 100.0) + " seconds", best);
                // The file's first table must now start with Alice and the unformatted time.
                Assert.Equal(new[] { "Alice", time.ToString() }, new[] { BestTimesFile()[1], BestTimesFile()[2] });
            }
        }

        [Fact]
        public void FreeEditionUploadWithoutAnAccountCodeSaysSoAndLosesNothing()
        {
            using (Game game = new Game("Free"))
            {
                // Pressing OK with upload ticked and no account code opens an error box while the
                // name dialog is still open; the second answer closes that box, and the dialog
                // must still be visible afterwards.
                List<string> seen = Modal.Answer(game.OpenAllSafe,
                    f =>
                    {
                        Type(f, "txtName", "Bob");
                        ((CheckBox)Game.Get(f, "chkUpload")).Checked = true;
                        Modal.Press("btnOK")(f);
                        Assert.True(f.Visible);
                        ((CheckBox)Game.Get(f, "chkUpload")).Checked = false;
                        Type(f, "txtName", "");
                        Modal.Press("btnOK")(f);
                    },
                    Modal.Close, Modal.Close);
                Assert.Equal(new[] { "New Best Time", "Account code error: Account code should be 8 characters long.", "Best Times" }, seen);
                Assert.Equal("Anonymous", BestTimesFile()[1]);
            }
        }

        [Fact]
        public void FreeEditionBestTimesShowsEachTablesBestAndResetEmptiesThem()
        {
            // The prepared file is written first, and keepData stops the Game from deleting it.
            WriteBestTimes();
            using (Game game = new Game("Free", keepData: true))
            {
                List<string> before = new List<string>(), after = new List<string>();
                // The Free table shows only each level's top entry: Beginner, Intermediate, then
                // Expert.
                Modal.Answer(() => game.Click("miBestTimes"), f =>
                {
                    foreach (string label in new[] { "lblBName", "lblBTime", "lblIName", "lblITime", "lblEName", "lblETime" })
                        before.Add(Text(f, label));
                    // Reset replaces every entry with the placeholder, on screen and in the file
                    // alike.
                    Modal.Press("btnReset")(f);
                    after.Add(Text(f, "lblBName"));
                    after.Add(Text(f, "lblETime"));
                    f.Close();
                });
                Assert.Equal(new[] { "Ann", "12.34 seconds", "Ben", "42.XX seconds", "Cat", "12.34 seconds" }, before);
                Assert.Equal(new[] { "Anonymous", "1000.00 Seconds" }, after);
                Assert.Equal(new[] { "Anonymous", "1000000" }, new[] { BestTimesFile()[1], BestTimesFile()[2] });
            }
        }

        [Fact]
        public void FreeEditionExactTimesShowsTheCompletionTime()
        {
            using (Game game = new Game("Free"))
            {
                // Display statistics makes a win open a completion-time box first; the second
                // window is simply closed.
                game.Click("miDisplayStatistics");
                List<string> seen = Modal.Answer(game.OpenAllSafe, Modal.Close, Modal.Close);
                int time = (int)game["finalTime"];
                Assert.Equal("Completion time: Grid completed in " + string.Format("{0:0.00}", time / 10 / 100.0) + " seconds", seen[0]);
            }
        }

        [Fact]
        public void ProWinEntersTheNameAndShowsTheLevelsTable()
        {
            using (Game game = new Game("Pro"))
            {
                // Playing on Intermediate makes the table open on that level.
                game.Click("miIntermediate");
                string table = null, first = null;
                // The first window gets the name; the second is the levels table, from which the
                // chosen table and the first row are read.
                List<string> seen = Modal.Answer(game.OpenAllSafe,
                    f => { Type(f, "txtName", "Carol"); Modal.Press("btnOK")(f); },
                    f =>
                    {
                        table = Text(f, "cmbTable");
                        ListViewItem item = ((ListView)Game.Get(f, "lvScores")).Items[0];
                        first = item.SubItems[1].Text + " " + item.SubItems[2].Text;
                        f.Close();
                    });
                int time = (int)game["finalTime"];
                Assert.Equal("Completion time: " + string.Format("{0:0.00}", time / 10 / 100.0) + " seconds", seen[0]);
                Assert.Equal("Intermediate", table);
                Assert.Equal("Carol " + string.Format("{0:0.00}", time / 10 / 100.0), first);
                // Index 21 is the top name of the second table, Intermediate's.
                Assert.Equal("Carol", BestTimesFile()[21]);
            }
        }

        [Fact]
        public void ProGetUrlShowsTheUploadUrlThatLastUrlHolds()
        {
            using (Game game = new Game("Pro"))
            {
                string url = null;
                Modal.Answer(game.OpenAllSafe,
                    f =>
                    {
                        // After a name and an eight-character code, Get URL leads to a second
                        // window, whose txtURL is read.
                        Type(f, "txtName", "Dave");
                        Type(f, "txtAcctCode", "AB12CD34");
                        Modal.Press("btnGetURL")(f);
                        f.Close();
                    },
                    f => { url = Text(f, "txtURL"); f.Close(); });
                Assert.StartsWith("http://www.nonosweeper.example/cgi-bin/upload.cgi?name=", url);
                // The address shown must equal what LastURL.txt holds once trimmed.
                Assert.Equal(url, File.ReadAllText(Game.DataFile("LastURL.txt")).Trim());
            }
        }

        [Fact]
        public void ProBestTimesOpensOnTheCurrentLevelsTable()
        {
            WriteBestTimes();
            using (Game game = new Game("Pro", keepData: true))
            {
                // The table chosen on opening follows the current level, so Ben's entry leads it.
                game.Click("miIntermediate");
                List<string> rows = new List<string>();
                string table = null;
                Modal.Answer(() => game.Click("miBestTimes"), f =>
                {
                    table = Text(f, "cmbTable");
                    foreach (ListViewItem item in ((ListView)Game.Get(f, "lvScores")).Items)
                        rows.Add(item.SubItems[1].Text + " " + item.SubItems[2].Text);
                    f.Close();
                });
                Assert.Equal("Intermediate", table);
                // There are ten rows: Ben's entry, then nine placeholders, the last showing
                // 1000000 as 1000.00.
                Assert.Equal(10, rows.Count);
                Assert.Equal("Ben 42.XX", rows[0]);
                Assert.Equal("Anonymous 1000.00", rows[9]);
            }
        }

        [Fact]
        public void ProGameStatisticsCountTheGamePlayed()
        {
            using (Game game = new Game("Pro"))
            {
                // This makes one flag on a mine and two left clicks on the same safe cell; the
                // repeat click counts in lblSafe but not in lblSSafe.
                int[] mine = game.Find(true), safe = game.Find(false);
                game.Mouse(MouseButtons.Right, mine[0], mine[1]);
                game.Mouse(MouseButtons.Left, safe[0], safe[1]);
                game.Mouse(MouseButtons.Left, safe[0], safe[1]);
                string[] labels = { "lblFlag", "lblSafe", "lblTotal", "lblSFlag", "lblSSafe", "lblSTotal" };
                List<string> during = new List<string>(), after = new List<string>();
                Modal.Answer(() => game.Click("miGameStatistics"), f => { foreach (string l in labels) during.Add(Text(f, l)); f.Close(); });
                // 5.56% is 2 out of 36, the cell count of the 6 by 6 Beginner board.
                Assert.Equal(new[] { "Flag: 1", "Safe: 2", "Total: 3", "Flag: 1", "Safe: 1", "Total: 2 (5.56%)" }, during);

                game.Click("miDisplayStatistics");
                Modal.Answer(game.OpenAllSafe, f => { after.Add(Text(f, "lblSSafe")); after.Add(Text(f, "lblTime")); f.Close(); }, Modal.Close);
                // After the win lblSSafe reaches 9, which is Beginner's 36 cells less its 27
                // mines.
                Assert.Equal("Safe: 9", after[0]);
                Assert.Equal("Time: " + string.Format("{0:0.00}", (int)game["finalTime"] / 10 / 100.0) + " seconds", after[1]);
            }
        }

        [Fact]
        public void ProCustomGameHasTheChosenSizeWithMinesCappedBelowTheCells()
        {
            using (Game game = new Game("Pro"))
            {
                Modal.Answer(() => game.Click("miCustom"), f =>
                {
                    // The custom dialog opens at 15 by 10 with 50 mines.
                    Assert.Equal(new[] { "15", "10", "50" }, new[] { Text(f, "numWidth"), Text(f, "numHeight"), Text(f, "numMines") });
                    ((NumericUpDown)Game.Get(f, "numWidth")).Value = 8;
                    ((NumericUpDown)Game.Get(f, "numHeight")).Value = 5;
                    ((NumericUpDown)Game.Get(f, "numMines")).Value = 45;
                    // A board of 8 by 5 has 40 cells, so the 45 mines asked for are capped at 39,
                    // one fewer than the cells.
                    Modal.Press("btnOK")(f);
                });
                Assert.True(game.Menu("miCustom").Checked);
                Assert.Equal(8, (int)game.Grid.XSize);
                Assert.Equal(5, (int)game.Grid.YSize);
                Assert.Equal(39, (int)game.Grid.MinesLeft);
            }
        }

        [Fact]
        public void ProEditUserDetailsRejectsACodeThatIsNotEightCharactersLong()
        {
            using (Game game = new Game("Pro"))
            {
                List<string> seen = Modal.Answer(() => game.Click("miEditUserDetails"),
                    f => { Type(f, "txtAcctCode", "SHORT"); Modal.Press("btnOK")(f); Assert.True(f.Visible); f.Close(); },
                    Modal.Close);
                Assert.Equal("Account code error: Account code should be 8 characters long.", seen[1]);
                // acctCode stays empty, so the rejected code was not kept.
                Assert.Equal("", game["acctCode"]);
            }
        }

        [Theory]
        [InlineData("Free", "Nonosweeper Version 2.1")]
        [InlineData("Pro", "Nonosweeper Pro Version 2.1")]
        public void VersionInformationNamesTheProgram(string edition, string version)
        {
            using (Game game = new Game(edition))
            {
                string shown = null;
                // The label must hold the edition's full program name.
                Modal.Answer(() => game.Click("miVersionInformation"), f => { shown = Text(f, "lblVersion"); f.Close(); });
                Assert.Equal(version, shown);
            }
        }

        [Theory]
        [InlineData("Free", new[] { "miMarks", "miSwapButtons", "miDisplayStatistics", "miExpert", "miSkinClassic" })]
        [InlineData("Pro", new[] { "miMarks", "miSwapButtons", "miThickGridlines", "miDisplayStatistics", "miUpload", "miSkinWood", "miBlockLarge" })]
        public void SettingsComeBackAfterARestart(string edition, string[] items)
        {
            using (Game game = new Game(edition))
            {
                // Each click turns its item on; Pro also saves a custom board 9 cells wide.
                foreach (string item in items)
                    game.Click(item);
                if (edition == "Pro")
                    Modal.Answer(() => game.Click("miCustom"), f => { ((NumericUpDown)Game.Get(f, "numWidth")).Value = 9; Modal.Press("btnOK")(f); });
            }
            // keepData leaves the saved settings in place, so the second Game reads them back.
            using (Game game = new Game(edition, keepData: true))
            {
                foreach (string item in items)
                    Assert.True(game.Menu(item).Checked, item);
                if (edition == "Pro")
                {
                    Assert.True(game.Menu("miCustom").Checked);
                    Assert.Equal(9, (int)game.Grid.XSize);
                }
                else
                {
                    // Free has no custom board, so the saved Expert level gives a width of 15.
                    Assert.Equal(15, (int)game.Grid.XSize);
                }
            }
        }
    }
}
