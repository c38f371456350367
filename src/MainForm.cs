/*
 * Hosts a grid puzzle game in a window made of a menu, a status panel (clock, mine counter and
 * face button) and a game panel whose grid handles play. Menu handlers set the level or an option
 * and call StartGame, which draws a fresh seed and hands board size, mine count and seed to both
 * the grid and its recording, so the replay timer can later rebuild the same board and feed it the
 * logged actions. Win and lose events from the game panel fix finalTime, which then feeds the
 * best-times table, the statistics dialog and the encoded score upload URL. Settings are read from
 * a text file in the constructor and written back when the form closes. Skins are built into a
 * list at start-up and published through Globals.skin for painting.
 */
namespace Nonosweeper2011
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Text;
    using System.Windows.Forms;

    public class MainForm : Form
    {
        /// <summary>
        /// Key for HexEncrypt when the player name goes into the upload URL and the account code
        /// goes into the edit-user URL.
        /// </summary>
        private const string nameKey = "NAME_KEY_PLACEHOLDER";
        /// <summary>
        /// Current difficulty: 0 to 3 are fixed boards, 4 uses cX/cY/cMines and 5 uses the
        /// tournament board tX/tY/tMines. StartGame, SetChecked and the best-times code all branch
        /// on it, and any other value makes StartGame do nothing.
        /// </summary>
        private int level;
        /// <summary>
        /// Custom board width, height and mine count. They are saved in the settings file, and the
        /// custom dialog handler clamps the mine count below width times height.
        /// </summary>
        private int cX;
        private int cY;
        private int cMines;
        /// <summary>
        /// Tournament board size and mine count, filled only by ScanCode from the decoded
        /// tournament code; tX of 0 means no tournament has been loaded.
        /// </summary>
        private int tX;
        private int tY;
        private int tMines;
        /// <summary>
        /// Best tournament time in milliseconds. 999999 is the reset value, restored when a
        /// different tournament code arrives or when a loaded value is below 1000.
        /// </summary>
        private int tBest;
        /// <summary>
        /// Two characters taken from the decoded tournament code by ScanCode.
        /// </summary>
        private string tCode;
        /// <summary>
        /// Tournament code as hex digits. HexDecrypt turns each pair of digits into one character,
        /// so the 22 digits the download expects give the 11 characters ScanCode reads.
        /// </summary>
        private string tCrypt;
        private string tEndDate;
        /// <summary>
        /// Name and account code last entered. The account code must be exactly 8 characters for
        /// uploads and is written to the settings file only when it is.
        /// </summary>
        private string lastName;
        private string acctCode;
        private HiScores hiScores;
        /// <summary>
        /// Time of the last finished game in milliseconds. For a live game it never ends in 999,
        /// because the win and lose handlers step such a time down to 998.
        /// </summary>
        private int finalTime;
        /// <summary>
        /// Four hex digits chosen at each live win and embedded in the upload data.
        /// </summary>
        private string randStr;
        /// <summary>
        /// Seed for the current board, drawn from timeRnd in StartGame and stored in the recording.
        /// </summary>
        private int seed;
        /// <summary>
        /// Index of the next recording entry the replay timer will play.
        /// </summary>
        private int replayItem;
        /// <summary>
        /// Index into skinList of the skin in use; SetSkinChecked and SaveSettings read it.
        /// </summary>
        private int currentSkin;
        private CustomDialog customDialog;
        private TournDialog tournDialog;
        private StatisticsDialog statsDialog;
        private OldEnterNameDialog oldEnterNameDialog;
        private OldHiScoreDialog oldHighScoreDialog;
        private EnterNameDialog enterNameDialog;
        private HiScoreDialog highScoreDialog;
        private InputAcctCodeDialog inputAcctCodeDialog;
        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem mnGame;
        private ToolStripMenuItem miNew;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem miBeginner;
        private ToolStripMenuItem mnOptions;
        private ToolStripMenuItem mnHelp;
        private ToolStripMenuItem miIntermediate;
        private ToolStripMenuItem miExpert;
        private ToolStripMenuItem miGenius;
        private ToolStripMenuItem miCustom;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem miTournament;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem miBestTimes;
        private ToolStripMenuItem miGameStatistics;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem miExit;
        private ToolStripMenuItem miMarks;
        private ToolStripMenuItem miSwapButtons;
        private ToolStripMenuItem miThickGridlines;
        private ToolStripMenuItem miDisplayStatistics;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem miUpload;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem miEditUserDetails;
        private ToolStripMenuItem miHelp;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem miNonosweeperWebSite;
        private ToolStripMenuItem miTorromexGamesWebSite;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem miVersionInformation;
        private StatusPanel statusPanel;
        private GamePanel gamePanel;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem miRecording;
        private ToolStripMenuItem miViewReplay;
        private Timer ReplayTimer;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem miSaveReplay;
        private ToolStripMenuItem miLoadReplay;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem miBlockSize;
        private ToolStripMenuItem miBlockSmall;
        private ToolStripMenuItem miBlockNormal;
        private ToolStripMenuItem miBlockLarge;
        private ToolStripMenuItem miBlockVeryLarge;
        private ToolStripMenuItem miBlockVerySmall;
        public ToolStripMenuItem miSkin;
        private ToolStripMenuItem miSkinClassic;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem miSkinStandard;
        private ToolStripMenuItem miSkinBlanksWhite;
        private ToolStripMenuItem miSkinWood;
        private ToolStripMenuItem miSkinMarble;
        private ToolStripMenuItem miSkinGreen;
        private ToolStripMenuItem miSkinSilver;

        /// <summary>
        /// Mirrors the Exact Times menu check; when true, a message box shows the winning time
        /// after a live win.
        /// </summary>
        public bool DisplayStatistics { get; set; }

        /// <summary>
        /// Mirrors the upload check. When true, the OK button of the name dialog must get a
        /// successful UploadTime before it stores the score and closes.
        /// </summary>
        public bool Upload { get; set; }
        /// <summary>
        /// Key for HexEncrypt of the upload data. Its text is rewritten by Replace calls in the
        /// constructor and in UploadTime, so the literal is not the key as used.
        /// </summary>
        private string uploadKey = "UPLOAD_KEY_PLACEHOLDER";

        /// <summary>
        /// One generator for board seeds, created once so successive games get different seeds.
        /// </summary>
        private Random timeRnd = new Random();

        /// <summary>
        /// Passed through ScrambleKey to get the XOR key for replay files; save and load must use
        /// the same value or a loaded file fails the version check.
        /// </summary>
        private string replayKey = "Flibble8";

        /// <summary>
        /// Skins by index. SetSkins must fill this before the first ApplySkin, and its order must
        /// match the indices used by the skin menu handlers and SetSkinChecked.
        /// </summary>
        private List<Skin> skinList = new List<Skin>();

        public MainForm()
        {
            this.InitializeComponent();
            // Skins must exist before ApplySkin(0) indexes the list, so that a skin is in
            // Globals.skin before anything paints.
            SetSkins();
            ApplySkin(0);

            this.uploadKey = this.uploadKey.Replace("d", "n");
            // Detaches these items from their menus so they are not shown. The item objects and
            // their handlers stay alive, so LoadSettings can still set their Checked state and
            // trigger those handlers.
            this.mnGame.DropDownItems.Remove(this.miGenius);
            this.mnGame.DropDownItems.Remove(this.miCustom);
            this.mnGame.DropDownItems.Remove(this.miTournament);
            this.mnGame.DropDownItems.Remove(this.miGameStatistics);
            this.mnGame.DropDownItems.Remove(this.toolStripSeparator3);
            this.mnOptions.DropDownItems.Remove(this.miThickGridlines);
            this.mnOptions.DropDownItems.Remove(this.miUpload);
            this.mnOptions.DropDownItems.Remove(this.miRecording);
            this.mnOptions.DropDownItems.Remove(this.toolStripSeparator9);
            this.mnOptions.DropDownItems.Remove(this.toolStripSeparator11);
            this.mnOptions.DropDownItems.Remove(this.toolStripSeparator6);
            this.mnOptions.DropDownItems.Remove(this.miEditUserDetails);
            this.mnOptions.DropDownItems.Remove(this.miBlockSize);
            this.miSkin.DropDownItems.Remove(this.miSkinBlanksWhite);
            this.miSkin.DropDownItems.Remove(this.miSkinGreen);
            this.miSkin.DropDownItems.Remove(this.miSkinSilver);
            this.miSkin.DropDownItems.Remove(this.miSkinWood);
            this.miSkin.DropDownItems.Remove(this.miSkinMarble);
            // The relabelled item drives DisplayStatistics, which shows a completion-time message
            // rather than the statistics dialog.
            this.miDisplayStatistics.Text = "Exact Times";
            this.Text = "Nonosweeper";
            // Defaults that LoadSettings overrides when a settings file is found and read.
            this.level = 0;
            this.cX = 15;
            this.cY = 10;
            this.cMines = 50;
            this.tBest = 999999;
            this.acctCode = "";
            this.lastName = "";
            // Overrides the Small size set in InitializeComponent.
            this.gamePanel.BlockSize = NewBlockSize.Normal;
            this.LoadSettings();
            // Four tables of ten records, one per fixed level. The names are assigned after
            // loading, so they come from this code whatever the stored file holds.
            this.hiScores = new HiScores(4, 10);
            this.hiScores.LoadHiScores();
            this.hiScores.table[0].name = "Beginner";
            this.hiScores.table[1].name = "Intermediate";
            this.hiScores.table[2].name = "Expert";
            this.hiScores.table[3].name = "Genius";
            // Starts a game right away at the loaded level.
            this.StartGame();
        }

        /// <summary>
        /// Each call draws a new seed, so New and the face button give a different board at the
        /// same level.
        /// </summary>
        private void StartGame()
        {
            int xSize = 0;
            int ySize = 0;
            int mines = 0;
            this.seed = this.timeRnd.Next();
            // Board sizes per level: 0 is 6 by 6 with 27 mines, 1 is 10 by 10 with 64, 2 is 15 by
            // 12 with 90 and 3 is 20 by 15 with 148. Levels 4 and 5 take the custom and tournament
            // fields.
            if (this.level == 0)
            {
                xSize = 6;
                ySize = 6;
                mines = 27;
            }
            if (this.level == 1)
            {
                xSize = 10;
                ySize = 10;
                mines = 64;
            }
            if (this.level == 2)
            {
                xSize = 15;
                ySize = 12;
                mines = 90;
            }
            if (this.level == 3)
            {
                xSize = 20;
                ySize = 15;
                mines = 148;
            }
            if (this.level == 4)
            {
                xSize = this.cX;
                ySize = this.cY;
                mines = this.cMines;
            }
            if (this.level == 5)
            {
                xSize = this.tX;
                ySize = this.tY;
                mines = this.tMines;
            }
            // A width of 0 means an unknown level or a tournament with no code loaded; in that
            // case the current board stays as it is.
            if (xSize > 0)
            {
                statusPanel.faceButton.BackColor = Color.Transparent;
                // Any replay in progress is stopped before the grid is rebuilt, so the replay
                // timer does not push logged actions into the new game.
                this.EndReplay();
                this.statusPanel.Face = (int)StatusPanel.FaceState.Normal;
                this.gamePanel.InitGame(xSize, ySize, mines, this.seed);
                this.gamePanel.Enabled = true;
                // The clock starts before the recording, so recording.Start receives this game's
                // start time. The seed given to both InitGame and the recording lets a replay
                // rebuild the same mine layout.
                this.statusPanel.StartTimer();
                this.gamePanel.gridPanel.recording.Start(xSize, ySize, mines, this.seed, this.statusPanel.startTime);
            }
        }

        /// <summary>
        /// Checks the one level item that matches level and clears the rest; for a level outside 0
        /// to 5, all of them are cleared.
        /// </summary>
        private void SetChecked()
        {
            if (this.level == 0)
            {
                this.miBeginner.Checked = true;
            }
            else
            {
                this.miBeginner.Checked = false;
            }
            if (this.level == 1)
            {
                this.miIntermediate.Checked = true;
            }
            else
            {
                this.miIntermediate.Checked = false;
            }
            if (this.level == 2)
            {
                this.miExpert.Checked = true;
            }
            else
            {
                this.miExpert.Checked = false;
            }
            if (this.level == 3)
            {
                this.miGenius.Checked = true;
            }
            else
            {
                this.miGenius.Checked = false;
            }
            if (this.level == 4)
            {
                this.miCustom.Checked = true;
            }
            else
            {
                this.miCustom.Checked = false;
            }
            if (this.level == 5)
            {
                this.miTournament.Checked = true;
            }
            else
            {
                this.miTournament.Checked = false;
            }
        }

        /// <summary>
        /// Keeps exactly one size item checked. This is needed because several size items have
        /// CheckOnClick, so clicking the current size would otherwise uncheck it.
        /// </summary>
        private void SetBlockSizeChecked()
        {
            if (this.gamePanel.BlockSize == NewBlockSize.VerySmall)
            {
                this.miBlockVerySmall.Checked = true;
            }
            else
            {
                this.miBlockVerySmall.Checked = false;
            }
            if (this.gamePanel.BlockSize == NewBlockSize.Small)
            {
                this.miBlockSmall.Checked = true;
            }
            else
            {
                this.miBlockSmall.Checked = false;
            }
            if (this.gamePanel.BlockSize == NewBlockSize.Normal)
            {
                this.miBlockNormal.Checked = true;
            }
            else
            {
                this.miBlockNormal.Checked = false;
            }
            if (this.gamePanel.BlockSize == NewBlockSize.Large)
            {
                this.miBlockLarge.Checked = true;
            }
            else
            {
                this.miBlockLarge.Checked = false;
            }
            if (this.gamePanel.BlockSize == NewBlockSize.VeryLarge)
            {
                this.miBlockVeryLarge.Checked = true;
            }
            else
            {
                this.miBlockVeryLarge.Checked = false;
            }
        }

        /// <summary>
        /// Applies the same one-checked rule to the skin items, matched to skinList indices 0 to 6.
        /// </summary>
        private void SetSkinChecked()
        {
            if (this.currentSkin == 0)
            {
                this.miSkinStandard.Checked = true;
            }
            else
            {
                this.miSkinStandard.Checked = false;
            }
            if (this.currentSkin == 1)
            {
                this.miSkinClassic.Checked = true;
            }
            else
            {
                this.miSkinClassic.Checked = false;
            }
            if (this.currentSkin == 2)
            {
                this.miSkinBlanksWhite.Checked = true;
            }
            else
            {
                this.miSkinBlanksWhite.Checked = false;
            }
            if (this.currentSkin == 3)
            {
                this.miSkinWood.Checked = true;
            }
            else
            {
                this.miSkinWood.Checked = false;
            }
            if (this.currentSkin == 4)
            {
                this.miSkinMarble.Checked = true;
            }
            else
            {
                this.miSkinMarble.Checked = false;
            }
            if (this.currentSkin == 5)
            {
                this.miSkinGreen.Checked = true;
            }
            else
            {
                this.miSkinGreen.Checked = false;
            }
            if (this.currentSkin == 6)
            {
                this.miSkinSilver.Checked = true;
            }
            else
            {
                this.miSkinSilver.Checked = false;
            }
        }

        /// <summary>
        /// Counts flagged and opened cells on the grid and divides the click and cell totals by the
        /// elapsed milliseconds.
        /// </summary>
        private void ShowStats()
        {
            this.statsDialog = new StatisticsDialog();
            int cellsMarked = 0;
            int cellsSafed = 0;
            for (int i = 0; i < this.gamePanel.gridPanel.XSize; i++)
            {
                for (int j = 0; j < this.gamePanel.gridPanel.YSize; j++)
                {
                    if (this.gamePanel.gridPanel.displayBlock[i, j] == NonosquareController.Flag)
                    {
                        cellsMarked++;
                    }
                    if (this.gamePanel.gridPanel.displayBlock[i, j] == NonosquareController.Opened)
                    {
                        cellsSafed++;
                    }
                }
            }
            // While the clock runs, the live time is used; otherwise it uses the time fixed by the
            // last win or loss.
            int time = 0;
            if (this.statusPanel.clockRunning)
            {
                time = this.statusPanel.ClockTimeMS;
            }
            else
            {
                time = this.finalTime;
            }
            // Dividing the integer by 10 first truncates to hundredths: 12345 ms becomes 1234 and
            // shows as 12.34.
            this.statsDialog.lblTime.Text = "Time: " + string.Format("{0:0.00}", time / 10 / 100.0) + " seconds";
            this.statsDialog.lblFlag.Text = "Flag: " + Convert.ToString(this.gamePanel.gridPanel.fClicks);
            this.statsDialog.lblSafe.Text = "Safe: " + Convert.ToString(this.gamePanel.gridPanel.sClicks);
            int totalClicks = this.gamePanel.gridPanel.fClicks + this.gamePanel.gridPanel.sClicks;
            this.statsDialog.lblTotal.Text = "Total: " + Convert.ToString(totalClicks);
            // Both rates multiply by 1000 to turn a per-millisecond rate into per-second, so 50
            // clicks over 20000 ms gives 2.50. With a time of 0, the double division gives
            // infinity or NaN rather than throwing.
            this.statsDialog.lblClicks.Text = "Clicks/sec: " + string.Format("{0:0.00}", (double)(totalClicks * 1000) / time);
            this.statsDialog.lblSFlag.Text = "Flag: " + Convert.ToString(cellsMarked);
            this.statsDialog.lblSSafe.Text = "Safe: " + Convert.ToString(cellsSafed);
            int cellsTotal = cellsMarked + cellsSafed;
            // Share of the board that is flagged or opened: 30 such cells on a 10 by 10 grid gives
            // 30.00%.
            double cellsPercent = cellsTotal * 100.0 / (this.gamePanel.gridPanel.XSize * this.gamePanel.gridPanel.YSize);
            this.statsDialog.lblSTotal.Text = "Total: " + Convert.ToString(cellsTotal) + " (" + string.Format("{0:0.00}", cellsPercent) + "%)";
            this.statsDialog.lblSquares.Text = "Squares/sec: " + string.Format("{0:0.00}", (double)(cellsTotal * 1000) / time);
            this.statsDialog.ShowDialog(this);
        }

        /// <summary>
        /// Shows only the top record of the first three tables. A time ending in 999 is shown as
        /// whole seconds plus .XX, so 45999 shows as 45.XX; other times show to hundredths.
        /// </summary>
        private void ShowHiScores()
        {
            this.oldHighScoreDialog = new OldHiScoreDialog();
            this.oldHighScoreDialog.btnReset.Click += btHighScoreDialog_Reset_Click;
            string text;
            if ((this.hiScores.table[0].record[0].time % 1000) == 999)
            {
                text = string.Format("{0:0}", this.hiScores.table[0].record[0].time / 1000) + ".XX";
            }
            else
            {
                text = string.Format("{0:0.00}", this.hiScores.table[0].record[0].time / 10 / 100.0);
            }
            this.oldHighScoreDialog.lblBTime.Text = text + " seconds";
            this.oldHighScoreDialog.lblBName.Text = this.hiScores.table[0].record[0].name;
            if ((this.hiScores.table[1].record[0].time % 1000) == 999)
            {
                text = string.Format("{0:0}", this.hiScores.table[1].record[0].time / 1000) + ".XX";
            }
            else
            {
                text = string.Format("{0:0.00}", this.hiScores.table[1].record[0].time / 10 / 100.0);
            }
            this.oldHighScoreDialog.lblITime.Text = text + " seconds";
            this.oldHighScoreDialog.lblIName.Text = this.hiScores.table[1].record[0].name;
            if ((this.hiScores.table[2].record[0].time % 1000) == 999)
            {
                text = string.Format("{0:0}", this.hiScores.table[2].record[0].time / 1000) + ".XX";
            }
            else
            {
                text = string.Format("{0:0.00}", this.hiScores.table[2].record[0].time / 10 / 100.0);
            }
            this.oldHighScoreDialog.lblETime.Text = text + " seconds";
            this.oldHighScoreDialog.lblEName.Text = this.hiScores.table[2].record[0].name;
            this.oldHighScoreDialog.ShowDialog(this);
        }

        /// <summary>
        /// Builds an encoded score URL from finalTime and level, saves it to a file, then either
        /// shows it or opens it through the shell. Returns false, with a message and without
        /// building anything, if the name is empty or the account code is not 8 characters.
        /// </summary>
        private bool UploadTime(bool getURLOnly)
        {
            if (this.lastName.Length == 0)
            {
                MessageBox.Show(this, "Please enter a name!", "Forgotten something?");
                return false;
            }
            if (this.acctCode.Length != 8)
            {
                MessageBox.Show(this, "Account code should be 8 characters long.", "Account code error");
                return false;
            }
            this.uploadKey = this.uploadKey.Replace("jut", "ja");
            string name = this.lastName;
            if (name.Length == 0)
            {
                name = "Unknown";
            }
            int v1 = 0;
            // Checksum trace for finalTime 12345 at level 0: 12 times 345 plus 7 gives 4147. The
            // name length, each name character mod 7 and each of the 8 account characters mod 11
            // are then added, and the sum is reduced mod 797 to at most three digits.
            int checkSum = ((this.finalTime / 1000) * (this.finalTime % 1000)) + (7 - this.level);
            checkSum += (v1 * 300) + name.Length;
            for (int i = 0; i < name.Length; i++)
            {
                checkSum += name[i] % 7;
            }
            for (int j = 0; j < 8; j++)
            {
                checkSum += this.acctCode[j] % 11;
            }
            checkSum %= 797;
            string checkSumStr = string.Format("{0:000}", checkSum);
            // The time is stored as its complement to 99999999, padded to 8 digits, so 12345 ms
            // gives 99987654.
            string timeStr = string.Format("{0:00000000}", 99999999 - this.finalTime);
            // Data layout: two fixed digits, a 0, the level digit, then account and time pairs in
            // shuffled order, the random hex and the checksum. With timeStr 99987654, the two time
            // groups come out as 9954 and 7698; the account pairs go out as characters 2-3, 0-1,
            // then 6-7, 4-5.
            string data = "01";
            data = data + "0";
            data = data + string.Format("{0:0}", this.level);
            data = data + this.acctCode.Substring(2, 2) + this.acctCode.Substring(0, 2);
            data = data + timeStr.Substring(0, 2) + timeStr.Substring(6, 2);
            data = data + timeStr.Substring(4, 2) + timeStr.Substring(2, 2);
            data = data + this.acctCode.Substring(6, 2) + this.acctCode.Substring(4, 2);
            data = data + string.Format("{0:0000}", this.randStr);
            data = data + string.Format("{0:000}", checkSumStr);
            // For tournament games, the decoded tournament code is appended and the time becomes
            // the tournament best before the URL is opened.
            if (this.level == 5)
            {
                data = data + HexDecrypt(this.tCrypt, "TOURNAMENT_KEY_PLACEHOLDER");
                this.tBest = this.finalTime;
            }
            // The whole data string is hex-encoded with the upload key, and the name is encoded
            // separately with nameKey.
            string cgiParams = HexEncrypt(data, this.uploadKey);
            string url = "http://www.game-scores.example/cgi-bin/upload.cgi?name=" + HexEncrypt(name, nameKey) + "&data=" + cgiParams;
            // The URL is written to a file before it is shown or opened.
            this.SaveURL(url);
            if (getURLOnly)
            {
                GetURLDialog dialog = new GetURLDialog();
                dialog.txtURL.Text = url;
                dialog.ShowDialog(this);
            }
            else
            {
                Process.Start(url);
            }
            this.uploadKey = this.uploadKey.Replace("ja", "jut");
            return true;
        }

        /// <summary>
        /// Rebuilds the recorded board from the recording's size, mines and seed, disables input on
        /// the panel, and lets ReplayTimer feed the logged actions from index 0. An empty recording
        /// is ignored. The white face background marks replay mode until StartGame resets it.
        /// </summary>
        private void StartReplay(Recording recording)
        {
            if (recording.record.Count > 0)
            {
                this.statusPanel.Face = (int)StatusPanel.FaceState.Normal;
                statusPanel.faceButton.BackColor = Color.White;
                this.gamePanel.InitGame(recording.xSize, recording.ySize, recording.mines, recording.rndSeed);
                this.gamePanel.Enabled = false;
                // The clock restarts because ReplayTimer_Tick compares each entry's time with the
                // clock to decide when to play it.
                this.statusPanel.StartTimer();
                this.gamePanel.gridPanel.replaying = true;
                this.replayItem = 0;
                this.ReplayTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Clears the grid's replaying flag and stops the timer. StartGame and the win and lose
        /// handlers call this.
        /// </summary>
        private void EndReplay()
        {
            this.gamePanel.gridPanel.replaying = false;
            this.ReplayTimer.Enabled = false;
        }

        /// <summary>
        /// Publishes the chosen skin through Globals.skin, which OnPaint reads, then repaints the
        /// form and its children. The face is assigned to itself so that its setter runs again
        /// under the new skin. An index outside skinList throws.
        /// </summary>
        private void ApplySkin(int skinNo)
        {
            this.currentSkin = skinNo;
            Globals.skin = this.skinList[this.currentSkin];
            this.Invalidate(true);
            this.statusPanel.Face = this.statusPanel.Face;

        }

        /// <summary>
        /// Replaces the tables with fresh defaults without loading, refreshes the open dialog's
        /// labels, and saves the defaults over the stored scores.
        /// </summary>
        private void btHighScoreDialog_Reset_Click(object sender, EventArgs e)
        {
            this.hiScores = new HiScores(4, 10);
            this.oldHighScoreDialog.lblBTime.Text = string.Format("{0:0.00}", this.hiScores.table[0].record[0].time / 10 / 100.0) + " Seconds";
            this.oldHighScoreDialog.lblBName.Text = this.hiScores.table[0].record[0].name;
            this.oldHighScoreDialog.lblITime.Text = string.Format("{0:0.00}", this.hiScores.table[1].record[0].time / 10 / 100.0) + " Seconds";
            this.oldHighScoreDialog.lblIName.Text = this.hiScores.table[1].record[0].name;
            this.oldHighScoreDialog.lblETime.Text = string.Format("{0:0.00}", this.hiScores.table[2].record[0].time / 10 / 100.0) + " Seconds";
            this.oldHighScoreDialog.lblEName.Text = this.hiScores.table[2].record[0].name;
            this.hiScores.SaveHiScores();
        }

        /// <summary>
        /// During a replay the button does nothing. While the clock runs with every mine flagged,
        /// it reveals all unflagged cells; otherwise it starts a new game.
        /// </summary>
        private void statusPanel1_FaceButtonClicked(object sender, EventArgs e)
        {
            if (!this.gamePanel.gridPanel.replaying)
            {
                if (this.statusPanel.clockRunning && this.gamePanel.gridPanel.MinesLeft == 0)
                {
                    this.gamePanel.gridPanel.RevealUnflagged();
                }
                else
                {
                    this.StartGame();
                }
            }
        }

        /// <summary>
        /// Lays out the form after the game panel changes size. The status panel sits 8 pixels
        /// below the menu and the game panel 5 below that, the status panel is 8 pixels narrower
        /// than the grid, and the client area ends 1 pixel beyond the grid's right and bottom
        /// edges.
        /// </summary>
        private void gamePanel_Resize(object sender, EventArgs e)
        {
            this.statusPanel.Location = new Point(this.ClientRectangle.Left + 8, this.menuStrip1.Bottom + 8);
            this.gamePanel.Location = new Point(this.ClientRectangle.Left + 5, this.statusPanel.Bottom + 5);
            this.statusPanel.Width = this.gamePanel.Width - 8;
            this.ClientSize = new Size(this.gamePanel.Right + 1, this.gamePanel.Bottom + 1);
            this.Invalidate();
        }

        private void gamePanel_GridUpdated(object sender, EventArgs e)
        {
            // The counter is clamped at 0 because MinesLeft may be negative.
            this.statusPanel.Mines = Math.Max(this.gamePanel.gridPanel.MinesLeft, 0);
            // The face changes only while the clock runs, so the lost or won face stays after a
            // game ends.
            if (this.statusPanel.clockRunning)
            {
                if (this.gamePanel.gridPanel.MinesLeft == 0)
                {
                    this.statusPanel.Face = (int)StatusPanel.FaceState.AllMarked;
                }
                else
                {
                    this.statusPanel.Face = (int)StatusPanel.FaceState.Normal;
                }
            }
        }

        private void gamePanel_LoseGame(object sender, EventArgs e)
        {
            if (this.statusPanel.clockRunning)
            {
                this.statusPanel.StopTimer();
                this.statusPanel.Face = (int)StatusPanel.FaceState.Lost;
                this.gamePanel.Enabled = false;
            }
            // In a replay, the time comes from the recording and the method returns before the
            // recording's stored time can be overwritten.
            if (this.gamePanel.gridPanel.replaying)
            {
                this.EndReplay();
                this.finalTime = this.gamePanel.gridPanel.recording.finalTime;
                return;
            }
            // A live time ending in 999 is lowered to 998, so real times never carry the 999
            // ending that ShowHiScores shows as .XX; 20999 becomes 20998. The time is also stored
            // in the recording for later replays.
            this.finalTime = this.statusPanel.ClockTimeMS;
            if ((this.finalTime % 1000) == 999)
            {
                this.finalTime--;
            }
            this.gamePanel.gridPanel.recording.finalTime = this.finalTime;
        }

        private void gamePanel_WinGame(object sender, EventArgs e)
        {
            this.statusPanel.StopTimer();
            this.statusPanel.Face = (int)StatusPanel.FaceState.Won;
            this.gamePanel.Enabled = false;
            // A replay reports the recorded time and returns before any score or name handling.
            if (this.gamePanel.gridPanel.replaying)
            {
                this.EndReplay();
                this.finalTime = this.gamePanel.gridPanel.recording.finalTime;
                string replayText = "Grid completed in " + string.Format("{0:0.00}", this.finalTime / 10 / 100.0) + " seconds";
                MessageBox.Show(this, replayText, "Completion time");
                return;
            }
            this.finalTime = this.statusPanel.ClockTimeMS;
            if ((this.finalTime % 1000) == 999)
            {
                this.finalTime--;
            }
            this.gamePanel.gridPanel.recording.finalTime = this.finalTime;
            // A new four-digit hex value for the upload. Next(65535) gives 0 to 65534, and 255
            // would become 00FF.
            Random random = new Random();
            this.randStr = string.Format("{0:X4}", random.Next(65535));
            if (this.DisplayStatistics)
            {
                string text = "Grid completed in " + string.Format("{0:0.00}", this.finalTime / 10 / 100.0) + " seconds";
                MessageBox.Show(this, text, "Completion time");
            }
            // Only levels 0 to 3 have tables. Times are compared in hundredths, so 12345 against a
            // record of 12349 (both 1234) is not a new best.
            if (this.level < 4 && (this.finalTime / 10) < (this.hiScores.table[this.level].record[0].time / 10))
            {
                this.oldEnterNameDialog = new OldEnterNameDialog();
                this.oldEnterNameDialog.txtName.Text = this.lastName;
                this.oldEnterNameDialog.chkUpload.Checked = this.Upload;
                this.oldEnterNameDialog.btnOK.Click += btnOldEnterNameDialog_OK_Click;
                this.oldEnterNameDialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Copies the name and account code from the name dialog. For fixed levels it inserts the
        /// time, using Anonymous for a blank name, and shows the best times.
        /// </summary>
        private void btnEnterNameDialog_OK_Click(object sender, EventArgs e)
        {
            this.lastName = this.enterNameDialog.txtName.Text;
            this.acctCode = this.enterNameDialog.txtAcctCode.Text;
            if (this.level < 4)
            {
                if (this.lastName.Length > 0)
                {
                    this.hiScores.InsertHiScore(this.lastName, this.finalTime, this.level);
                }
                else
                {
                    this.hiScores.InsertHiScore("Anonymous", this.finalTime, this.level);
                }
                this.ShowHiScores();
            }
            this.enterNameDialog.Close();
        }

        /// <summary>
        /// The upload and get-URL buttons copy the same fields and differ only in UploadTime's
        /// flag: open the URL, or show it in a dialog.
        /// </summary>
        private void btnEnterNameDialog_Upload_Click(object sender, EventArgs e)
        {
            this.lastName = this.enterNameDialog.txtName.Text;
            this.acctCode = this.enterNameDialog.txtAcctCode.Text;
            this.UploadTime(false);
        }

        private void btnEnterNameDialog_GetURL_Click(object sender, EventArgs e)
        {
            this.lastName = this.enterNameDialog.txtName.Text;
            this.acctCode = this.enterNameDialog.txtAcctCode.Text;
            this.UploadTime(true);
        }

        /// <summary>
        /// With upload on, the score is stored and the dialog closed only if UploadTime succeeds; a
        /// failed check leaves the dialog open so the entries can be corrected. With upload off, a
        /// blank name is stored as Anonymous.
        /// </summary>
        private void btnOldEnterNameDialog_OK_Click(object sender, EventArgs e)
        {
            this.Upload = this.oldEnterNameDialog.chkUpload.Checked;
            this.lastName = this.oldEnterNameDialog.txtName.Text;
            if (!this.Upload || this.UploadTime(false))
            {
                if (this.lastName.Length > 0)
                {
                    this.hiScores.InsertHiScore(this.lastName, this.finalTime, this.level);
                }
                else
                {
                    this.hiScores.InsertHiScore("Anonymous", this.finalTime, this.level);
                }
                this.oldEnterNameDialog.Close();
                this.ShowHiScores();
            }
        }

        /// <summary>
        /// Requires exactly 8 characters, then opens the account edit page with the code
        /// hex-encoded by nameKey.
        /// </summary>
        private void btnInputAcctCodeDialog_OK_Click(object sender, EventArgs e)
        {
            if (this.inputAcctCodeDialog.txtAcctCode.Text.Length != 8)
            {
                MessageBox.Show(this, "Account code should be 8 characters long.", "Account code error");
                return;
            }
            this.acctCode = this.inputAcctCodeDialog.txtAcctCode.Text;
            string url = "http://www.game-scores.example/cgi-bin/edituser.cgi?account=" + HexEncrypt(this.acctCode, nameKey);
            Process.Start(url);
            this.inputAcctCodeDialog.Close();
        }

        /// <summary>
        /// Reads the custom size and clamps the mines to one fewer than the cell count, so 10 by 10
        /// with 120 mines becomes 99. It then switches to level 4 and starts a game.
        /// </summary>
        private void btnCustomDialog_Close_Click(object sender, EventArgs e)
        {
            this.cX = Convert.ToInt32(this.customDialog.numWidth.Value);
            this.cY = Convert.ToInt32(this.customDialog.numHeight.Value);
            this.cMines = Convert.ToInt32(this.customDialog.numMines.Value);
            if (this.cMines >= (this.cX * this.cY))
            {
                this.cMines = (this.cX * this.cY) - 1;
            }
            this.level = 4;
            this.customDialog.Close();
            this.SetChecked();
            this.StartGame();
        }

        private void btnTournDialog_OK_Click(object sender, EventArgs e)
        {
            // A tournament starts only once tX has been set from a decoded code.
            if (this.tX > 0)
            {
                this.level = 5;
                this.tournDialog.Close();
                this.SetChecked();
                this.StartGame();
            }
        }

        /// <summary>
        /// Downloads the tournament code and end date as the first two lines of the response. The
        /// code must be 22 hex digits; ScanCode then decodes the board, and only a code different
        /// from the previous one resets the best time. Network errors and parse errors in ScanCode
        /// both land in the catch and show the same message.
        /// </summary>
        private void btnTournDialog_GetInfo_Click(object sender, EventArgs e)
        {
            string oldCrypt = this.tCrypt;
            try
            {
                string url = "http://www.game-scores.example/cgi-bin/tourncode.cgi";
                WebRequest request = WebRequest.Create(url);
                Stream stream = request.GetResponse().GetResponseStream();
                StreamReader reader = new StreamReader(stream);
                this.tCrypt = reader.ReadLine();
                this.tEndDate = reader.ReadLine();
                reader.Close();
                if (this.tCrypt.Length != 22)
                {
                    MessageBox.Show("Error in tournament data");
                }
                else
                {
                    this.ScanCode();
                    if (this.tCrypt == oldCrypt)
                    {
                        MessageBox.Show(this, "Tournament info is up-to-date");
                    }
                    else
                    {
                        this.tBest = 999999;
                    }
                    this.tournDialog.lblWidthVal.Text = this.tX.ToString();
                    this.tournDialog.lblHeightVal.Text = this.tY.ToString();
                    this.tournDialog.lblMinesVal.Text = this.tMines.ToString();
                    this.tournDialog.lblEndDate.Text = this.tEndDate;
                    this.tournDialog.lblBest.Text = "";
                }
            }
            catch (Exception)
            {
                MessageBox.Show(this, "Unable to download details from game-scores.example. Please check your internet connection, firewall settings etc.");
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Settings are written whenever the form closes, so option changes persist without a
            // separate save step.
            this.SaveSettings();
        }

        /// <summary>
        /// Plays every entry whose timestamp is earlier than the current clock, stopping at the
        /// first later entry or at the end. With entries at 400, 1200 and 1600 ms and the clock at
        /// 1500, the first two play and the next tick resumes at index 2.
        /// </summary>
        private void ReplayTimer_Tick(object sender, EventArgs e)
        {
            Recording recording = this.gamePanel.gridPanel.recording;
            bool done = false;
            while (!done)
            {
                if (this.replayItem >= recording.record.Count)
                {
                    done = true;
                }
                else if (recording.record[this.replayItem].time.TotalMilliseconds >= this.statusPanel.ClockTimeMS)
                {
                    done = true;
                }
                if (!done)
                {
                    // Flag, release and toggle entries all go through FlagButton, clicks go
                    // through OpenButton, and an end-game entry reveals the unflagged cells. Other
                    // types are skipped but still advance the index.
                    if (recording.record[this.replayItem].clickType == Recording.Flagged || recording.record[this.replayItem].clickType == Recording.Released || recording.record[this.replayItem].clickType == Recording.Toggled)
                    {
                        this.gamePanel.gridPanel.FlagButton(recording.record[this.replayItem].blX, recording.record[this.replayItem].blY);
                    }
                    else if (recording.record[this.replayItem].clickType == Recording.Clicked)
                    {
                        this.gamePanel.gridPanel.OpenButton(recording.record[this.replayItem].blX, recording.record[this.replayItem].blY);
                    }
                    else if (recording.record[this.replayItem].clickType == Recording.EndGame)
                    {
                        this.gamePanel.gridPanel.RevealUnflagged();
                    }
                    this.replayItem++;
                }
            }
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
            // Repaints the children too, so the background is redrawn for the new size.
            this.Invalidate(true);
        }

        /// <summary>
        /// Skins with a background image tile it; the others use a diagonal gradient between the
        /// skin's two colours across the client area. The brush is created for each paint and
        /// disposed. Two 2-pixel white strips are drawn along the left edge and just under the
        /// menu.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            Brush brush;
            if (Globals.skin.BGImage == null)
            {
                brush = new LinearGradientBrush(this.ClientRectangle, Globals.skin.BGStartColor, Globals.skin.BGEndColor, LinearGradientMode.ForwardDiagonal);
            }
            else
            {
                brush = new TextureBrush(Globals.skin.BGImage);
            }
            graphics.FillRectangle(brush, this.ClientRectangle);
            brush.Dispose();
            graphics.FillRectangle(Globals.whiteBrush, this.ClientRectangle.Left, this.menuStrip1.Bottom, 2, this.ClientRectangle.Height);
            graphics.FillRectangle(Globals.whiteBrush, this.ClientRectangle.Left, this.menuStrip1.Bottom, this.ClientRectangle.Width, 2);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menus and controls and wires every menu handler, including items the
        /// constructor later detaches. The Small block size and the title set here are overridden
        /// by the constructor, and ReplayTimer ticks every 5 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            this.menuStrip1 = new MenuStrip();
            this.mnGame = new ToolStripMenuItem();
            this.miNew = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.miBeginner = new ToolStripMenuItem();
            this.miIntermediate = new ToolStripMenuItem();
            this.miExpert = new ToolStripMenuItem();
            this.miGenius = new ToolStripMenuItem();
            this.miCustom = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.miTournament = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.miBestTimes = new ToolStripMenuItem();
            this.miGameStatistics = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.miExit = new ToolStripMenuItem();
            this.mnOptions = new ToolStripMenuItem();
            this.miMarks = new ToolStripMenuItem();
            this.miSwapButtons = new ToolStripMenuItem();
            this.miThickGridlines = new ToolStripMenuItem();
            this.miDisplayStatistics = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.miUpload = new ToolStripMenuItem();
            this.toolStripSeparator9 = new ToolStripSeparator();
            this.miRecording = new ToolStripMenuItem();
            this.miViewReplay = new ToolStripMenuItem();
            this.toolStripSeparator10 = new ToolStripSeparator();
            this.miSaveReplay = new ToolStripMenuItem();
            this.miLoadReplay = new ToolStripMenuItem();
            this.toolStripSeparator11 = new ToolStripSeparator();
            this.miSkin = new ToolStripMenuItem();
            this.miSkinStandard = new ToolStripMenuItem();
            this.toolStripSeparator12 = new ToolStripSeparator();
            this.miSkinClassic = new ToolStripMenuItem();
            this.miSkinBlanksWhite = new ToolStripMenuItem();
            this.miSkinWood = new ToolStripMenuItem();
            this.miSkinMarble = new ToolStripMenuItem();
            this.miSkinGreen = new ToolStripMenuItem();
            this.miSkinSilver = new ToolStripMenuItem();
            this.miBlockSize = new ToolStripMenuItem();
            this.miBlockVerySmall = new ToolStripMenuItem();
            this.miBlockSmall = new ToolStripMenuItem();
            this.miBlockNormal = new ToolStripMenuItem();
            this.miBlockLarge = new ToolStripMenuItem();
            this.miBlockVeryLarge = new ToolStripMenuItem();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.miEditUserDetails = new ToolStripMenuItem();
            this.mnHelp = new ToolStripMenuItem();
            this.miHelp = new ToolStripMenuItem();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.miNonosweeperWebSite = new ToolStripMenuItem();
            this.miTorromexGamesWebSite = new ToolStripMenuItem();
            this.toolStripSeparator8 = new ToolStripSeparator();
            this.miVersionInformation = new ToolStripMenuItem();
            this.ReplayTimer = new Timer(this.components);
            this.gamePanel = new GamePanel();
            this.statusPanel = new StatusPanel();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // menuStrip1
            this.menuStrip1.BackColor = Color.Transparent;
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.mnGame, this.mnOptions, this.mnHelp });
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new Padding(2, 0, 0, 2);
            this.menuStrip1.Size = new Size(585, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip";
            // mnGame
            this.mnGame.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.mnGame.DropDownItems.AddRange(new ToolStripItem[] {
                this.miNew, this.toolStripSeparator1, this.miBeginner, this.miIntermediate, this.miExpert,
                this.miGenius, this.miCustom, this.toolStripSeparator2, this.miTournament, this.toolStripSeparator3,
                this.miBestTimes, this.miGameStatistics, this.toolStripSeparator4, this.miExit });
            this.mnGame.Name = "mnGame";
            this.mnGame.Size = new Size(46, 22);
            this.mnGame.Text = "Game";
            // miNew
            this.miNew.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.miNew.ForeColor = SystemColors.ControlText;
            this.miNew.Name = "miNew";
            this.miNew.ShortcutKeys = Keys.F2;
            this.miNew.Size = new Size(159, 22);
            this.miNew.Text = "New";
            this.miNew.TextAlign = ContentAlignment.MiddleLeft;
            this.miNew.Click += new EventHandler(this.miNew_Click);
            // toolStripSeparator1
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(156, 6);
            // miBeginner
            this.miBeginner.Checked = true;
            this.miBeginner.CheckState = CheckState.Checked;
            this.miBeginner.ImageScaling = ToolStripItemImageScaling.None;
            this.miBeginner.Name = "miBeginner";
            this.miBeginner.Size = new Size(159, 22);
            this.miBeginner.Text = "Beginner";
            this.miBeginner.Click += new EventHandler(this.miBeginner_Click);
            // miIntermediate
            this.miIntermediate.Name = "miIntermediate";
            this.miIntermediate.Size = new Size(159, 22);
            this.miIntermediate.Text = "Intermediate";
            this.miIntermediate.Click += new EventHandler(this.miIntermediate_Click);
            // miExpert
            this.miExpert.Name = "miExpert";
            this.miExpert.Size = new Size(159, 22);
            this.miExpert.Text = "Expert";
            this.miExpert.Click += new EventHandler(this.miExpert_Click);
            // miGenius
            this.miGenius.Name = "miGenius";
            this.miGenius.Size = new Size(159, 22);
            this.miGenius.Text = "Genius";
            this.miGenius.Click += new EventHandler(this.miGenius_Click);
            // miCustom
            this.miCustom.Name = "miCustom";
            this.miCustom.Size = new Size(159, 22);
            this.miCustom.Text = "Custom...";
            this.miCustom.Click += new EventHandler(this.miCustom_Click);
            // toolStripSeparator2
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(156, 6);
            // miTournament
            this.miTournament.Name = "miTournament";
            this.miTournament.Size = new Size(159, 22);
            this.miTournament.Text = "Tournament";
            this.miTournament.Click += new EventHandler(this.miTournament_Click);
            // toolStripSeparator3
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(156, 6);
            // miBestTimes
            this.miBestTimes.Name = "miBestTimes";
            this.miBestTimes.ShortcutKeys = Keys.F12;
            this.miBestTimes.Size = new Size(159, 22);
            this.miBestTimes.Text = "Best Times...";
            this.miBestTimes.Click += new EventHandler(this.miBestTimes_Click);
            // miGameStatistics
            this.miGameStatistics.Name = "miGameStatistics";
            this.miGameStatistics.Size = new Size(159, 22);
            this.miGameStatistics.Text = "Game Statistics...";
            this.miGameStatistics.Click += new EventHandler(this.miGameStatistics_Click);
            // toolStripSeparator4
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(156, 6);
            // miExit
            this.miExit.Name = "miExit";
            this.miExit.Size = new Size(159, 22);
            this.miExit.Text = "Exit";
            this.miExit.Click += new EventHandler(this.miExit_Click);
            // mnOptions
            this.mnOptions.DropDownItems.AddRange(new ToolStripItem[] {
                this.miMarks, this.miSwapButtons, this.miThickGridlines, this.miDisplayStatistics, this.toolStripSeparator5,
                this.miUpload, this.toolStripSeparator9, this.miRecording, this.toolStripSeparator11, this.miSkin,
                this.miBlockSize, this.toolStripSeparator6, this.miEditUserDetails });
            this.mnOptions.Name = "mnOptions";
            this.mnOptions.Size = new Size(56, 22);
            this.mnOptions.Text = "Options";
            // miMarks
            this.miMarks.CheckOnClick = true;
            this.miMarks.Name = "miMarks";
            this.miMarks.ShortcutKeys = Keys.F9;
            this.miMarks.Size = new Size(164, 22);
            this.miMarks.Text = "Marks (?)";
            this.miMarks.CheckedChanged += new EventHandler(this.miMarks_CheckedChanged);
            // miSwapButtons
            this.miSwapButtons.CheckOnClick = true;
            this.miSwapButtons.Name = "miSwapButtons";
            this.miSwapButtons.Size = new Size(164, 22);
            this.miSwapButtons.Text = "Swap Buttons";
            this.miSwapButtons.CheckedChanged += new EventHandler(this.miSwapButtons_CheckedChanged);
            // miThickGridlines
            this.miThickGridlines.CheckOnClick = true;
            this.miThickGridlines.Name = "miThickGridlines";
            this.miThickGridlines.Size = new Size(164, 22);
            this.miThickGridlines.Text = "Thick Gridlines";
            this.miThickGridlines.CheckedChanged += new EventHandler(this.miThickGridlines_CheckedChanged);
            // miDisplayStatistics
            this.miDisplayStatistics.CheckOnClick = true;
            this.miDisplayStatistics.Name = "miDisplayStatistics";
            this.miDisplayStatistics.Size = new Size(164, 22);
            this.miDisplayStatistics.Text = "Display Statistics";
            this.miDisplayStatistics.CheckedChanged += new EventHandler(this.miDisplayStatistics_CheckedChanged);
            // toolStripSeparator5
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(161, 6);
            // miUpload
            this.miUpload.CheckOnClick = true;
            this.miUpload.Name = "miUpload";
            this.miUpload.Size = new Size(164, 22);
            this.miUpload.Text = "Upload";
            this.miUpload.CheckedChanged += new EventHandler(this.miUpload_CheckedChanged);
            // toolStripSeparator9
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new Size(161, 6);
            // miRecording
            this.miRecording.DropDownItems.AddRange(new ToolStripItem[] { this.miViewReplay, this.toolStripSeparator10, this.miSaveReplay, this.miLoadReplay });
            this.miRecording.Name = "miRecording";
            this.miRecording.Size = new Size(164, 22);
            this.miRecording.Text = "Recording";
            // miViewReplay
            this.miViewReplay.Name = "miViewReplay";
            this.miViewReplay.Size = new Size(134, 22);
            this.miViewReplay.Text = "View Replay";
            this.miViewReplay.Click += new EventHandler(this.miViewReplay_Click);
            // toolStripSeparator10
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new Size(131, 6);
            // miSaveReplay
            this.miSaveReplay.Name = "miSaveReplay";
            this.miSaveReplay.Size = new Size(134, 22);
            this.miSaveReplay.Text = "Save Replay";
            this.miSaveReplay.Click += new EventHandler(this.miSaveReplay_Click);
            // miLoadReplay
            this.miLoadReplay.Name = "miLoadReplay";
            this.miLoadReplay.Size = new Size(134, 22);
            this.miLoadReplay.Text = "Load Replay";
            this.miLoadReplay.Click += new EventHandler(this.miLoadReplay_Click);
            // toolStripSeparator11
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new Size(161, 6);
            // miSkin
            this.miSkin.DropDownItems.AddRange(new ToolStripItem[] {
                this.miSkinStandard, this.toolStripSeparator12, this.miSkinClassic, this.miSkinBlanksWhite,
                this.miSkinWood, this.miSkinMarble, this.miSkinGreen, this.miSkinSilver });
            this.miSkin.Name = "miSkin";
            this.miSkin.Size = new Size(164, 22);
            this.miSkin.Text = "Skin";
            // miSkinStandard
            this.miSkinStandard.Checked = true;
            this.miSkinStandard.CheckState = CheckState.Checked;
            this.miSkinStandard.Name = "miSkinStandard";
            this.miSkinStandard.Size = new Size(187, 22);
            this.miSkinStandard.Text = "Standard";
            this.miSkinStandard.Click += new EventHandler(this.miSkinStandard_Click);
            // toolStripSeparator12
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new Size(184, 6);
            // miSkinClassic
            this.miSkinClassic.Name = "miSkinClassic";
            this.miSkinClassic.Size = new Size(187, 22);
            this.miSkinClassic.Text = "Classic";
            this.miSkinClassic.Click += new EventHandler(this.miSkinClassic_Click);
            // miSkinBlanksWhite
            this.miSkinBlanksWhite.Name = "miSkinBlanksWhite";
            this.miSkinBlanksWhite.Size = new Size(187, 22);
            this.miSkinBlanksWhite.Text = "Classic (Blanks White)";
            this.miSkinBlanksWhite.Click += new EventHandler(this.miSkinBlanksWhite_Click);
            // miSkinWood
            this.miSkinWood.Name = "miSkinWood";
            this.miSkinWood.Size = new Size(187, 22);
            this.miSkinWood.Text = "Wood";
            this.miSkinWood.Click += new EventHandler(this.miSkinWood_Click);
            // miSkinMarble
            this.miSkinMarble.Name = "miSkinMarble";
            this.miSkinMarble.Size = new Size(187, 22);
            this.miSkinMarble.Text = "Marble";
            this.miSkinMarble.Click += new EventHandler(this.miSkinMarble_Click);
            // miSkinGreen
            this.miSkinGreen.Name = "miSkinGreen";
            this.miSkinGreen.Size = new Size(187, 22);
            this.miSkinGreen.Text = "Green";
            this.miSkinGreen.Click += new EventHandler(this.miSkinGreen_Click);
            // miSkinSilver
            this.miSkinSilver.Name = "miSkinSilver";
            this.miSkinSilver.Size = new Size(187, 22);
            this.miSkinSilver.Text = "Silver";
            this.miSkinSilver.Click += new EventHandler(this.miSkinSilver_Click);
            // miBlockSize
            this.miBlockSize.DropDownItems.AddRange(new ToolStripItem[] {
                this.miBlockVerySmall, this.miBlockSmall, this.miBlockNormal, this.miBlockLarge, this.miBlockVeryLarge });
            this.miBlockSize.Name = "miBlockSize";
            this.miBlockSize.Size = new Size(164, 22);
            this.miBlockSize.Text = "Display Size";
            // miBlockVerySmall
            this.miBlockVerySmall.Name = "miBlockVerySmall";
            this.miBlockVerySmall.Size = new Size(152, 22);
            this.miBlockVerySmall.Text = "Very Small";
            this.miBlockVerySmall.Click += new EventHandler(this.miVerySmall_Click);
            // miBlockSmall
            this.miBlockSmall.CheckOnClick = true;
            this.miBlockSmall.Name = "miBlockSmall";
            this.miBlockSmall.Size = new Size(152, 22);
            this.miBlockSmall.Text = "Small";
            this.miBlockSmall.Click += new EventHandler(this.miBlockSmall_Click);
            // miBlockNormal
            this.miBlockNormal.Checked = true;
            this.miBlockNormal.CheckOnClick = true;
            this.miBlockNormal.CheckState = CheckState.Checked;
            this.miBlockNormal.Name = "miBlockNormal";
            this.miBlockNormal.Size = new Size(152, 22);
            this.miBlockNormal.Text = "Medium";
            this.miBlockNormal.Click += new EventHandler(this.miBlockNormal_Click);
            // miBlockLarge
            this.miBlockLarge.CheckOnClick = true;
            this.miBlockLarge.Name = "miBlockLarge";
            this.miBlockLarge.Size = new Size(152, 22);
            this.miBlockLarge.Text = "Large";
            this.miBlockLarge.Click += new EventHandler(this.miBlockLarge_Click);
            // miBlockVeryLarge
            this.miBlockVeryLarge.CheckOnClick = true;
            this.miBlockVeryLarge.Name = "miBlockVeryLarge";
            this.miBlockVeryLarge.Size = new Size(152, 22);
            this.miBlockVeryLarge.Text = "Very Large";
            this.miBlockVeryLarge.Click += new EventHandler(this.miBlockVeryLarge_Click);
            // toolStripSeparator6
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new Size(161, 6);
            // miEditUserDetails
            this.miEditUserDetails.Name = "miEditUserDetails";
            this.miEditUserDetails.Size = new Size(164, 22);
            this.miEditUserDetails.Text = "Edit User Details...";
            this.miEditUserDetails.Click += new EventHandler(this.miEditUserDetails_Click);
            // mnHelp
            this.mnHelp.DropDownItems.AddRange(new ToolStripItem[] {
                this.miHelp, this.toolStripSeparator7, this.miNonosweeperWebSite, this.miTorromexGamesWebSite,
                this.toolStripSeparator8, this.miVersionInformation });
            this.mnHelp.Name = "mnHelp";
            this.mnHelp.Size = new Size(40, 22);
            this.mnHelp.Text = "Help";
            // miHelp
            this.miHelp.Name = "miHelp";
            this.miHelp.ShortcutKeys = Keys.F1;
            this.miHelp.Size = new Size(204, 22);
            this.miHelp.Text = "Help Contents";
            this.miHelp.Click += new EventHandler(this.miHelp_Click);
            // toolStripSeparator7
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new Size(201, 6);
            // miNonosweeperWebSite
            this.miNonosweeperWebSite.Name = "miNonosweeperWebSite";
            this.miNonosweeperWebSite.Size = new Size(204, 22);
            this.miNonosweeperWebSite.Text = "Nonosweeper Web Site";
            this.miNonosweeperWebSite.Click += new EventHandler(this.miNonosweeperWebSite_Click);
            // miTorromexGamesWebSite
            this.miTorromexGamesWebSite.Name = "miTorromexGamesWebSite";
            this.miTorromexGamesWebSite.Size = new Size(204, 22);
            this.miTorromexGamesWebSite.Text = "Torromex Games Web Site";
            this.miTorromexGamesWebSite.Click += new EventHandler(this.miTorromexGamesWebSite_Click);
            // toolStripSeparator8
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new Size(201, 6);
            // miVersionInformation
            this.miVersionInformation.Name = "miVersionInformation";
            this.miVersionInformation.Size = new Size(204, 22);
            this.miVersionInformation.Text = "Version Information";
            this.miVersionInformation.Click += new EventHandler(this.miVersionInformation_Click);
            // ReplayTimer
            this.ReplayTimer.Interval = 5;
            this.ReplayTimer.Tick += new EventHandler(this.ReplayTimer_Tick);
            // gamePanel
            this.gamePanel.BackColor = Color.Transparent;
            this.gamePanel.BlockSize = NewBlockSize.Small;
            this.gamePanel.Location = new Point(7, 81);
            this.gamePanel.Name = "gamePanel";
            this.gamePanel.Size = new Size(300, 254);
            this.gamePanel.TabIndex = 3;
            this.gamePanel.GridUpdated += new EventHandler(this.gamePanel_GridUpdated);
            this.gamePanel.WinGame += new EventHandler(this.gamePanel_WinGame);
            this.gamePanel.LoseGame += new EventHandler(this.gamePanel_LoseGame);
            this.gamePanel.Resize += new EventHandler(this.gamePanel_Resize);
            // statusPanel
            this.statusPanel.BackColor = SystemColors.Control;
            this.statusPanel.BorderStyle = BorderStyle.Fixed3D;
            this.statusPanel.clockRunning = false;
            this.statusPanel.Face = 1;
            this.statusPanel.Location = new Point(0, 29);
            this.statusPanel.Margin = new Padding(5);
            this.statusPanel.Mines = 0;
            this.statusPanel.Name = "statusPanel";
            this.statusPanel.Padding = new Padding(5);
            this.statusPanel.Size = new Size(585, 42);
            this.statusPanel.TabIndex = 0;
            this.statusPanel.FaceButtonClicked += new EventHandler(this.statusPanel1_FaceButtonClicked);
            // MainForm
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(585, 347);
            this.Controls.Add(this.gamePanel);
            this.Controls.Add(this.statusPanel);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "Nonosweeper Pro";
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            this.Resize += new EventHandler(this.MainForm_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Swaps the characters at two indices, reading both from the original string:
        /// SwapChars("abcd", 1, 3) goes abcd, adcd, adcb. Equal indices leave the string unchanged,
        /// and indices outside the string throw.
        /// </summary>
        public static string SwapChars(string txt, int index1, int index2)
        {
            string result = txt;
            result = result.Remove(index1, 1);
            result = result.Insert(index1, txt.Substring(index2, 1));
            result = result.Remove(index2, 1);
            result = result.Insert(index2, txt.Substring(index1, 1));
            return result;
        }

        /// <summary>
        /// An empty key is returned as it is, which also avoids a modulo by a zero length. Save and
        /// load both call this with replayKey, so they derive the same XOR key.
        /// </summary>
        public static string ScrambleKey(string key)
        {
            string result = key;
            if (key.Length > 0)
            {
                result = SwapChars(result, 7 % key.Length, 13 % key.Length);
                result = SwapChars(result, 3 % key.Length, 12 % key.Length);
                result = HexEncrypt(key, "Tohex");
            }
            return result;
        }

        /// <summary>
        /// Rewinds both streams and XORs each input byte with the low byte of the key character at
        /// the same position modulo the key length. Running it again with the same key restores the
        /// input. Returns the number of bytes processed, with output written from position 0.
        /// </summary>
        public static int XORCrypt(Stream streamIn, Stream streamOut, string key)
        {
            streamIn.Position = 0;
            streamOut.Position = 0;
            int value = streamIn.ReadByte();
            int count = 0;
            while (value != -1)
            {
                streamOut.WriteByte((byte)(value ^ key[count % key.Length]));
                value = streamIn.ReadByte();
                count++;
            }
            return count;
        }

        /// <summary>
        /// XORs each character with the key character at the same index modulo the key length and
        /// writes each result as two hex digits, upper-cased: 'A' (41) with 'B' (42) gives 03.
        /// HexDecrypt reverses it with the same key.
        /// </summary>
        public static string HexEncrypt(string strIn, string strKey)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < strIn.Length; i++)
            {
                builder.AppendFormat("{0:x2}", strIn[i] ^ strKey[i % strKey.Length]);
            }
            return builder.ToString().ToUpper();
        }

        /// <summary>
        /// Reverses HexEncrypt: reads two hex digits at a time and XORs them with the key character
        /// at index i/2, so 22 digits give 11 characters. A non-hex pair throws FormatException.
        /// </summary>
        public static string HexDecrypt(string strIn, string strKey)
        {
            string result = string.Empty;
            for (int i = 0; i < strIn.Length; i += 2)
            {
                byte value = Convert.ToByte(int.Parse(strIn.Substring(i, 2), NumberStyles.HexNumber));
                result = result + (char)(value ^ strKey[(i / 2) % strKey.Length]);
            }
            return result;
        }

        /// <summary>
        /// Decoded layout: character 1 is parsed only so that a non-digit throws; 2-3 is width, 4-5
        /// height, 6-8 mines and 9-10 the code, so at least 11 characters are needed. Text such as
        /// x11512090AB gives 15 by 12 with 90 mines. An empty code is skipped.
        /// </summary>
        private void ScanCode()
        {
            if (this.tCrypt.Length > 0)
            {
                string info = HexDecrypt(this.tCrypt, "TOURNAMENT_KEY_PLACEHOLDER");
                Convert.ToInt32(info.Substring(1, 1));
                this.tX = Convert.ToInt32(info.Substring(2, 2));
                this.tY = Convert.ToInt32(info.Substring(4, 2));
                this.tMines = Convert.ToInt32(info.Substring(6, 3));
                this.tCode = info.Substring(9, 2);
            }
        }

        /// <summary>
        /// Looks for the settings file under the user's application data folder, then in the
        /// working directory, and returns false if neither exists or any read fails. A first line
        /// of two words starting with the program name sets the version, and the values follow on
        /// the next line. Without that header, the version stays 0 and only the first line is read.
        /// </summary>
        private bool LoadSettings()
        {
            string fileName = "Nonosweeper.ini";
            string folderName = "Nonosweeper";
            string acctKey = "Grouting";
            double version = 0.0;
            string currentDir = Environment.CurrentDirectory;
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string path = appData + "\\" + folderName + "\\" + fileName;
            if (!File.Exists(path))
            {
                path = currentDir + "\\" + fileName;
                if (!File.Exists(path))
                {
                    return false;
                }
            }
            StreamReader reader = null;
            try
            {
                reader = new StreamReader(path);
                // Space-separated values in order: level, swap buttons, upload, marks, custom
                // width, height and mines, then from version 14 the exact-times flag; 1 means on.
                string[] parts = reader.ReadLine().Split();
                if (parts.Length == 2 && parts[0] == "Nonosweeper")
                {
                    version = Convert.ToDouble(parts[1]);
                    parts = reader.ReadLine().Split();
                }
                this.level = Convert.ToInt32(parts[0]);
                this.SetChecked();
                // Setting a menu check triggers its CheckedChanged handler when the value changes,
                // and that handler pushes the value into the grid or property.
                this.miSwapButtons.Checked = parts[1] == "1";
                this.miUpload.Checked = parts[2] == "1";
                this.miMarks.Checked = parts[3] == "1";
                this.cX = Convert.ToInt32(parts[4]);
                this.cY = Convert.ToInt32(parts[5]);
                this.cMines = Convert.ToInt32(parts[6]);
                if (version >= 14.0)
                {
                    this.miDisplayStatistics.Checked = parts[7] == "1";
                }
                else
                {
                    this.miDisplayStatistics.Checked = true;
                }
                // Versions are compared in whole tenths. From 1.1 the name and account lines are
                // read, from 1.2 the gridline line, from 13 the tournament lines and best time,
                // and from 20 the size and skin lines, in the file order SaveSettings writes.
                if ((int)(version * 10.0) >= 11)
                {
                    this.lastName = reader.ReadLine();
                    if (version >= 13.0)
                    {
                        this.tCrypt = reader.ReadLine();
                        this.ScanCode();
                        this.tEndDate = reader.ReadLine();
                    }
                    string line = reader.ReadLine();
                    // A blank line means no account code was saved; otherwise the line is decoded
                    // with acctKey, the same key SaveSettings encodes with.
                    if (line.Length > 0)
                    {
                        this.acctCode = HexDecrypt(line, acctKey);
                    }
                }
                if ((int)(version * 10.0) >= 12)
                {
                    parts = reader.ReadLine().Split();
                    this.miThickGridlines.Checked = parts[0] == "1";
                }
                if (version >= 13.0)
                {
                    parts = reader.ReadLine().Split();
                    this.tBest = Convert.ToInt32(parts[0]);
                    // A stored best below 1000 ms is reset to the no-best value.
                    if (this.tBest < 1000)
                    {
                        this.tBest = 999999;
                    }
                }
                if (version >= 20.0)
                {
                    // The saved block size line is read and skipped, so the size stays at the
                    // constructor's Normal.
                    reader.ReadLine();
                    string skinLine = reader.ReadLine();
                    // A skin index outside the list throws here and makes the load return false;
                    // values read before that point stay applied.
                    this.ApplySkin(Convert.ToInt32(skinLine));
                    this.SetSkinChecked();
                }
                reader.Close();
            }
            catch (Exception)
            {
                if (reader != null)
                {
                    reader.Close();
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the full layout under header version 21 to the application data folder, creating
        /// the folder if needed, in the order LoadSettings reads. Booleans go out as 0 or 1 through
        /// Convert.ToByte. Any failure returns false without a message.
        /// </summary>
        private bool SaveSettings()
        {
            string fileName = "Nonosweeper.ini";
            string folderName = "Nonosweeper";
            string acctKey = "Grouting";
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string path = appData + "\\" + folderName + "\\" + fileName;
            try
            {
                if (!Directory.Exists(appData + "\\" + folderName))
                {
                    Directory.CreateDirectory(appData + "\\" + folderName);
                }
                StreamWriter writer = new StreamWriter(path);
                writer.WriteLine("Nonosweeper 21");
                string line = this.level.ToString() + " ";
                line = line + Convert.ToString(Convert.ToByte(this.gamePanel.gridPanel.SwapButtons)) + " ";
                line = line + Convert.ToString(Convert.ToByte(this.Upload)) + " ";
                line = line + Convert.ToString(Convert.ToByte(this.gamePanel.gridPanel.UseQMarks)) + " ";
                line = line + Convert.ToString(this.cX) + " ";
                line = line + Convert.ToString(this.cY) + " ";
                line = line + Convert.ToString(this.cMines) + " ";
                line = line + Convert.ToString(Convert.ToByte(this.DisplayStatistics));
                writer.WriteLine(line);
                writer.WriteLine(this.lastName);
                writer.WriteLine(this.tCrypt);
                writer.WriteLine(this.tEndDate);
                // The account code is written encoded only when it has 8 characters; otherwise a
                // blank line keeps every later line in its place.
                if (this.acctCode.Length == 8)
                {
                    writer.WriteLine(HexEncrypt(this.acctCode, acctKey));
                }
                else
                {
                    writer.WriteLine();
                }
                line = Convert.ToString(Convert.ToByte(this.gamePanel.gridPanel.ThickGrid)) + " ";
                line = line + Convert.ToString(Convert.ToByte(this.gamePanel.gridPanel.BlanksWhite));
                writer.WriteLine(line);
                writer.WriteLine(this.tBest.ToString());
                // The block size is written by enum name, a line LoadSettings reads past without
                // using.
                writer.WriteLine(this.gamePanel.BlockSize.ToString());
                writer.WriteLine(this.currentSkin.ToString());
                writer.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Overwrites a one-line file in the same folder with the latest upload URL, creating the
        /// folder if needed; returns false on any failure.
        /// </summary>
        private bool SaveURL(string txt)
        {
            string fileName = "LastURL.txt";
            string folderName = "Nonosweeper";
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string path = appData + "\\" + folderName + "\\" + fileName;
            try
            {
                if (!Directory.Exists(appData + "\\" + folderName))
                {
                    Directory.CreateDirectory(appData + "\\" + folderName);
                }
                StreamWriter writer = new StreamWriter(path);
                writer.WriteLine(txt);
                writer.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Seven skins, in the index order the menu handlers use: 0 standard, 1 classic, 2 classic
        /// with white cleared cells, 3 wood, 4 marble, 5 green, 6 silver. Skins 0, 3 and 4 set a
        /// background image and are painted as a texture; the others set gradient colours.
        /// </summary>
        private void SetSkins()
        {
            Skin skin = new Skin();
            skin.BGImage = Images.metal;
            skin.HighlightColor = Color.FromArgb(143, 143, 143);
            skin.BlockStartColor = Color.FromArgb(110, 110, 210);
            skin.BlockEndColor = Color.FromArgb(220, 220, 255);
            skin.BlockBackColor = Color.FromArgb(50, 50, 150);
            skin.BlockRimColor = Color.FromArgb(230, 230, 255);
            skin.BlockPenColor = skin.BlockRimColor;
            skin.ClearedStartColor = Color.FromArgb(231, 231, 231);
            skin.ClearedEndColor = Color.White;
            skin.FaceImage1 = Images.face1_B;
            skin.FaceImage2 = Images.face2_B;
            skin.FaceImage3 = Images.face3_B;
            skin.FaceImage4 = Images.face4_B;
            this.skinList.Add(skin);

            // Classic takes its colours from the system control colours, so it follows the current
            // Windows colour scheme.
            skin = new Skin();
            skin.BGStartColor = SystemColors.Control;
            skin.BGEndColor = SystemColors.Control;
            skin.HighlightColor = SystemColors.ControlDark;
            skin.BlockStartColor = SystemColors.Control;
            skin.BlockEndColor = SystemColors.Control;
            skin.BlockBackColor = SystemColors.ControlDark;
            skin.BlockRimColor = Color.White;
            skin.BlockPenColor = SystemColors.ControlLight;
            skin.ClearedStartColor = SystemColors.Control;
            skin.ClearedEndColor = SystemColors.Control;
            skin.FaceImage1 = Images.face1;
            skin.FaceImage2 = Images.face2;
            skin.FaceImage3 = Images.face3;
            skin.FaceImage4 = Images.face4;
            this.skinList.Add(skin);

            skin = new Skin();
            skin.BGStartColor = SystemColors.Control;
            skin.BGEndColor = SystemColors.Control;
            skin.HighlightColor = SystemColors.ControlDark;
            skin.BlockStartColor = SystemColors.Control;
            skin.BlockEndColor = SystemColors.Control;
            skin.BlockBackColor = SystemColors.ControlDark;
            skin.BlockRimColor = Color.White;
            skin.BlockPenColor = SystemColors.ControlLight;
            // Differs from classic only in its white cleared-cell colours.
            skin.ClearedStartColor = Color.White;
            skin.ClearedEndColor = Color.White;
            skin.FaceImage1 = Images.face1;
            skin.FaceImage2 = Images.face2;
            skin.FaceImage3 = Images.face3;
            skin.FaceImage4 = Images.face4;
            this.skinList.Add(skin);

            skin = new Skin();
            skin.BGImage = Images.wood;
            skin.HighlightColor = Color.FromArgb(160, 100, 80);
            skin.BlockStartColor = Color.FromArgb(180, 110, 80);
            skin.BlockEndColor = Color.FromArgb(255, 205, 175);
            skin.BlockBackColor = Color.FromArgb(160, 100, 80);
            skin.BlockRimColor = Color.FromArgb(255, 205, 175);
            skin.BlockPenColor = skin.BlockRimColor;
            skin.ClearedStartColor = Color.FromArgb(240, 210, 140);
            skin.ClearedEndColor = Color.FromArgb(240, 210, 140);
            skin.FaceImage1 = Images.face1_B;
            skin.FaceImage2 = Images.face2_B;
            skin.FaceImage3 = Images.face3_B;
            skin.FaceImage4 = Images.face4_B;
            this.skinList.Add(skin);

            skin = new Skin();
            skin.BGImage = Images.marb010;
            skin.HighlightColor = Color.FromArgb(180, 100, 120);
            skin.BlockStartColor = Color.FromArgb(190, 170, 180);
            skin.BlockEndColor = Color.FromArgb(255, 240, 190);
            skin.BlockBackColor = Color.FromArgb(150, 110, 110);
            skin.BlockRimColor = Color.FromArgb(250, 210, 210);
            skin.BlockPenColor = skin.BlockRimColor;
            skin.ClearedStartColor = Color.FromArgb(230, 230, 190);
            skin.ClearedEndColor = Color.FromArgb(255, 255, 240);
            skin.FaceImage1 = Images.face1_B;
            skin.FaceImage2 = Images.face2_B;
            skin.FaceImage3 = Images.face3_B;
            skin.FaceImage4 = Images.face4_B;
            this.skinList.Add(skin);

            skin = new Skin();
            skin.BGStartColor = Color.FromArgb(80, 210, 100);
            skin.BGEndColor = Color.FromArgb(200, 255, 200);
            skin.HighlightColor = Color.FromArgb(100, 180, 120);
            skin.BlockStartColor = Color.FromArgb(180, 240, 180);
            skin.BlockEndColor = Color.FromArgb(0, 200, 0);
            skin.BlockBackColor = Color.FromArgb(50, 150, 50);
            skin.BlockRimColor = Color.FromArgb(80, 230, 80);
            skin.BlockPenColor = skin.BlockRimColor;
            skin.ClearedStartColor = Color.FromArgb(150, 210, 150);
            skin.ClearedEndColor = Color.FromArgb(180, 250, 180);
            skin.FaceImage1 = Images.face1_B;
            skin.FaceImage2 = Images.face2_B;
            skin.FaceImage3 = Images.face3_B;
            skin.FaceImage4 = Images.face4_B;
            this.skinList.Add(skin);

            skin = new Skin();
            skin.BGStartColor = Color.FromArgb(255, 255, 255);
            skin.BGEndColor = Color.FromArgb(190, 190, 190);
            skin.HighlightColor = Color.FromArgb(150, 150, 150);
            skin.BlockStartColor = Color.FromArgb(180, 180, 180);
            skin.BlockEndColor = Color.FromArgb(250, 250, 250);
            skin.BlockBackColor = Color.FromArgb(250, 250, 250);
            skin.BlockRimColor = Color.FromArgb(150, 150, 150);
            skin.BlockPenColor = skin.BlockRimColor;
            skin.ClearedStartColor = Color.FromArgb(160, 160, 160);
            skin.ClearedEndColor = Color.FromArgb(200, 200, 200);
            skin.FaceImage1 = Images.face1_B;
            skin.FaceImage2 = Images.face2_B;
            skin.FaceImage3 = Images.face3_B;
            skin.FaceImage4 = Images.face4_B;
            this.skinList.Add(skin);
        }

        private void miNew_Click(object sender, EventArgs e)
        {
            this.StartGame();
        }

        /// <summary>
        /// Each level item sets level, updates the checks and starts a fresh board.
        /// </summary>
        private void miBeginner_Click(object sender, EventArgs e)
        {
            this.level = 0;
            this.SetChecked();
            this.StartGame();
        }

        private void miIntermediate_Click(object sender, EventArgs e)
        {
            this.level = 1;
            this.SetChecked();
            this.StartGame();
        }

        private void miExpert_Click(object sender, EventArgs e)
        {
            this.level = 2;
            this.SetChecked();
            this.StartGame();
        }

        private void miGenius_Click(object sender, EventArgs e)
        {
            this.level = 3;
            this.SetChecked();
            this.StartGame();
        }

        private void miCustom_Click(object sender, EventArgs e)
        {
            // Creates a new dialog each time, seeded with the current custom values; its OK button
            // applies them through btnCustomDialog_Close_Click.
            this.customDialog = new CustomDialog(this.cX, this.cY, this.cMines);
            this.customDialog.btnOK.Click += btnCustomDialog_Close_Click;
            this.customDialog.ShowDialog(this);
        }

        private void miTournament_Click(object sender, EventArgs e)
        {
            // Seeds the dialog with the current tournament board, end date and best time; its
            // buttons start the tournament or download a new code.
            this.tournDialog = new TournDialog(this.tX, this.tY, this.tMines, this.tEndDate, this.tBest);
            this.tournDialog.btnOK.Click += btnTournDialog_OK_Click;
            this.tournDialog.btnGetTourn.Click += btnTournDialog_GetInfo_Click;
            this.tournDialog.ShowDialog(this);
        }

        private void miBestTimes_Click(object sender, EventArgs e)
        {
            this.ShowHiScores();
        }

        private void miGameStatistics_Click(object sender, EventArgs e)
        {
            this.ShowStats();
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void miMarks_CheckedChanged(object sender, EventArgs e)
        {
            // Each option handler copies the new check state to the grid or property it controls;
            // LoadSettings relies on this when it sets the checks.
            this.gamePanel.gridPanel.UseQMarks = this.miMarks.Checked;
        }

        private void miSwapButtons_CheckedChanged(object sender, EventArgs e)
        {
            this.gamePanel.gridPanel.SwapButtons = this.miSwapButtons.Checked;
        }

        private void miThickGridlines_CheckedChanged(object sender, EventArgs e)
        {
            this.gamePanel.gridPanel.ThickGrid = this.miThickGridlines.Checked;
            // The grid is repainted at once so the new gridline width shows immediately.
            this.gamePanel.gridPanel.Invalidate();
        }

        private void miDisplayStatistics_CheckedChanged(object sender, EventArgs e)
        {
            this.DisplayStatistics = this.miDisplayStatistics.Checked;
        }

        private void miEditUserDetails_Click(object sender, EventArgs e)
        {
            // Pre-fills the current account code; OK validates it and opens the edit page.
            this.inputAcctCodeDialog = new InputAcctCodeDialog();
            this.inputAcctCodeDialog.txtAcctCode.Text = this.acctCode;
            this.inputAcctCodeDialog.btnOK.Click += btnInputAcctCodeDialog_OK_Click;
            this.inputAcctCodeDialog.ShowDialog(this);
        }

        private void miUpload_CheckedChanged(object sender, EventArgs e)
        {
            this.Upload = this.miUpload.Checked;
        }

        private void miHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the help file through the shell, relative to the working directory. Any
                // failure shows a message instead of throwing.
                Process.Start("Nonosweeper.chm");
            }
            catch (Exception)
            {
                MessageBox.Show("Could not open help file");
            }
        }

        private void miNonosweeperWebSite_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.game-scores.example/");
        }

        private void miTorromexGamesWebSite_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.torromexgames.example/");
        }

        private void miVersionInformation_Click(object sender, EventArgs e)
        {
            VersionInfoDialog dialog = new VersionInfoDialog();
            dialog.lblVersion.Text = "Nonosweeper " + dialog.lblVersion.Text;
            dialog.ShowDialog(this);
        }

        private void miViewReplay_Click(object sender, EventArgs e)
        {
            // Refused while a game runs. Replays the recording of the last game, or does nothing
            // if no entries were recorded.
            if (this.statusPanel.clockRunning)
            {
                MessageBox.Show("Game still in progress!");
                return;
            }
            this.StartReplay(this.gamePanel.gridPanel.recording);
        }

        /// <summary>
        /// File layout: the two version characters 0 and 0, followed by the binary-serialized
        /// recording, with the whole buffer XORed by the scrambled replay key before it reaches the
        /// file. Saving is refused while a game runs, and any failure shows one message.
        /// </summary>
        private void miSaveReplay_Click(object sender, EventArgs e)
        {
            if (this.statusPanel.clockRunning)
            {
                MessageBox.Show("Game still in progress!");
                return;
            }
            try
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = "replay files (*.rpl)|*.rpl|All files (*.*)|*.*";
                dialog.FilterIndex = 1;
                dialog.RestoreDirectory = true;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    Stream fileStream = dialog.OpenFile();
                    if (fileStream != null)
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        Stream memoryStream = new MemoryStream();
                        string fileVersion = "00";
                        memoryStream.WriteByte(Convert.ToByte(fileVersion[0]));
                        memoryStream.WriteByte(Convert.ToByte(fileVersion[1]));
                        formatter.Serialize(memoryStream, this.gamePanel.gridPanel.recording);
                        // XORCrypt rewinds the memory stream, so the version bytes and the
                        // serialized object are encoded together from the start.
                        XORCrypt(memoryStream, fileStream, ScrambleKey(this.replayKey));
                        memoryStream.Close();
                        fileStream.Close();
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Error saving replay data");
            }
        }

        /// <summary>
        /// Reverses the save: XORs the file back into memory, checks the two version characters,
        /// then deserializes through ReplayBinder. The loaded recording replaces the grid's own,
        /// and replay starts only after both streams are closed. Any error, including a refused
        /// type, closes the file and shows a message.
        /// </summary>
        private void miLoadReplay_Click(object sender, EventArgs e)
        {
            Stream fileStream = null;
            try
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Filter = "replay files (*.rpl)|*.rpl|All files (*.*)|*.*";
                dialog.FilterIndex = 1;
                dialog.RestoreDirectory = true;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    fileStream = dialog.OpenFile();
                    if (fileStream != null)
                    {
                        bool loaded = false;
                        BinaryFormatter formatter = new BinaryFormatter();
                        formatter.Binder = new ReplayBinder();
                        Stream memoryStream = new MemoryStream();
                        XORCrypt(fileStream, memoryStream, ScrambleKey(this.replayKey));
                        // XORCrypt leaves the memory stream at its end, so it is rewound before
                        // the version is read.
                        memoryStream.Position = 0;
                        string fileVersion = Convert.ToString(Convert.ToChar(memoryStream.ReadByte())) + Convert.ToString(Convert.ToChar(memoryStream.ReadByte()));
                        if (fileVersion == "00")
                        {
                            Recording recording = (Recording)formatter.Deserialize(memoryStream);
                            this.gamePanel.gridPanel.recording = recording;
                            loaded = true;
                        }
                        else
                        {
                            MessageBox.Show("Wrong file version");
                        }
                        memoryStream.Close();
                        fileStream.Close();
                        if (loaded)
                        {
                            this.StartReplay(this.gamePanel.gridPanel.recording);
                        }
                    }
                }
            }
            catch (Exception)
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                MessageBox.Show("Error loading replay data");
            }
        }

        private void miVerySmall_Click(object sender, EventArgs e)
        {
            // The size handlers set the grid's block size, repaint and fix the checks; very small
            // also repaints the status panel.
            this.gamePanel.BlockSize = NewBlockSize.VerySmall;
            this.Invalidate(true);
            this.statusPanel.Invalidate();
            this.SetBlockSizeChecked();
        }

        private void miBlockSmall_Click(object sender, EventArgs e)
        {
            this.gamePanel.BlockSize = NewBlockSize.Small;
            this.Invalidate(true);
            this.SetBlockSizeChecked();
        }

        private void miBlockNormal_Click(object sender, EventArgs e)
        {
            this.gamePanel.BlockSize = NewBlockSize.Normal;
            this.Invalidate(true);
            this.SetBlockSizeChecked();
        }

        private void miBlockLarge_Click(object sender, EventArgs e)
        {
            this.gamePanel.BlockSize = NewBlockSize.Large;
            this.Invalidate(true);
            this.SetBlockSizeChecked();
        }

        private void miBlockVeryLarge_Click(object sender, EventArgs e)
        {
            this.gamePanel.BlockSize = NewBlockSize.VeryLarge;
            this.Invalidate(true);
            this.SetBlockSizeChecked();
        }

        private void miSkinStandard_Click(object sender, EventArgs e)
        {
            // Each skin handler passes the skinList index for its item, then updates the checks.
            this.ApplySkin(0);
            this.SetSkinChecked();
        }

        private void miSkinClassic_Click(object sender, EventArgs e)
        {
            this.ApplySkin(1);
            this.SetSkinChecked();
        }

        private void miSkinBlanksWhite_Click(object sender, EventArgs e)
        {
            this.ApplySkin(2);
            this.SetSkinChecked();
        }

        private void miSkinWood_Click(object sender, EventArgs e)
        {
            this.ApplySkin(3);
            this.SetSkinChecked();
        }

        private void miSkinMarble_Click(object sender, EventArgs e)
        {
            this.ApplySkin(4);
            this.SetSkinChecked();
        }

        private void miSkinGreen_Click(object sender, EventArgs e)
        {
            this.ApplySkin(5);
            this.SetSkinChecked();
        }

        private void miSkinSilver_Click(object sender, EventArgs e)
        {
            this.ApplySkin(6);
            this.SetSkinChecked();
        }

        /// <summary>
        /// Limits which types the replay deserializer may create: non-generic types from this
        /// program's own assembly, and a List of one type from this assembly as named in mscorlib.
        /// Anything else throws SerializationException, which the load handler's catch reports.
        /// </summary>
        private sealed class ReplayBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Assembly own = typeof(MainForm).Assembly;
                string ownName = own.GetName().Name;
                string requestedName = new AssemblyName(assemblyName).Name;
                if (requestedName == ownName && typeName.IndexOf('`') < 0)
                {
                    // throwOnError is true, so an unknown name in this assembly throws rather than
                    // returning null.
                    return own.GetType(typeName, true);
                }
                // A name like List`1[[SomeType, OwnAssembly, Version=...]] is cut to the part
                // between the double brackets. The text before the first comma is the element type
                // and the rest must name this assembly. An element name containing a bracket, such
                // as a nested generic, is refused.
                const string listPrefix = "System.Collections.Generic.List`1[[";
                if (requestedName == "mscorlib" && typeName.StartsWith(listPrefix, StringComparison.Ordinal) && typeName.EndsWith("]]", StringComparison.Ordinal))
                {
                    string inner = typeName.Substring(listPrefix.Length, typeName.Length - listPrefix.Length - 2);
                    int comma = inner.IndexOf(',');
                    if (comma > 0 && inner.IndexOf('[') < 0 && new AssemblyName(inner.Substring(comma + 1).Trim()).Name == ownName)
                    {
                        return typeof(List<>).MakeGenericType(own.GetType(inner.Substring(0, comma), true));
                    }
                }
                throw new SerializationException("Unexpected type in replay data: " + typeName);
            }
        }
    }
}
