/*
 * Tests the Pro build's replays, reached through the Pro extern alias. Play drives one short game
 * that ends in a loss or a win. After it, a test either replays the recording in place, saves it
 * to a file and loads it in a second start, or swaps in a recording of a type declared here before
 * saving, to check that such a file is refused. WaitForReplay treats the form's ReplayTimer
 * turning off as the end of a replay.
 */
extern alias Pro;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Xunit;

namespace Nonosweeper.Tests
{
    /// <summary>
    /// A recording of a type from outside the program, as a replay file from elsewhere may hold.
    /// </summary>
    [Serializable]
    public class ForeignRecording : Pro::Nonosweeper2011.Recording
    {
        public ForeignRecording()
        {
        }

        /// <summary>
        /// Chains to Recording's serialization constructor, so the subclass is read back from the
        /// same data the base class writes.
        /// </summary>
        protected ForeignRecording(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    public class ReplayTests
    {
        /// <summary>
        /// Flags, "?" marks, removed marks and opened cells, then the last move: a mine, or every safe cell.
        /// </summary>
        private static void Play(Game game, bool win)
        {
            // With this option clicked, three right-clicks on the safe cell end with its mark
            // removed before the left click opens it.
            game.Click("miMarks");
            int[] mine = game.Find(true), safe = game.Find(false);
            // Counting clicks: one flag, three marks and one open make 5, and the losing branch
            // adds 2 for the total of 7 that the in-place replay test expects.
            game.Mouse(MouseButtons.Right, mine[0], mine[1]);
            game.Mouse(MouseButtons.Right, safe[0], safe[1]);
            game.Mouse(MouseButtons.Right, safe[0], safe[1]);
            game.Mouse(MouseButtons.Right, safe[0], safe[1]);
            game.Mouse(MouseButtons.Left, safe[0], safe[1]);
            if (win)
            {
                // Opening every safe cell wins, and the dialog that appears after the win is
                // closed.
                Modal.Answer(game.OpenAllSafe, Modal.Close);
            }
            else
            {
                // The flagged mine is right-clicked once more before the left click that ends the
                // game on it.
                game.Mouse(MouseButtons.Right, mine[0], mine[1]);
                game.Mouse(MouseButtons.Left, mine[0], mine[1]);
            }
        }

        private static void WaitForReplay(Game game)
        {
            // Polls until the replay timer stops; the tests read the board only after this
            // returns.
            Game.WaitFor(() => !((Timer)game["ReplayTimer"]).Enabled);
        }

        [Fact]
        public void ViewReplayReplaysTheFinishedGameClickForClick()
        {
            using (Game game = new Game("Pro"))
            {
                Play(game, false);
                // Clone takes a copy, so the replay cannot rewrite the snapshot it is compared
                // against.
                int[,] seen = (int[,])game.Grid.displayBlock.Clone();
                int clicks = game.Grid.recording.record.Count;
                Assert.Equal(7, clicks);

                game.Click("miViewReplay");
                Assert.True((bool)game.Grid.replaying);
                WaitForReplay(game);
                Assert.Equal(seen, (int[,])game.Grid.displayBlock);
                // The lost game's replay ends on face 3, while the won replay in the loading test
                // ends on 2.
                Assert.Equal(3, (int)game.Status.Face);
                Assert.False((bool)game.Grid.replaying);
                // Replaying adds no clicks to the recording.
                Assert.Equal(clicks, (int)game.Grid.recording.record.Count);
            }
        }

        [Fact]
        public void ViewReplayDuringAGameSaysItIsStillInProgress()
        {
            using (Game game = new Game("Pro"))
            {
                Assert.Equal(new[] { ": Game still in progress!" }, Modal.Answer(() => game.Click("miViewReplay"), Modal.Close));
                Assert.False((bool)game.Grid.replaying);
            }
        }

        [Fact]
        public void ASavedReplayLoadsInAFreshStartAndReplaysTheSame()
        {
            string file = Path.Combine(Game.Home, "game.rpl");
            int[,] seen;
            int finalTime;
            using (Game game = new Game("Pro"))
            {
                Play(game, true);
                seen = (int[,])game.Grid.displayBlock.Clone();
                // Kept to build the expected completion text, since the second start cannot read
                // it from this game.
                finalTime = (int)game["finalTime"];
                Modal.Answer(() => game.Click("miSaveReplay"), Modal.ChooseFile(file));
            }
            Assert.True(new FileInfo(file).Length > 0);
            // keepData starts the program again without removing the data the first game left in
            // Game.Home.
            using (Game game = new Game("Pro", keepData: true))
            {
                Modal.Answer(() => game.Click("miLoadReplay"), Modal.ChooseFile(file));
                string completion = null;
                // The completion message box opens when the replay ends, so the wait runs inside
                // Modal.Answer and the handler reads its text before closing it.
                Modal.Answer(() => WaitForReplay(game), f => { completion = Game.Get(f, "msgbox_text").ToString(); f.Close(); });
                Assert.Equal(seen, (int[,])game.Grid.displayBlock);
                Assert.Equal(2, (int)game.Status.Face);
                // finalTime / 10 is integer division, then / 100.0: 12345 gives 1234, then 12.34,
                // shown as "12.34".
                Assert.Equal("Grid completed in " + string.Format("{0:0.00}", finalTime / 10 / 100.0) + " seconds", completion);
            }
        }

        [Fact]
        public void AReplayFileHoldingATypeFromOutsideTheProgramIsNotLoaded()
        {
            string file = Path.Combine(Game.Home, "foreign.rpl");
            using (Game game = new Game("Pro"))
            {
                Play(game, true);
                Pro::Nonosweeper2011.Recording played = game.Grid.recording;
                ForeignRecording foreign = new ForeignRecording();
                // Copies size, mines and seed from the game just played, so only the recording's
                // type differs from a normal save.
                foreign.Start(played.xSize, played.ySize, played.mines, played.rndSeed, DateTime.Now);
                foreign.record.AddRange(played.record);
                game.Grid.recording = foreign;
                Modal.Answer(() => game.Click("miSaveReplay"), Modal.ChooseFile(file));
                // The handlers pick the file and close the message; seen[1] holds the loading
                // error.
                List<string> seen = Modal.Answer(() => game.Click("miLoadReplay"), Modal.ChooseFile(file), Modal.Close);
                Assert.Equal(": Error loading replay data", seen[1]);
                Assert.False((bool)game.Grid.replaying);
            }
        }
    }
}
