/*
 * Drives a live game window of each edition through its menu items and the board's mouse handler,
 * then reads board state by reflection to check level sizes, clues, winning and losing, flags, the
 * mine counter and face, skins, gridlines and window size. Each test makes its own Game, which
 * starts from cleared data, and disposes it so errors raised in the message loop surface. In the
 * displayBlock values checked here, 0 is covered, 1 flagged, 2 opened and 3 question-marked.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Nonosweeper.Tests
{
    public class BoardTests
    {
        /// <summary>
        /// Runs once for each edition; only Pro adds the Genius level.
        /// </summary>
        [Theory]
        [InlineData("Free")]
        [InlineData("Pro")]
        public void NewGameAtEveryLevelOfTheGameMenu(string edition)
        {
            using (Game game = new Game(edition))
            {
                // Each entry holds a menu item, width, height and mine count, so Expert is a 15 by
                // 12 board with 90 mines.
                var levels = new List<object[]> {
                    new object[] { "miBeginner", 6, 6, 27 }, new object[] { "miIntermediate", 10, 10, 64 }, new object[] { "miExpert", 15, 12, 90 } };
                if (edition == "Pro")
                    levels.Add(new object[] { "miGenius", 20, 15, 148 });
                foreach (object[] level in levels)
                {
                    game.Click((string)level[0]);
                    // Choosing a level must check its item, resize the board and set the counter
                    // to the full mine count.
                    Assert.True(game.Menu((string)level[0]).Checked);
                    Assert.Equal(level[1], (int)game.Grid.XSize);
                    Assert.Equal(level[2], (int)game.Grid.YSize);
                    Assert.Equal(level[3], (int)game.Status.Mines);
                    // Counting the mine array cell by cell shows that the board really holds that
                    // many mines, and not only that the counter says so.
                    int mines = 0;
                    for (int y = 0; y < (int)level[2]; y++)
                        for (int x = 0; x < (int)level[1]; x++)
                            if (game.IsMine(x, y))
                                mines++;
                    Assert.Equal(level[3], mines);
                }
                // F2 and the face each start a fresh board.
                game.Mouse(MouseButtons.Right, 0, 0);
                // The right click above flags cell (0,0), so a 0 here shows that New replaced the
                // old board.
                game.Click("miNew");
                Assert.Equal(0, (int)game.Grid.displayBlock[0, 0]);
                game.Mouse(MouseButtons.Right, 0, 0);
                ((Button)game.Status.faceButton).PerformClick();
                Assert.Equal(0, (int)game.Grid.displayBlock[0, 0]);
                // The face click also sets the board's click count back to zero.
                Assert.Equal(0, (int)game.Grid.fClicks);
            }
        }

        [Fact]
        public void CluesAreTheRunsOfMinesOfEachRowAndColumn()
        {
            using (Game game = new Game("Free"))
            {
                game.Click("miExpert");
                // The clue lists are private fields; row clues are indexed by y and column clues
                // by x.
                List<int>[] rows = (List<int>[])Game.Get(game.Grid, "rowClues");
                List<int>[] columns = (List<int>[])Game.Get(game.Grid, "colClues");
                for (int y = 0; y < 12; y++)
                    Assert.Equal(Runs(15, x => game.IsMine(x, y)), rows[y]);
                for (int x = 0; x < 15; x++)
                    Assert.Equal(Runs(12, y => game.IsMine(x, y)), columns[x]);
            }
        }

        /// <summary>
        /// Builds one line's expected clue as the lengths of its mine runs. With mines at cells 0,
        /// 1 and 3 of five, i=0 adds 1, i=1 raises it to 2 and i=3 adds 1, giving [2, 1].
        /// </summary>
        private static List<int> Runs(int length, System.Func<int, bool> mine)
        {
            List<int> runs = new List<int>();
            for (int i = 0; i < length; i++)
                if (mine(i) && (i == 0 || !mine(i - 1)))
                    runs.Add(1);
                else if (mine(i))
                    runs[runs.Count - 1]++;
            // A line with no mines has the clue [0], not an empty list.
            return runs.Count == 0 ? new List<int> { 0 } : runs;
        }

        [Theory]
        [InlineData("Free")]
        [InlineData("Pro")]
        public void PlayToAWinAndToALoss(string edition)
        {
            using (Game game = new Game(edition))
            {
                // Opening every safe cell wins; exactly one window may open, and it is closed.
                Modal.Answer(game.OpenAllSafe, Modal.Close);
                // After a win the face shows 2, the clock stops and the board panel stops taking
                // input.
                Assert.Equal(2, (int)game.Status.Face);
                Assert.False((bool)game.Status.clockRunning);
                Assert.False(((Control)game["gamePanel"]).Enabled);

                game.Click("miNew");
                int[] mine = game.Find(true);
                // Left-clicking the first mine loses, with face 3 and a stopped clock.
                game.Mouse(MouseButtons.Left, mine[0], mine[1]);
                Assert.Equal(3, (int)game.Status.Face);
                Assert.False((bool)game.Status.clockRunning);
                int[] safe = game.Find(false);
                // A click after the loss must leave the safe cell covered.
                game.Mouse(MouseButtons.Left, safe[0], safe[1]);
                Assert.Equal(0, (int)game.Grid.displayBlock[safe[0], safe[1]]);
            }
        }

        [Theory]
        [InlineData("Free")]
        [InlineData("Pro")]
        public void FlagsQuestionMarksAndSwappedButtons(string edition)
        {
            using (Game game = new Game(edition))
            {
                int[] safe = game.Find(false);
                int x = safe[0], y = safe[1];
                // Right click flags a safe cell, and the counter drops from Beginner's 27 to 26
                // whether the flag is right or not.
                game.Mouse(MouseButtons.Right, x, y);
                Assert.Equal(1, (int)game.Grid.displayBlock[x, y]);
                Assert.Equal(26, (int)game.Status.Mines);
                // A left click on a flagged cell does not open it.
                game.Mouse(MouseButtons.Left, x, y);
                Assert.Equal(1, (int)game.Grid.displayBlock[x, y]);
                game.Mouse(MouseButtons.Right, x, y);
                Assert.Equal(0, (int)game.Grid.displayBlock[x, y]);

                // With marks on, right clicks cycle covered, flag, question mark, covered; a
                // question mark is not counted as a flag, so the counter reads 27 again.
                game.Click("miMarks");
                game.Mouse(MouseButtons.Right, x, y);
                game.Mouse(MouseButtons.Right, x, y);
                Assert.Equal(3, (int)game.Grid.displayBlock[x, y]);
                Assert.Equal(27, (int)game.Status.Mines);
                game.Mouse(MouseButtons.Right, x, y);
                Assert.Equal(0, (int)game.Grid.displayBlock[x, y]);

                // Swapped buttons make left flag and unflag and right open; the cell is safe, so
                // it opens to 2.
                game.Click("miSwapButtons");
                game.Mouse(MouseButtons.Left, x, y);
                Assert.Equal(1, (int)game.Grid.displayBlock[x, y]);
                game.Mouse(MouseButtons.Left, x, y);
                game.Mouse(MouseButtons.Right, x, y);
                Assert.Equal(2, (int)game.Grid.displayBlock[x, y]);
                // The board's click count after this test's nine mouse actions must be 7.
                Assert.Equal(7, (int)game.Grid.fClicks);
            }
        }

        [Theory]
        [InlineData("Free")]
        [InlineData("Pro")]
        public void MineCounterAndFacesFollowTheFlags(string edition)
        {
            using (Game game = new Game(edition))
            {
                // Flagging every mine brings the counter to 0 and the face to 4.
                game.FlagAllMines();
                Assert.Equal(0, (int)game.Status.Mines);
                Assert.Equal(4, (int)game.Status.Face);
                int[] safe = game.Find(false);
                // One flag too many takes MinesLeft to -1, while the shown counter stays at 0 and
                // the face turns to 1.
                game.Mouse(MouseButtons.Right, safe[0], safe[1]);
                Assert.Equal(-1, (int)game.Grid.MinesLeft);
                Assert.Equal(0, (int)game.Status.Mines);
                Assert.Equal(1, (int)game.Status.Face);
            }
        }

        [Theory]
        [InlineData("Free", true)]
        [InlineData("Pro", true)]
        [InlineData("Free", false)]
        [InlineData("Pro", false)]
        public void TheFaceWithEveryMineFlaggedRevealsTheRest(string edition, bool flagsRight)
        {
            using (Game game = new Game(edition))
            {
                game.FlagAllMines();
                // This moves one mine's flag onto a safe cell, so the flag count still equals the
                // mine count and the face still shows 4.
                if (!flagsRight)
                {
                    int[] mine = game.Find(true), safe = game.Find(false);
                    game.Mouse(MouseButtons.Right, mine[0], mine[1]);
                    game.Mouse(MouseButtons.Right, safe[0], safe[1]);
                }
                Assert.Equal(4, (int)game.Status.Face);
                // The face click then reveals the rest: correct flags win and open one window,
                // which is closed, while a wrong flag opens no window and loses.
                Modal.Answer(() => ((Button)game.Status.faceButton).PerformClick(), flagsRight ? new System.Action<Form>[] { Modal.Close } : new System.Action<Form>[0]);
                Assert.Equal(flagsRight ? 2 : 3, (int)game.Status.Face);
                Assert.False((bool)game.Status.clockRunning);
            }
        }

        [Theory]
        [InlineData("Free", new[] { "miSkinStandard", "miSkinClassic" })]
        [InlineData("Pro", new[] { "miSkinStandard", "miSkinClassic", "miSkinBlanksWhite", "miSkinWood", "miSkinMarble", "miSkinGreen", "miSkinSilver" })]
        public void EverySkinOnTheMenuLooksDifferent(string edition, string[] skins)
        {
            using (Game game = new Game(edition))
            {
                ToolStripMenuItem skinMenu = game.Menu("miSkin");
                // The skin menu holds one item more than the skins listed for the edition.
                Assert.Equal(skins.Length + 1, skinMenu.DropDownItems.Count);
                int[] safe = game.Find(false);
                // A safe cell is opened first so that the picture shows an opened cell as well as
                // covered ones.
                game.Mouse(MouseButtons.Left, safe[0], safe[1]);
                List<Bitmap> pictures = new List<Bitmap>();
                foreach (string skin in skins)
                {
                    game.Click(skin);
                    Assert.True(game.Menu(skin).Checked);
                    Bitmap picture = game.Picture();
                    // Each skin's picture must differ in at least one pixel from every picture
                    // drawn before it.
                    Assert.DoesNotContain(pictures, p => Game.SamePicture(p, picture));
                    pictures.Add(picture);
                }
            }
        }

        [Fact]
        public void ThickGridlinesMarkEveryFifthLine()
        {
            using (Game game = new Game("Pro"))
            {
                game.Click("miExpert");
                Bitmap thin = game.Picture();
                // Thick gridlines must set ThickGrid and change at least one pixel of the Expert
                // board.
                game.Click("miThickGridlines");
                Assert.True((bool)game.Grid.ThickGrid);
                Assert.False(Game.SamePicture(thin, game.Picture()));
            }
        }

        [Fact]
        public void TheWindowFollowsTheFiveDisplaySizes()
        {
            using (Game game = new Game("Pro"))
            {
                game.Click("miExpert");
                int width = 0;
                // The sizes are listed from smallest to largest, so each one must widen the client
                // area.
                foreach (string size in new[] { "miBlockVerySmall", "miBlockSmall", "miBlockNormal", "miBlockLarge", "miBlockVeryLarge" })
                {
                    game.Click(size);
                    Assert.True(game.Menu(size).Checked);
                    Assert.True(game.Form.ClientSize.Width > width);
                    // At every size the client height ends one pixel below the game panel.
                    Assert.Equal(((Control)game["gamePanel"]).Bottom + 1, game.Form.ClientSize.Height);
                    width = game.Form.ClientSize.Width;
                }
            }
        }
    }
}
