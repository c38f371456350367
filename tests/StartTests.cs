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
    }
}
