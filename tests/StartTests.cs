/*
 * Checks what each edition shows when it starts: its title, the beginner level checked with a
 * 6-cell side, and the Custom item in the Game menu only in Pro. In the Free edition it also
 * checks a running clock and a mine count of 27. A theory run for both editions finds the built
 * program's folder and checks that the help file beside it is a compiled HTML Help file, then that
 * the Help menu item shows the program's own error message.
 */
using System.Windows.Forms;
using Xunit;

namespace Nonosweeper.Tests
{
    public class StartTests
    {
        [Fact]
        public void FreeEditionStartsWithABeginnerBoard()
        {
            using (Game game = new Game("Free"))
            {
                Assert.Equal("Nonosweeper", game.Form.Text);
                Assert.True(game.Menu("miBeginner").Checked);
                Assert.Equal(6, (int)game.Grid.XSize);
                Assert.True(game.Status.clockRunning);
                Assert.Equal(27, (int)game.Status.Mines);
                Assert.False(((ToolStripMenuItem)game["mnGame"]).DropDownItems.Contains(game.Menu("miCustom")));
            }
        }

        [Fact]
        public void ProEditionStartsWithABeginnerBoard()
        {
            using (Game game = new Game("Pro"))
            {
                Assert.Equal("Nonosweeper Pro", game.Form.Text);
                Assert.True(game.Menu("miBeginner").Checked);
                Assert.Equal(6, (int)game.Grid.YSize);
                Assert.True(((ToolStripMenuItem)game["mnGame"]).DropDownItems.Contains(game.Menu("miCustom")));
            }
        }
    
        [Theory]
        [InlineData("Free")]
        [InlineData("Pro")]
        public void HelpContentsFindsTheHelpFileBesideTheProgram(string edition)
        {
            using (Game game = new Game(edition))
            {
                // The program's own output folder, where the README starts it.
                string program = edition == "Free" ? "Nonosweeper" : "NonosweeperPro";
                // CodeBase is a URI, so LocalPath turns it into a file path before taking its
                // folder.
                string folder = System.IO.Path.GetDirectoryName(new System.Uri(game.Form.GetType().Assembly.CodeBase).LocalPath);
                // Walks up from the test assembly's folder until a parent holds the program's bin
                // folder.
                while (!System.IO.Directory.Exists(System.IO.Path.Combine(folder, program, "bin")))
                    folder = System.IO.Path.GetDirectoryName(folder);
                // Searches all folders under bin and takes the first matching executable, whatever
                // its build configuration.
                string exe = System.IO.Directory.GetFiles(System.IO.Path.Combine(folder, program, "bin"), program + ".exe", System.IO.SearchOption.AllDirectories)[0];
                byte[] head = new byte[4];
                using (System.IO.FileStream chm = System.IO.File.OpenRead(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(exe), "Nonosweeper.chm")))
                    chm.Read(head, 0, 4);
                // "ITSF" is the four-byte signature at the start of a compiled HTML Help file.
                Assert.Equal("ITSF", System.Text.Encoding.ASCII.GetString(head));
                // Mono cannot open a .chm: the program's own message says so, and nothing is thrown.
                Assert.Equal(new[] { ": Could not open help file" }, Modal.Answer(() => game.Click("miHelp"), Modal.Close));
            }
        }
    }
}
