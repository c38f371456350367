/*
 * Runs the Pro edition's tournament dialog against a Python server that each test starts on a
 * loopback port chosen once per process. The static constructor sets http_proxy to that port
 * before any test creates a Game, so the program's requests go to the local server. One test
 * fetches a tournament and checks that it survives a restart. Another wins a game and checks the
 * upload URL and the best time. The last fetches with nothing listening on the port. Labels and
 * Shown join the dialog's five value labels into one space-separated string for comparison.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace Nonosweeper.Tests
{
    /// <summary>
    /// The stand-in tournament server from stubs/, reached through http_proxy as the README starts it.
    /// </summary>
    public sealed class TournamentServer : IDisposable
    {
        /// <summary>
        /// Static field initializers run before the static constructor body, so port is already set
        /// when http_proxy is built from it.
        /// </summary>
        private static readonly int port = FreePort();
        private readonly Process process;

        static TournamentServer()
        {
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick an unused port; the listener is stopped at once so the
            // server can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int free = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return free;
        }

        /// <summary>
        /// Points http_proxy at the stand-in's port without starting it (the static constructor does that).
        /// </summary>
        public static void UseProxy()
        {
        }

        public TournamentServer(string arguments)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // TrimEnd removes a trailing slash, so GetDirectoryName returns the parent folder
            // instead of the same one.
            while (!File.Exists(Path.Combine(dir, "stubs", "tournament_server.py")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            ProcessStartInfo start = new ProcessStartInfo("python3", Path.Combine(dir, "stubs", "tournament_server.py") + " --port " + port + " " + arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            process = Process.Start(start);
            // Blocks until the server writes its first line of output before the constructor
            // returns.
            process.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            // Waiting for the exit makes sure the server is gone before the next test starts
            // another on the same port.
            process.Kill();
            process.WaitForExit();
        }
    }

    public class TournamentTests
    {
        private static Dictionary<string, string> Labels(Form dialog)
        {
            Dictionary<string, string> labels = new Dictionary<string, string>();
            foreach (string name in new[] { "lblWidthVal", "lblHeightVal", "lblMinesVal", "lblEndDate", "lblBest" })
                labels[name] = ((Label)Game.Get(dialog, name)).Text;
            return labels;
        }

        private static string Shown(Dictionary<string, string> labels)
        {
            // An empty label still adds its separator: "12 8 30 31/01/2027 " ends with a space
            // because lblBest is empty.
            return string.Join(" ", labels["lblWidthVal"], labels["lblHeightVal"], labels["lblMinesVal"], labels["lblEndDate"], labels["lblBest"]);
        }

        [Fact]
        public void GetTournamentFillsTheDialogAndOkStartsTheTournamentWhichAStartKeeps()
        {
            using (new TournamentServer("--width 12 --height 8 --mines 30 --code 07 --end-date 31/01/2027"))
            using (Game game = new Game("Pro"))
            {
                string shown = null;
                List<string> seen = Modal.Answer(() => game.Click("miTournament"), f =>
                {
                    // The second press fetches again and gives the up-to-date message, which is
                    // seen[1].
                    Modal.Press("btnGetTourn")(f);
                    shown = Shown(Labels(f));
                    Modal.Press("btnGetTourn")(f);
                    Modal.Press("btnOK")(f);
                }, Modal.Close);
                Assert.Equal("12 8 30 31/01/2027 ", shown);
                Assert.Equal(": Tournament info is up-to-date", seen[1]);
                Assert.True(game.Menu("miTournament").Checked);
                // The tournament runs as level 5 with the server's 12 by 8 board and 30 mines.
                Assert.Equal(5, game["level"]);
                Assert.Equal(12, (int)game.Grid.XSize);
                Assert.Equal(8, (int)game.Grid.YSize);
                Assert.Equal(30, (int)game.Status.Mines);
            }
            using (Game game = new Game("Pro", keepData: true))
            {
                Assert.True(game.Menu("miTournament").Checked);
                Assert.Equal(12, (int)game.Grid.XSize);
                Assert.Equal(30, (int)game.Status.Mines);
            }
        }

        [Fact]
        public void AWinUnderTheTournamentBestCarriesTheTournamentInTheUrlAndShowsAsTheBest()
        {
            string url = null, best = null;
            using (new TournamentServer("--width 7 --height 6 --mines 20"))
            using (Game game = new Game("Pro"))
            {
                Modal.Answer(() => game.Click("miTournament"), f => { Modal.Press("btnGetTourn")(f); Modal.Press("btnOK")(f); });
                // Winning opens a dialog where a name and an account code are entered before the
                // URL is requested; the next dialog shows that URL.
                Modal.Answer(game.OpenAllSafe, f =>
                {
                    ((TextBox)Game.Get(f, "txtName")).Text = "Erin";
                    ((TextBox)Game.Get(f, "txtAcctCode")).Text = "AB12CD34";
                    Modal.Press("btnGetURL")(f);
                    Modal.Press("btnOK")(f);
                }, f => { url = ((TextBox)Game.Get(f, "txtURL")).Text; f.Close(); });
                Modal.Answer(() => game.Click("miTournament"), f => { best = ((Label)Game.Get(f, "lblBest")).Text; f.Close(); });
                // Shows the best time in the same format as finalTime in the completion message.
                Assert.Equal(string.Format("{0:0.00}", (int)game["finalTime"] / 10 / 100.0), best);
            }
            // The data is the 27 characters of every upload and the tournament's 11, two hex digits each.
            Assert.Matches(new Regex("&data=[0-9A-F]{76}$"), url);
        }

        [Fact]
        public void WithTheServerStoppedGetTournamentSaysItCannotDownloadAndChangesNothing()
        {
            // Only runs the static constructor, so the proxy points at a port where nothing
            // listens.
            TournamentServer.UseProxy();
            using (Game game = new Game("Pro"))
            {
                string shown = null;
                List<string> seen = Modal.Answer(() => game.Click("miTournament"), f =>
                {
                    Modal.Press("btnGetTourn")(f);
                    shown = Shown(Labels(f));
                    f.Close();
                }, Modal.Close);
                Assert.StartsWith(": Unable to download details", seen[1]);
                // Width, height and mines stay 0, and the end date and best stay empty.
                Assert.Equal("0 0 0  ", shown);
                // tCrypt stays null because no tournament is stored.
                Assert.Null(game["tCrypt"]);
            }
        }
    }
}
